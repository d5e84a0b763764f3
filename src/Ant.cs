/*
 * Moves an enemy along the waypoint children of the level's created waypoint container and turns
 * it to face its next point each frame. Touching a Bullet trigger halves its speed, and leaving
 * one restores the speed saved at Start. DamageAnt subtracts health and pays the reward into
 * UIGameHandler's coins. Reaching the final waypoint plays the hive-hit clip, asks UIGameHandler
 * to check for game over and destroys the ant.
 */
using UnityEngine;

public class Ant : MonoBehaviour
{
    /// <summary>
    /// Starts at 1 because SetupWayPoints places the ant on waypoint 0, so the first target is the
    /// next point.
    /// </summary>
    int wayIndex = 1;

    [Header("Instances")]
    [SerializeField] private UIGameHandler uIGameHandler;
    [SerializeField] private CreateLevel createLevel;
    [SerializeField] private SoundManagerData soundManagerData;
    [SerializeField] private AudioSource src;
    [Header("Transforms")]
    [SerializeField] private Transform[] wayPoint;
    [Header("values")]
    [SerializeField] public float health;
    [SerializeField] public float speed;
    [SerializeField] private int reward;
    int wayPointsLen;
    public float defaultSpeed;

    void Start()
    {
        // Captured before any slowdown so OnTriggerExit2D can restore it.
        defaultSpeed = speed;
        SetupWayPoints();
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.GetComponent<Bullet>() != null)
        {
            // Each overlapping Bullet halves the speed again. From 4, two overlaps give 1, but the
            // first exit restores the full default.
            speed =  speed / 2;
        }
    }
    private void OnTriggerExit2D(Collider2D collider)
    {
        if(collider.GetComponent<Bullet>() != null)
        {
            speed =  defaultSpeed;
        }
    }

    void SetupWayPoints()
    {
        // Needs at least two children: index 0 is the start position and EnemyMovement targets
        // index 1 first.
        wayPointsLen = createLevel.createdwaypoints.childCount;
        wayPoint = new Transform[wayPointsLen];
        for (int i = 0; i < wayPointsLen; i++)
        {
           wayPoint[i] = createLevel.createdwaypoints.GetChild(i);
        }
        transform.position = wayPoint[0].transform.position;
    }
    public void DamageAnt(float damage)
    {
        health -= damage;

        // The reward is paid and the ant destroyed once, by the hit that takes health to zero or
        // below (a later hit in the same frame finds it already there).
        if (health <= 0 && health + damage > 0)
        {
            uIGameHandler.Hcoins += reward;
            uIGameHandler.UpdateHcoinsTM();
            Destroy(this.gameObject);
        }
    }

    void Update()
    {
            EnemyMovement();
    }

    void EnemyMovement()
    {
        transform.position = Vector2.MoveTowards(transform.position, wayPoint[wayIndex].position, speed * Time.deltaTime);
        Vector2 dir =   wayPoint[wayIndex].position;
        // This is the offset from the ant to its target. Assigning it to transform.up turns the
        // sprite's up axis toward the target.
        Vector2 lookAt = new Vector2( dir.x - transform.position.x, dir.y - transform.position.y );
        transform.up =  new Vector3(lookAt.x,lookAt.y);

       // Within 0.1 units a point counts as reached. The ant then targets the next index, or on
       // the last point it ends its run.
       if (Vector2.Distance(transform.position, wayPoint[wayIndex].position) < 0.1f) {
            if( wayIndex < wayPoint.Length - 1)
            {
                wayIndex++;      
            }else
            {
                // The pitch varies between 0.95 and 1.05, so repeated hive hits differ slightly.
                src.pitch = Random.Range(0.95f,1.05f);
                src.PlayOneShot(soundManagerData.HitBeehiveSFX());
                uIGameHandler.CheckGameOver();
                Destroy(this.gameObject);
            }
        }
    }
}
