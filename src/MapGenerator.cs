/*
 * At Start, a coroutine lays out rows of box copies, spacing them 1.5 units apart and placing each
 * row 1.5 units lower. It places one box every delay seconds. The Move methods only step the x and
 * y counters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapGenerator : MonoBehaviour
{
    // GameObjects
    [SerializeField] private GameObject box_obj;
    public GameObject box;

    //int's
    [SerializeField] private int path;
    [SerializeField] private int cell;

    //float's
    [SerializeField] private float delay;
    
    // int's
    [SerializeField] private int range1;
    [SerializeField] private int range2;

    // position
    [SerializeField] private int x;
    [SerializeField] private int y;

    void Start()
    {

        StartCoroutine(GeneratePath());
    }

    IEnumerator GeneratePath()
    {
        for (int i = 0; i < path; i++)
        {
            // Random.Range(0, 6) returns 0 to 5 and is rolled again at every loop check, so a row
            // continues only while the roll exceeds j. For example, at j = 2 only a roll of 3, 4
            // or 5 adds another box.
            for (int j = 0; j < Random.Range(0, 6); j++)
            {
                box = Instantiate(box_obj, transform);
                box.transform.position = box_obj.transform.position + new Vector3(j * 1.5f, i * -1.5f, 0);
                // Every box gets the same name, taken from cell.
                box.name = cell.ToString();
                Debug.Log(box.transform.position);
                yield return new WaitForSeconds(delay);
            }
        }
    }

    private void MoveRight()
    {
        x++;
    }
    private void MoveLeft()
    {
        x--;
    }
    private void MoveUp()
    {
        y++;
    }
    private void MoveDown()
    {
        y--;
    }
}
