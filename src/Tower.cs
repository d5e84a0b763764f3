/*
 * Each frame picks a target from enemies cached once at start, turns toward it if the tower
 * rotates, and fires on a jittered timer once a start delay ends. Firing reuses one bullet object:
 * it is moved to the shoot position, given the target and reset, while effects and a pitched shot
 * sound play. Clicking the tower opens the edit panel, which reads and upgrades the public stats
 * and levels below.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tower : MonoBehaviour
{
    [Header("ScriptableObjects")]
    [SerializeField] private ReferenceHandler referenceHandler;
    [SerializeField] private SoundManagerData soundManagerData;

    [Header("Instances")]
    [SerializeField] private Bullet bullet;
    [SerializeField] private Edit edit;
    [SerializeField] private AudioSource src;

    [Header("GameObjects")]
    [SerializeField] private GameObject tower_obj;
    [SerializeField] private GameObject bullet_obj;
    [SerializeField] private GameObject shootPos_obj;
    [SerializeField] private GameObject pivot_obj;
 
    [Header("Effects")]
    [SerializeField] private GameObject shoot_effect_obj;
    [SerializeField] private GameObject hit_effect_obj;
    [SerializeField] private Transform smoke_effect;

    //Private
    [Header("Private Values")]
    [SerializeField] private float rotationSpeed;
    [SerializeField] private int shootSFXid;
    [SerializeField] private string animatorName;
    [SerializeField] private bool isExplodeTower;
    [SerializeField] private bool isRotatableTower;

    [Header("Public Values")]
    public int default_cost;
    public float default_fireRate;
    public float default_range;
    [Space(10)]
    public int cost;
    public float fireRate;
    public float range;
    [Space(20)]
    public int damage_level;
    public int fireRate_level;
    public int range_level;
    [Space(20)]
    public string damage_level_st = "I";
    public string fireRate_level_st = "I";
    public string range_level_st = "I";

    //Publics
    [Header("Publics")]
    public Transform currentEnemy;
    public float fireDelay;

    public Transform nearestEnemy;
    /// <summary>
    /// Snapshot of the enemy spawner's children taken in Start; children added later are not in it,
    /// and destroyed ones read as null.
    /// </summary>
    private Transform[] enemies;
    private int enemySpawnerLen;
    private float distanceToEnemy;
    private float angle;
    private bool canStart;

    //Rotator
    private Vector2 dir;
    private Quaternion targetRotation;

    private Animator towerAnimator;

    private void Start()
    {
        SetupTower();
        GetEnemies();

        // Holds off the first shot for one base fire interval: a base rate of 2 waits 0.5 seconds.
        StartCoroutine(StartDelay(1 / default_fireRate)); 
    }

    private void SetupTower()
    {
        GetComponent<BoxCollider2D>().enabled = false;
        towerAnimator = pivot_obj.GetComponent<Animator>();
        GetComponent<BoxCollider2D>().enabled = true;
    }

    private IEnumerator StartDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        canStart = true;
    }

    private void Update()
    {
        UpdateTarget();

        if (canStart == true)
        { 
            UpdateShooting();
        }
    }

    private void UpdateTarget()
    {
        // The target is the first in-range enemy in child order, not the closest, and is
        // recomputed every frame.
        nearestEnemy = null;

        //Check if any enemies are not null in enemy manager child count and if they are in range
        for(int i = 0; i < enemies.Length; i++)
        {
            // Destroyed enemies compare equal to null in Unity, so they are skipped.
            if (enemies[i] != null)
            {
                distanceToEnemy = Vector2.Distance(transform.position, enemies[i].position);

                if (distanceToEnemy <= range)
                {
                    nearestEnemy = enemies[i];
                    break;
                }
            }
        }

        //Asign the first enemy in range as the current target
        if(nearestEnemy != null)
        {
            currentEnemy = nearestEnemy.transform;
            
            if (isRotatableTower == true) { UpdateRotation(currentEnemy); }
        }
        //Asign the target to null if there is no enemy in range
        else { currentEnemy = null; }
    }

    private void UpdateRotation(Transform enem)
    {
        //Look at the enemy
        dir = enem.position - transform.position;
        angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;

        targetRotation = Quaternion.Euler(0, 0, angle);
        // Lerping by rotationSpeed times deltaTime moves the pivot part of the way each frame, so
        // turning eases toward the target angle.
        pivot_obj.transform.rotation = Quaternion.Lerp(pivot_obj.transform.rotation, targetRotation, rotationSpeed * Time.deltaTime);
    }

    private void UpdateShooting()
    {
        //Return if there is no target
        if (currentEnemy == null) { return; }

        // Explode towers drop a target farther than range before shooting.
        if(isExplodeTower == true)
        {
            distanceToEnemy = Vector2.Distance(transform.position, currentEnemy.position);

            if (distanceToEnemy > range)
            {
                currentEnemy = null;
                return;
            }
        }

        //Shoot the target
        if (fireDelay <= 0)
        {
            // The next interval is 1/fireRate with ±5% jitter: fireRate 2 gives 0.475 to 0.525
            // seconds.
            fireDelay = 1 / fireRate;
            fireDelay *= Random.Range(0.95f, 1.05f);
            Shoot();
        }

        // The countdown only runs while there is a target, since the method returns earlier
        // otherwise.
        fireDelay -= Time.deltaTime;
    }

    private void GetEnemies()
    {
        enemySpawnerLen = referenceHandler.enemySpawner.childCount;
        enemies = new Transform[enemySpawnerLen];

        for(int i = 0; i < enemySpawnerLen; i++)
        {
            enemies[i] = referenceHandler.enemySpawner.GetChild(i);
        }
    }

    private void OnMouseDown()
    {
        // Passing true lets the panel accept one upgrade for this opening.
        edit.SelectTower(gameObject.GetComponent<Tower>(), bullet, tower_obj, true);

        //Turn on plott selection block 
        referenceHandler.Plot_Selection_Block.SetActive(true);
        referenceHandler.Building_Panel.SetActive(false);

        referenceHandler.Ground_Block.SetActive(false);
        referenceHandler.plotGreen_obj.SetActive(false);
    }

    private void Shoot() 
    {
        ShootEffect();

        //If its E tower, turn off the missile until shoot
        if (isExplodeTower == true) 
        {
            // The missile's collider is turned off and its first child's sprite shown at launch.
            bullet_obj.GetComponent<BoxCollider2D>().enabled = false;
            bullet_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
        }

        src.pitch = Random.Range(0.97f, 1.03f);
        // The shot sound has its own ±3% pitch jitter and is picked by shootSFXid.
        src.PlayOneShot(soundManagerData.ShootSFX(shootSFXid));

        towerAnimator.Play(animatorName); 
        // The single bullet object is reused every shot, so these lines reset its target, hit and
        // sound flags and move it to the shoot position.
        bullet.targetPosition = currentEnemy.position;
        bullet.isSFXplaying = false;
        bullet_obj.SetActive(true);        
        bullet.target = currentEnemy;
        bullet.isBulletHit = false;
        bullet_obj.transform.position = shootPos_obj.transform.position;
    }

    private void ShootEffect()
    {
        if(shoot_effect_obj != null)
        {
            shoot_effect_obj.SetActive(true);
        }

        if(hit_effect_obj != null)
        {
            hit_effect_obj.SetActive(false);
        }

        if(smoke_effect != null)
        {
            // Reparenting the smoke to the bullet makes it move with the bullet from then on.
            smoke_effect.SetParent(bullet_obj.transform);
        }
    }
}
