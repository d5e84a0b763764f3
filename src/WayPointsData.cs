/*
 * A ScriptableObject asset that holds waypoint positions for up to twenty levels, plus the
 * waypoint prefab. SetupWaypointsVectors points selectedWaypoints at one level's array.
 * CreateLevel then spawns a waypoint at each entry and puts the beehive at the last one. The
 * selection lives on the asset, so later readers see it, and in the editor runtime changes outlast
 * play mode.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "WayPointsData", menuName = "SO/WayPointsData", order = 2)]
public class WayPointsData : ScriptableObject
{
    [Header("Waypoints Levels Vectors")]
    [SerializeField] public Vector2[] level1;
    [SerializeField] public Vector2[] level2;
    [SerializeField] public Vector2[] level3;
    [SerializeField] public Vector2[] level4;
    [SerializeField] public Vector2[] level5;
    [SerializeField] public Vector2[] level6;
    [SerializeField] public Vector2[] level7;
    [SerializeField] public Vector2[] level8;
    [SerializeField] public Vector2[] level9;
    [SerializeField] public Vector2[] level10;
    [SerializeField] public Vector2[] level11;
    [SerializeField] public Vector2[] level12;
    [SerializeField] public Vector2[] level13;
    [SerializeField] public Vector2[] level14;
    [SerializeField] public Vector2[] level15;
    [SerializeField] public Vector2[] level16;
    [SerializeField] public Vector2[] level17;
    [SerializeField] public Vector2[] level18;
    [SerializeField] public Vector2[] level19;
    [SerializeField] public Vector2[] level20;

    [Header("Transforms")]
    public Transform waypoint;

    /// <summary>
    /// This field holds a reference to one of the level arrays, not a copy. Editing its elements
    /// also edits that level's data.
    /// </summary>
    public Vector2[] selectedWaypoints;

    public void SetupWaypointsVectors(int _level)
    {
        // Each case from 1 to 20 only swaps the array reference; no data is copied.
        switch (_level)
        {
            // Levels outside 1 to 20 keep the previous selection; for example, level 21 leaves the
            // last chosen path in place.
            default:
                break;
            case 1:
                selectedWaypoints = level1;
                break;
            case 2:
                selectedWaypoints = level2;
                break;
            case 3:
                selectedWaypoints = level3;
                break;
            case 4:
                selectedWaypoints = level4;
                break;
            case 5:
                selectedWaypoints = level5;
                break;
            case 6:
                selectedWaypoints = level6;
                break;
            case 7:
                selectedWaypoints = level7;
                break;
            case 8:
                selectedWaypoints = level8;
                break;
            case 9:
                selectedWaypoints = level9;
                break;
            case 10:
                selectedWaypoints = level10;
                break;
            case 11:
                selectedWaypoints = level11;
                break;
            case 12:
                selectedWaypoints = level12;
                break;
            case 13:
                selectedWaypoints = level13;
                break;
            case 14:
                selectedWaypoints = level14;
                break;
            case 15:
                selectedWaypoints = level15;
                break;
            case 16:
                selectedWaypoints = level16;
                break;
            case 17:
                selectedWaypoints = level17;
                break;
            case 18:
                selectedWaypoints = level18;
                break;
            case 19:
                selectedWaypoints = level19;
                break;
            case 20:
                selectedWaypoints = level20;
                break;
        }
    }
}
