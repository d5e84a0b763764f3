/*
 * Scrolls the raw image's texture by shifting its UV rectangle at x, y per second each frame.
 */
using UnityEngine.UI;
using UnityEngine;

public class Scroller : MonoBehaviour
{
    [SerializeField] private RawImage rawImage;
    [SerializeField] private float x;
    [SerializeField] private float y;

    private void Update()
    {
        rawImage.uvRect = new Rect(rawImage.uvRect.position + new Vector2(x,y) * Time.deltaTime, rawImage.uvRect.size); 
    }
}
