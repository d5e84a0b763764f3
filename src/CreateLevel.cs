/*
 * Builds the chosen level at Start from three data assets that LevelManager fills with the current
 * selection. It instantiates the tile map under this object, spawns a waypoint for each selected
 * waypoint position and a plot for each selected plot position, then moves the beehive to the last
 * waypoint. SetBeehivePos depends on selectedWaypoints being non-empty.
 */
using UnityEngine;
using UnityEngine.UI;
public class CreateLevel : MonoBehaviour
{

    [Header("Instances")]
    [SerializeField] private WayPointsData wayPointsData;
    [SerializeField] private TileMapData tileMapData;
    [SerializeField] private PlotsData plotsData;
    [SerializeField] ReferenceHandler _referenceHandler;

    [Header("Objects")]
    [SerializeField] private GameObject beeHive_obj;

    public Transform createdwaypoints;
    public Transform createdplots;

    private int selectedwaypoints_int;



    void Start()
    {
        CreateTileMaps();
        CreateWaypoints();
        CreatePlots();
        SetBeehivePos();
        
    }

    private void SetBeehivePos()
    {
        // The last waypoint marks the end of the path; with 5 waypoints this is index 4. An empty
        // array gives index -1, which throws.
        selectedwaypoints_int = wayPointsData.selectedWaypoints.Length - 1;
        beeHive_obj.transform.position = new Vector2(wayPointsData.selectedWaypoints[selectedwaypoints_int].x, wayPointsData.selectedWaypoints[selectedwaypoints_int].y);
    }

    #region Creators
    private void CreateTileMaps()
    {
        // With no selection this step only logs, and the other creators still run.
        if (tileMapData.selectedTileMap != null)
        {
            GameObject LevelContainer_Obj = Instantiate(tileMapData.selectedTileMap);
            LevelContainer_Obj.transform.SetParent(gameObject.transform);
        }
        else {Debug.Log("CAN'T! selectedLevel");}
    }
    private void CreateWaypoints()
    {
        if(wayPointsData.waypoint != null)
        {
            for (int i = 0; i < wayPointsData.selectedWaypoints.Length; i++)
            {
                // The prefab asset itself is moved before each Instantiate so the clone starts at
                // that spot. Afterwards the prefab keeps the last position.
                wayPointsData.waypoint.transform.position = new Vector2(wayPointsData.selectedWaypoints[i].x,
                                                                        wayPointsData.selectedWaypoints[i].y);
                Transform _waypoint = Instantiate(wayPointsData.waypoint);
                _waypoint.transform.SetParent(createdwaypoints.transform);
            }
        }
        else {Debug.Log("CAN'T! waypoint_pref");}
    }

    private void CreatePlots()
    {
        if(plotsData.plot != null)
        {
            for (int i = 0; i < plotsData.selectedPlots.Length; i++)
            {
                // The plot prefab gets the scene's ReferenceHandler and unit scale before cloning,
                // so every copy carries both.
                plotsData.plot.GetComponent<Plot>().referenceHandler = _referenceHandler;
                plotsData.plot.transform.localScale = new Vector3(1 , 1, 1);
                plotsData.plot.transform.position = new Vector2(plotsData.selectedPlots[i].x,
                                                                plotsData.selectedPlots[i].y);
                Transform _plot = Instantiate(plotsData.plot);
                _plot.transform.SetParent(createdplots.transform);
            }
        }
        else {Debug.Log("CAN'T! plot_pref");}
    }
    #endregion

}
