/*
 * At Start, records the world x and y of each child of this object into plotsData.selectedPlots,
 * in child order. SetWayPoints does the same for the waypoint asset.
 */
using UnityEngine;

public class PrintWaypointsPositions : MonoBehaviour
{
    public WayPointsData wayPointsData;
    public PlotsData plotsData;

    // Start is called before the first frame update
    void Start()
    {
        SetPlotPoints();
    }

    private void SetPlotPoints()
    {
        Debug.Log("PlotsPoints Data Set");
        // A new array replaces the reference, so any level array selectedPlots pointed to before
        // is left untouched. Only x and y are kept.
        plotsData.selectedPlots = new Vector2[gameObject.transform.childCount];
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            plotsData.selectedPlots[i] = new Vector2(gameObject.transform.GetChild(i).position.x, gameObject.transform.GetChild(i).position.y);
        }
    }

    private void SetWayPoints()
    {
        Debug.Log("WayPoints Data Set");
        wayPointsData.selectedWaypoints = new Vector2[gameObject.transform.childCount];
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            wayPointsData.selectedWaypoints[i] = new Vector2(gameObject.transform.GetChild(i).position.x, gameObject.transform.GetChild(i).position.y);
        }
    }
}
