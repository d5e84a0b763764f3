/*
 * Drives the level-select menu. SelectMap stores the map number and labels the level buttons 1 to
 * n. SelectLevel reads the pressed button's name as the level, hides the select panel and writes
 * map and level into the tile-map, waypoint and plot data assets. It then shows a copy of the
 * chosen tile map as a preview. CreateLevel reads these asset types to build the level.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    [Header("Instances")]
    // SO's
    [SerializeField] private TileMapData tileMapData;
    [SerializeField] private WayPointsData wayPointsData;
    [SerializeField] private PlotsData plotsData;
    [SerializeField] private ButtonsSFX buttonsSFX;

    // Transforms
    [Header("Transforms")]
    [SerializeField] private Transform selectedMapLevels;
    private Transform levelButton;

    // GameObjects
    [Header("GameObjects")]
    [SerializeField] private GameObject levelDisplay_obj;
    [SerializeField] private GameObject selectLevel_obj;
    private GameObject selectedLevel_obj;

    // selectedLevelScreenshot
    private GameObject selectedLevelSC_obj;

    //Buttons
    [Header("Buttons")]
    private Button buttonlevel;

    //int's
    [Header("Values")]
    public int map;
    private int level;

    public void SelectMap (int _map)
    {
        map = _map;
        Debug.Log(map);
        SetupMapLevels();
    }

    public void SelectLevel(BaseEventData eventData)
    {
        // The pressed object's name must be the number set by SetupMapLevels; otherwise int.Parse
        // throws a FormatException.
        selectedLevel_obj = ((PointerEventData)eventData).pointerPressRaycast.gameObject;
        Debug.Log(selectedLevel_obj.name);
        level = int.Parse(selectedLevel_obj.name);
        selectLevel_obj.SetActive(false);
        SetLevel();
        CreateLevelScreenShot();
    }

    public void SetLevel()
    {
        // The map must be chosen before this call; with map 0 the tile-map selection stays
        // unchanged.
        tileMapData.OpenLevel(map, level);
        wayPointsData.SetupWaypointsVectors(level);
        plotsData.SetupPlotsVectors(level);
    }

    private void SetupMapLevels()
    {
        for (int i = 0; i < selectedMapLevels.childCount; i++)
        {
            levelButton = selectedMapLevels.GetChild(i);

            // Button names and labels are 1-based: child 0 becomes "1".
            levelButton.name = (i + 1).ToString();
            levelButton.GetChild(0).GetComponent<TextMeshProUGUI>().text = (i + 1).ToString();
        }
    }

    private void CreateLevelScreenShot()
    {
        // On later selections the old preview children are removed first. Destroy takes effect at
        // the end of the frame, so childCount stays stable during this loop.
        if(selectedLevelSC_obj != null)
        {
            for (int i = 0; i < levelDisplay_obj.transform.childCount; i++)
            {
                Destroy(levelDisplay_obj.transform.GetChild(i).gameObject);
            }

        }

        selectedLevelSC_obj = Instantiate(tileMapData.GetLevelScreenShot());
        // Only the root object gets layer 6; its children keep their own layers.
        selectedLevelSC_obj.layer = 6;
        selectedLevelSC_obj.transform.SetParent(levelDisplay_obj.transform);
        // After parenting, the local scale and position are reset so the preview sits at the
        // display's origin at unit size.
        selectedLevelSC_obj.transform.localScale = new Vector3(1, 1, 1);
        selectedLevelSC_obj.transform.localPosition = new Vector3(0, 0, 0);
    }

}
