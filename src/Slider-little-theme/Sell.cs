/*
 * Refunds coins and removes a tower when the player clicks this object. The refund depends on
 * which type flags are set in the inspector. The flags are independent, so two set flags add both
 * amounts, and none set refunds nothing.
 */
using UnityEngine;

public class Sell : MonoBehaviour
{
    [SerializeField] private GameObject tower;

    [SerializeField] private UIGameHandler uIGameHandler;

    [SerializeField] private bool isArcher;
    [SerializeField] private bool isCannon;
    [SerializeField] private bool isCannonBomb;
    [SerializeField] private bool isHoneyThrower;
    [SerializeField] private bool isMachineBee;
    [SerializeField] private bool isSniper;
    [SerializeField] private bool isHoneyProducer;
    [SerializeField] private bool isAirBee;
    [SerializeField] private bool isNetTrap;

    /// <summary>
    /// The refund is paid before the tower is destroyed; Destroy itself takes effect only at the
    /// end of the frame.
    /// </summary>
    void OnMouseDown()
    {
        SellTower();
        Destroy(tower);
    }


    void SellTower()
    {
        if(isArcher)
        {
            uIGameHandler.Hcoins += 25;
        }
        if (isCannon)
        {
            uIGameHandler.Hcoins += 50;
        }
        if (isCannonBomb)
        {
            uIGameHandler.Hcoins += 75;
        }
        if (isHoneyThrower)
        {
            uIGameHandler.Hcoins += 100;
        }
        if (isMachineBee)
        {
            uIGameHandler.Hcoins += 125;
        }
        if (isSniper)
        {
            uIGameHandler.Hcoins += 150;
        }
        if (isHoneyProducer)
        {
            uIGameHandler.Hcoins += 150;
        }
        if (isAirBee)
        {
            uIGameHandler.Hcoins += 200;
        }
        if (isNetTrap)
        {
            // A net trap refunds nothing.
            uIGameHandler.Hcoins += 0;
        }
    }


}
