/*
 * Moves a projectile in one of two modes, chosen each frame in Update by isExplodeTower. In homing
 * mode it re-reads tower.nearestEnemy every frame and flies toward it; on trigger contact with
 * that enemy it plays a hit sound, damages the Ant and deactivates itself. In explode mode it
 * flies to the fixed targetPosition. Once there it enables its collider, shakes the camera, plays
 * the sound, shows the hit effect and hides its sprite. The bullet is reused rather than
 * destroyed, so isBulletHit, isSFXplaying and the collider state carry over between flights.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [Header("Instances")]
    [SerializeField] private UIGameHandler uIGameHandler;
    [SerializeField] private SoundEffects soundEffects;
    [SerializeField] private Tower tower;
    [SerializeField] private CameraManager cameraManager;
    [SerializeField] private SoundManagerData soundManagerData;
    [SerializeField] private AudioSource src;

    [Header("Transforms")]
    [SerializeField] private Transform mainTower;

    [Header("Effects")]
    [SerializeField] private GameObject shoot_effect_obj;
    [SerializeField] private GameObject hit_effect_obj;
    [SerializeField] private Transform smoke_effect;

    [Header("Private Values")]
    [SerializeField] private int speed;
    [SerializeField] private int hitSFXid;
    [SerializeField] private float duration;
    [SerializeField] private float magnitude;
    [SerializeField] private int power;
    [SerializeField] private bool isExplodeTower;
    [SerializeField] private float rotationSpeed;

    [Header("Public Values")]
    public float damage;
    public float default_damage;
    public float hit_range;
    public Transform target;
    public Vector2 targetPosition;
    private float distanceToTargetPos;
    private float angle;
    public bool isBulletHit;
    public bool isSFXplaying;
    public Collider2D[] colliders;

    private Vector2 dir;
    private Quaternion targetRotation;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        // Only contact with the current target counts; other colliders passing through are
        // ignored, and a null target (enemy gone) skips everything.
        if (target != null && collider.gameObject == target.gameObject)
        {
            // In explode mode GoToTargetPosition plays the hit sound instead, so only homing
            // bullets play it here.
            if (!isExplodeTower)
            {
                isBulletHit = true;
                // A pitch between 0.97 and 1.03 keeps repeated hits from sounding identical.
                src.pitch = Random.Range(.97f, 1.03f);
                src.PlayOneShot(soundManagerData.HitSFX(hitSFXid));
            }
            // Damage goes through the target's Ant component, so a target must carry one.
            target.gameObject.GetComponent<Ant>().DamageAnt(damage);
            ResetBullet();
        }
    }

    void Update()
    {
        if (!isExplodeTower)
        {
            GoToTarget();
        }
        else
        {
            GoToTargetPosition();
        }
    }

    void GoToTarget()
    {
        // Retargeting each frame means the bullet follows whichever enemy the tower currently
        // considers nearest, even mid-flight.
        target = tower.nearestEnemy;
        if (target != null)
        {
            transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
            UpdateBulletRoation(target.position);
        }
        // When no enemy is left, the flight counts as a hit and the tower's fireDelay is set to 0
        // before the check below deactivates the bullet.
        if(target == null)
        {
            isBulletHit = true;
            tower.fireDelay = 0;
        }
        
        if (isBulletHit)
        {
            ResetBullet();
        }

    }

    void GoToTargetPosition()
    {
        // MoveTowards never overshoots, so the distance reaches exactly 0 on arrival; for example,
        // speed 10 at 60 fps advances about 0.167 units per frame.
        transform.position = Vector2.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);
        distanceToTargetPos = Vector2.Distance(transform.position, targetPosition);

        UpdateBulletRoation(targetPosition);

        // Within 0.2 units the hit is armed once: collider, shake and sound. The 0.1 check below
        // switches the visuals, and one large step can pass both thresholds in the same frame.
        if (distanceToTargetPos < .2f && isBulletHit == false)
        {
            // Enabling the BoxCollider2D only at the landing point lets OnTriggerEnter2D fire
            // there.
            gameObject.GetComponent <BoxCollider2D>().enabled = true;

            // A duration of 0 disables the camera shake for this bullet.
            if (duration != 0)
            {
                cameraManager.ShakeCamera(duration, magnitude, power, true);
            }
         
            isBulletHit = true;
            
            src.pitch = Random.Range(.97f, 1.03f);
            // This class never clears isSFXplaying, so once it is set the sound is skipped on
            // later flights of the same object.
            if (isSFXplaying == false)
            {
                src.PlayOneShot(soundManagerData.HitSFX(hitSFXid));
            }

            isSFXplaying = true;
        }

        // This block runs on every frame the bullet stays within 0.1 units, not just once.
        if (distanceToTargetPos < .1f)
        {
            if(hit_effect_obj != null)
            {
                hit_effect_obj.transform.position = gameObject.transform.position;
                hit_effect_obj.SetActive(true);
            }
            if (shoot_effect_obj != null)
            {
                shoot_effect_obj.SetActive(false);
            }
            if (smoke_effect != null)
            {
                // Reparenting the smoke to mainTower detaches it from the bullet, so it no longer
                // follows the bullet's transform.
                smoke_effect.SetParent(mainTower);
            }

            // isBulletHit stays set until Tower.Shoot clears it for the next flight, so the hit setup
            // runs once per flight.
            // Only the first child's sprite is hidden; the object stays active.
            gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    private void UpdateBulletRoation(Vector3 enem)
    {
        // Assigning to the Vector2 drops the z part of the difference. Atan2 then gives the
        // heading in degrees; for example, dir (0,1) gives 90 and (-1,0) gives 180.
        dir = enem - transform.position;
        angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        targetRotation = Quaternion.Euler(0f, 0f, angle);
        // Lerp turns only part of the way each frame; for example, rotationSpeed 5 at 60 fps
        // closes about 8% of the remaining angle.
        gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, targetRotation, rotationSpeed * Time.deltaTime);
    }

    private void ResetBullet()
    {
        // Deactivating instead of destroying keeps the object and its fields for the next
        // activation.
        gameObject.SetActive(false);
    }

    private void OnDrawGizmosSelected()
    {
        // A half-transparent red 1×1 square marks the bullet in the Scene view while it is
        // selected.
        Gizmos.color = new Color(1, 0, 0, 0.5f);
        Gizmos.DrawCube(transform.position, new Vector3(1, 1, 0));
    }
}
