/*
 * On click, activates the tower object and spawns a copy at this position. It also makes this
 * sprite fully opaque and logs _name.
 */
using UnityEngine;

public class TestingScript : MonoBehaviour
{

    [SerializeField] private string _name;
    [SerializeField] private GameObject tower;

    private void Start()
    {
        Debug.Log("started");
    }


    public void OnMouseDown()
    {
        // The tower is activated before cloning, so the copy starts active.
        tower.SetActive(true);
        Instantiate(tower, transform.position, Quaternion.identity);
        Color temp_color;
        temp_color = gameObject.GetComponent<SpriteRenderer>().color;
        // Only alpha changes; the sprite's RGB stays as it was.
        temp_color.a = 1f;
        gameObject.GetComponent<SpriteRenderer>().color = temp_color;
        Debug.Log(_name);
    }

}
