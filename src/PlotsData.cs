/*
 * A ScriptableObject asset that holds plot positions for up to twenty levels, plus the plot
 * prefab. SetupPlotsVectors points selectedPlots at one level's array, and CreateLevel reads that
 * array to spawn plots. The selection lives on the asset, so it stays set for anything else that
 * reads this asset later. In the editor, runtime changes to asset fields also outlast play mode.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PlotsData", menuName = "SO/PlotsData", order = 3)]
public class PlotsData : ScriptableObject
{
    [Header("Plots Levels Vectors")]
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
    public Transform plot;

    /// <summary>
    /// This field holds a reference to one of the level arrays, not a copy. Writing one of its
    /// elements also changes that level's data.
    /// </summary>
    public Vector2[] selectedPlots;

    public void SetupPlotsVectors(int _level)
    {
        // Each case from 1 to 20 only swaps the array reference; the data is not copied.
        switch (_level)
        {
            // Levels outside 1 to 20 land here and leave selectedPlots unchanged; for example,
            // level 0 keeps the previous level's plots.
            default:
                break;
            case 1:
                selectedPlots = level1;
                break;
            case 2:
                selectedPlots = level2;
                break;
            case 3:
                selectedPlots = level3;
                break;
            case 4:
                selectedPlots = level4;
                break;
            case 5:
                selectedPlots = level5;
                break;
            case 6:
                selectedPlots = level6;
                break;
            case 7:
                selectedPlots = level7;
                break;
            case 8:
                selectedPlots = level8;
                break;
            case 9:
                selectedPlots = level9;
                break;
            case 10:
                selectedPlots = level10;
                break;
            case 11:
                selectedPlots = level11;
                break;
            case 12:
                selectedPlots = level12;
                break;
            case 13:
                selectedPlots = level13;
                break;
            case 14:
                selectedPlots = level14;
                break;
            case 15:
                selectedPlots = level15;
                break;
            case 16:
                selectedPlots = level16;
                break;
            case 17:
                selectedPlots = level17;
                break;
            case 18:
                selectedPlots = level18;
                break;
            case 19:
                selectedPlots = level19;
                break;
            case 20:
                selectedPlots = level20;
                break;
        }
    }
}
