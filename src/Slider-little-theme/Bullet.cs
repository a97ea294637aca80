/*
 * Drives a tower's single reusable projectile. Each frame it homes on the owning Tower's current
 * target and hides itself when there is none. Touching that target pays a reward by ant colour,
 * hides the bullet until the next Shoot and destroys the ant.
 */
using UnityEngine;


public class Bullet : MonoBehaviour
{
    [SerializeField] private int speed;

    Transform target;
    [SerializeField] private Tower tower;

    [SerializeField] private UIGameHandler uIGameHandler;

    void Update()
    {
        target = tower.currentEnemy;

        if(target != null)
        {
            transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
        }
        else
        {
            gameObject.SetActive(false);
        }
        
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {

        if(target !=null)
        {
            // Only the tracked target counts; other colliders pass through.
            if(collider.gameObject == target.gameObject)
            {
                UpdateHcoins();

                gameObject.SetActive(false);

                Destroy(target.gameObject);
            }
        }

    }

    /// <summary>
    /// Each flag is checked on its own and the amounts add up; a black ant pays 100 and a green one
    /// 5.
    /// </summary>
    void UpdateHcoins()
    {
        if (target.GetComponent<Ant>().isGreenAnt)
        {
            uIGameHandler.Hcoins += 5;
        }
        if (target.GetComponent<Ant>().isYellowAnt)
        {
            uIGameHandler.Hcoins += 10;
        }
        if (target.GetComponent<Ant>().isOrangeAnt)
        {
            uIGameHandler.Hcoins += 15;
        }
        if (target.GetComponent<Ant>().isBlueAnt)
        {
            uIGameHandler.Hcoins += 20;
        }
        if (target.GetComponent<Ant>().isRedAnt)
        {
            uIGameHandler.Hcoins += 25;
        }
        if (target.GetComponent<Ant>().isPurpleAnt)
        {
            uIGameHandler.Hcoins += 30;
        }
        if (target.GetComponent<Ant>().isBlackAnt)
        {
            uIGameHandler.Hcoins += 100;
        }
    }

}
