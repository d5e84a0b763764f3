/*
 * Pans the main camera with a mouse or one-finger drag and zooms it with a two-finger pinch. Each
 * frame Update pins the camera's z at -10. It then zooms when exactly two touches are down and
 * otherwise handles drag panning. Zooming clamps the orthographic size between zoomInMax and
 * zoomOutMax and recomputes the pan limits from it.
 */
using UnityEngine;


public class CameraControl : MonoBehaviour
{
    [SerializeField] private Camera mainCamera;
    [SerializeField] private Vector3 touchStart;
    [SerializeField] private float zoomInMax = 2f;
    [SerializeField] private float zoomOutMax = 5f;
    [SerializeField] private Vector3 touchDirection;
    [SerializeField] private float moveXMax, moveYMax;
    [SerializeField] private Touch touchZero;
    [SerializeField] private Touch touchOne;
    [SerializeField] private Vector3 touchZeroPrevPos, touchOnePrevPos;
    [SerializeField] private float prevMagnitude, currentMagnitude, differenceMagnitude;

    private void Start()
    {
        mainCamera = Camera.main;
    }

    private void Update()
    {

        mainCamera.gameObject.transform.position = new Vector3(mainCamera.gameObject.transform.position.x,mainCamera.gameObject.transform.position.y,-10);
        CameraController();

    }
    
    void CameraController()
    {
        if(Input.touchCount == 2)
        {
            ScrollCamera();
        }else
        {
             MoveCamera();
        }

    }

    void MoveCamera()
    {

        if (Input.GetMouseButtonDown(0))
        {
            touchStart = mainCamera.ScreenToWorldPoint(Input.mousePosition);
        }

        if (Input.GetMouseButton(0))
        {
            if(mainCamera.gameObject.transform.position.x <= moveXMax){
            // The grabbed world point stays under the cursor: the camera moves by the gap between
            // where the drag started and where the cursor now maps to.
            touchDirection =  touchStart - mainCamera.ScreenToWorldPoint(Input.mousePosition);
            mainCamera.gameObject.transform.position +=  touchDirection;
            }
            if(mainCamera.gameObject.transform.position.x > moveXMax)
            {
            mainCamera.gameObject.transform.position =  new Vector3(moveXMax,mainCamera.gameObject.transform.position.y,-10);
            }
        }

    }

    void ScrollCamera()
    {
        touchZero =  Input.GetTouch(0);
        touchOne  =  Input.GetTouch(1);

        // Subtracting deltaPosition gives each finger's position in the previous frame.
        touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
        touchOnePrevPos  =  touchOne.position - touchOne.deltaPosition;

        prevMagnitude    = (touchZeroPrevPos - touchOnePrevPos).magnitude;
        currentMagnitude  = (touchZero.position - touchOne.position).magnitude;

        // Positive when the fingers spread. A 40 pixel spread gives 40 × 0.0005 = 0.02, which
        // ZoomCamera subtracts from orthographicSize, zooming in.
        differenceMagnitude = currentMagnitude - prevMagnitude;

        ZoomCamera(differenceMagnitude * 0.0005f);

    }

    void ZoomCamera(float incremeant)
    {
        mainCamera.orthographicSize =  Mathf.Clamp(mainCamera.orthographicSize - incremeant,zoomInMax,zoomOutMax);
        // The limits scale with the view size: at size 4, moveXMax is 15.34 and moveYMax is 11.
        moveXMax = mainCamera.orthographicSize * 3.835f ;
        moveYMax = mainCamera.orthographicSize * 2.75f;
    }

    


}
