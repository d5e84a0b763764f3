/*
 * Picks one tile-map prefab from a map number 1 to 6 and a level number. The result is stored in
 * selectedTileMap, which CreateLevel instantiates and LevelManager copies as its preview.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TileMapData", menuName = "SO/TileMapData", order = 1)]
public class TileMapData : ScriptableObject
{
    [Header("Maps")]
    [SerializeField] private GameObject[] Forest_levels;
    [SerializeField] private GameObject[] Arctic_levels;
    [SerializeField] private GameObject[] Desert_levels;
    [SerializeField] private GameObject[] City_levels;
    [SerializeField] private GameObject[] Mountain_levels;
    [SerializeField] private GameObject[] Ocean_levels;

    [Header("GameObjecs")]
    [SerializeField] public GameObject selectedTileMap;

    public void OpenLevel(int _map, int _level)
    {
        // Level numbers are 1-based while the arrays are 0-based, so level 1 picks element 0. A
        // level larger than the array length throws IndexOutOfRangeException.
        _level--;
        switch (_map)
        {
            // A map outside 1 to 6 leaves the previous selection in place.
            default:
                break;
            case 1:
                selectedTileMap = Forest_levels[_level];
                break;
            case 2:
                selectedTileMap = Arctic_levels[_level];
                break;
            case 3:
                selectedTileMap = Desert_levels[_level];
                break;
            case 4:
                selectedTileMap = City_levels[_level];
                break;
            case 5:
                selectedTileMap = Mountain_levels[_level];
                break;
            case 6:
                selectedTileMap = Ocean_levels[_level];
                break;
            
        }
    }

    /// <summary>
    /// Returns the same prefab chosen by OpenLevel, so it must be called after OpenLevel.
    /// </summary>
    public GameObject GetLevelScreenShot()
    {
        return selectedTileMap;
    }
}
