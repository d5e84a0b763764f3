/*
 * At Start this creates a pool of 100 inactive Ant enemies at the spawner's position, then a
 * coroutine activates one every 0.8 seconds. Enemy i gets i × 0.05 extra health and i × 0.005
 * extra speed. The last one (i = 99) has 4.95 more health and 0.495 more speed than the prefab.
 */
using System.Collections;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{

    [SerializeField] private GameObject enemyPrefab;
    [SerializeField] private GameObject enemySpawner;
    GameObject[] enemy = new GameObject[100];

    // Start is called before the first frame update
    void Start()
    {
        CreatePrefabs();
            StartCoroutine(Spawner());
        

    }

    void CreatePrefabs()
    {
            for (int i = 0; i < 100; i++)
            {   
                enemy[i] = Instantiate(enemyPrefab);
                enemy[i].gameObject.name = i.ToString();
                enemy[i].SetActive(false);
                enemy[i].transform.position = this.transform.position;
                enemy[i].transform.SetParent(enemySpawner.transform);
                enemy[i].GetComponent<Ant>().health += i * 0.05f;
                enemy[i].GetComponent<Ant>().speed += i * 0.005f;
            }
    }

    IEnumerator Spawner()
    {   for( int i = 0; i < 100; i++)
        {
        yield return new WaitForSeconds(0.8f);
            // Ant.Start runs on this first activation, so defaultSpeed captures the boosted speed.
            enemy[i].SetActive(true);
        }
    }
}
