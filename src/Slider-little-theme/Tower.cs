/*
 * Aims and fires a tower at ants. At Start it takes a snapshot of enemySpawner's children as its
 * enemy list, sizes the range marker and adds a collider for clicks. Each frame it picks the first
 * listed enemy within range and eases the pivot toward it. On a randomized cooldown it reactivates
 * its single bullet object at the muzzle, and Bullet then homes on currentEnemy, which it reads
 * from here. Clicking shows the range and edit UI until the pointer leaves.
 */
using UnityEngine;

public class Tower : MonoBehaviour
{
    /// <summary>
    /// Bullet reads this every frame; null means nothing is in range.
    /// </summary>
    public Transform currentEnemy;

    [SerializeField] private GameObject pivot;
    [SerializeField] private GameObject plots;
    [SerializeField] private GameObject range_obj;
    [SerializeField] private GameObject bulletShootPostion;
    [SerializeField] private GameObject bullet;
    [SerializeField] private GameObject edit;
    [SerializeField] private GameObject Upgrade;

    [SerializeField] private Transform enemySpawner;
    [SerializeField] private Transform nearestEnemy;

    [SerializeField] float range;

    [SerializeField] float rotationSpeed;
    [SerializeField] float distanceToEnemy;
    [SerializeField] float shortestDistance;

    [SerializeField] float fireRtate;
    [SerializeField] float fireDelay;

    [SerializeField] float bulletSpeed;

    [SerializeField] int len;
    [SerializeField] int num;

    [SerializeField] int bulletsShot;

    [SerializeField] SpriteRenderer rangeSprite;

    [SerializeField] Transform[] enemies;

    [SerializeField] SoundEffects soundEffects;

    [SerializeField] string towerType;

    [SerializeField] GameObject shootSmoke;




    void Start()
    {
        GetEnemies();
        SetupRange();
        CreateCollision();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateTarget();

        // With no target the cooldown doesn't count down, so whatever delay is left carries over
        // to the next target.
        if (currentEnemy == null)
        {
            return;
        }
        else
        {
            if (fireDelay <= 0)
            {
                // For example, fireRtate 2 gives 0.5 seconds, randomized to between 0.475 and
                // 0.525.
                fireDelay = 1 / fireRtate;
                fireDelay *= Random.Range(0.95f, 1.05f);
                Shoot();
            }

            fireDelay -= Time.deltaTime;

            // The smoke shows from the shot until 0.1 seconds of cooldown remain.
            if(fireDelay <= 0.1f && shootSmoke != null)
            {
                shootSmoke.SetActive(false);
            }
        }
    }

    void CreateCollision()
    {
        // OnMouseDown and OnMouseExit fire only on objects with a collider.
        gameObject.AddComponent<BoxCollider2D>();
    }

    private void OnMouseDown()
    {
        range_obj.SetActive(true);
        edit.SetActive(true);
        Debug.Log("EDIT!");
    }
    private void OnMouseExit()
    {
        range_obj.SetActive(false);
        edit.SetActive(false);
    }

    void SetupShootSFX()
    {
        // towerType must match exactly; any other value plays no sound.
        if (towerType == "Archer")
        {
            soundEffects.ArcherShoot();
        }
        if (towerType == "Cannon")
        {
            soundEffects.CannonShoot();
        }
        if (towerType == "Sniper")
        {
            soundEffects.SniperShoot();
        }
        if (towerType == "Machine")
        {
            soundEffects.MachineShoot();
        }
    }

    void Shoot()
    {
        if(shootSmoke!=null)
        {
            shootSmoke.SetActive(true);
        }
        SetupShootSFX();

        bulletsShot += 1;
        bullet.transform.position = bulletShootPostion.transform.position;
        bullet.SetActive(true);
    }

    void UpdateTarget()
    {
        nearestEnemy = null;
        
        // Takes the first enemy in list order, not the closest. Destroyed enemies compare equal to
        // null and are skipped.
        for(int i = 0; i < enemies.Length;i++)
        {
            if(enemies[i] != null && Vector2.Distance(transform.position,enemies[i].position) <= range)
            {
                nearestEnemy = enemies[i];
                break;
            }
        }


        if (nearestEnemy != null)
        {
            currentEnemy = nearestEnemy.transform;
            UpdateRotation(currentEnemy);

        }
        else
        {
            currentEnemy = null;
        }

    }

    void UpdateRotation(Transform enemy)
    {
        Vector2 targetDiff = enemy.position - transform.position;

        // For example, an enemy straight above gives 90 degrees.
        float angle = Mathf.Atan2(targetDiff.y, targetDiff.x) * Mathf.Rad2Deg;

        Quaternion targetRotation = Quaternion.Euler(0f, 0f, angle);

        // Lerp moves the pivot a fraction of rotationSpeed × deltaTime of the way each frame, so
        // the turret turns smoothly instead of snapping.
        pivot.transform.rotation = Quaternion.Lerp(pivot.transform.rotation, targetRotation, rotationSpeed * Time.deltaTime);

    }
    void GetEnemies()
    {
        // Enemies added under enemySpawner after this point are never targeted.
        len = enemySpawner.childCount;
        enemies = new Transform[len];

        for(int i = 0; i < len; i++)
        {
            enemies[i] = enemySpawner.GetChild(i);
        }
    }

    void SetupRange()
    {
        range_obj.transform.localScale = new Vector2(range*0.716f, range * 0.716f);
        range_obj.transform.position = gameObject.transform.position;
    }

    private void OnCollisionEnter2D(Collision2D collider)
    {
        collider.gameObject.SetActive(false);
    }
}
