/*
 * Clicking a build plot marks the build panel as in use and moves the green highlight onto the
 * plot. It then opens the building panel with this plot selected. The plot's name, which
 * BuildTower.SetupPlots sets to its index, is parsed into PlotSelected; a non-numeric name makes
 * int.Parse throw.
 */
using UnityEngine;


public class Plot : MonoBehaviour
{
    [Header("Instances")]
    [SerializeField] public ReferenceHandler referenceHandler;
    [Header("GameObjects")]
    public bool isBuilt;


   
    void OnMouseDown()
    {
         referenceHandler.buildTower.isBuilding = true;
        referenceHandler.plotGreen_obj.transform.position   =  this.gameObject.transform.position;
        // Turning the highlight off first means activating it again restarts it, even if it was
        // already showing.
        referenceHandler.plotGreen_obj.SetActive(false);
        referenceHandler.plotGreen_obj.SetActive(true);
        referenceHandler.Plot_Selection_Block.SetActive(true);
       EnableBuildingPanel();
    }

    void EnableBuildingPanel()
    {
        referenceHandler.buildTower.PlotSelected = int.Parse(this.gameObject.name);
        referenceHandler.Building_Panel.SetActive(true);
        referenceHandler.Building_Panel.GetComponent<Animator>().Play("UI_Builder_Editor_Open_Animator");
    }


}
