/*
 * Hides this object one second after it starts and moves it back to the world origin.
 */
using UnityEngine;

public class BuildEffect : MonoBehaviour
{
    private void Start()
    {
        Debug.Log("Before wait");
        Invoke("Buildeffect", 1);
        Debug.Log("after wait");
    }

    private void Buildeffect()
    {
        gameObject.SetActive(false);
        gameObject.transform.position = new Vector3(0, 0, 0);
    }
}
