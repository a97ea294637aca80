/*
 * Moves an ant along a fixed chain of waypoints each frame and turns it to face the next one.
 * Reaching the last waypoint costs the player one life on the shared UIGameHandler and removes the
 * ant. Bullet reads the colour flags to choose the kill reward.
 */
using UnityEngine;

public class Ant : MonoBehaviour
{
    [SerializeField] private float speed;
    [SerializeField] private Transform[] wayPoints;
    /// <summary>
    /// Starts at 1 because Start places the ant on waypoint 0, so the first target is the next
    /// waypoint.
    /// </summary>
    [SerializeField] private int wayIndex = 1;

    [SerializeField] public bool isGreenAnt;
    [SerializeField] public bool isYellowAnt;
    [SerializeField] public bool isOrangeAnt;
    [SerializeField] public bool isBlueAnt;
    [SerializeField] public bool isRedAnt;
    [SerializeField] public bool isPurpleAnt;
    [SerializeField] public bool isBlackAnt;

    [SerializeField] private UIGameHandler uIGameHandler;

    void Start()
    {
        transform.position = wayPoints[0].transform.position;

        if(isBlackAnt)
        {
            BlackAntBomb();
        }
    }

    // Update is called once per frame
    void Update()
    {
        EnemyMovement();
    }

    void EnemyMovement()
    {

        transform.position = Vector2.MoveTowards(transform.position, wayPoints[wayIndex].position, speed * Time.deltaTime);

        Vector2 targetWay = wayPoints[wayIndex].position;

        Vector2 velocity = new Vector2(targetWay.x - transform.position.x, targetWay.y - transform.position.y);

        // Pointing the sprite's up axis along the remaining offset makes it face the way it
        // travels.
        transform.up = velocity;

        // Within 0.1 units counts as arrived. With three waypoints, for example, indices 1 and 2
        // are the targets, and arriving at 2 ends the path.
        if (Vector2.Distance(transform.position, wayPoints[wayIndex].position) < 0.1f)
        {
            if(wayIndex < wayPoints.Length - 1)
            {
                wayIndex++;
            }
            else
            {
                DecreaseLive();

                Destroy(this.gameObject);
            }
        }
    }

    void DecreaseLive()
    {
        uIGameHandler.lives--;
    }

    public void BlackAntBomb()
    {
        Debug.Log("yes");
    }
}
