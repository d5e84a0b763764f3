/*
 * At Start, fills an x_size by y_size grid with plot prefabs one unit apart. The grid grows right
 * and downward from this object's position, and each plot is named "x,y" and parented here.
 */
using UnityEngine;

public class GridConstructor : MonoBehaviour
{
    [SerializeField] GameObject plotPrefab;
    [SerializeField] private float x_size;
    [SerializeField] private float y_size;

    // Start is called before the first frame update
    void Start()
    {
        
        float x_pos = gameObject.transform.position.x;
        float y_pos = gameObject.transform.position.y;
        // y runs 0, -1, -2, … while it is greater than -y_size. y_size 3 gives three rows, and 2.5
        // also gives three.
        for (int y = 0; y > -y_size; y--)
        {
            for (int x = 0; x < x_size; x++)
            {
                GameObject go = Instantiate(plotPrefab);
                go.name = x + "," + y;

                go.transform.position = new Vector2(x_pos + x, y_pos + y);
               
                go.transform.parent = gameObject.transform;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
