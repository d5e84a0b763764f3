/*
 * Closes the building UI when this blocking object is clicked. It plays close or shrink animations
 * on whichever of the edit panel, building panel, plot highlight and range display are showing.
 * After 0.2 seconds it deactivates all of them and then itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;




public class PlotSelection : MonoBehaviour
{
    [SerializeField] GameObject Building_Panel, Ground_Block, plotGreen_obj, edit_obj, range_obj;
  
 

    private void Awake() {
        
    }


    void OnMouseDown()
    {
         // The coroutine runs on this object, so the object deactivates itself only as the last
         // step, after the animations have had their time.
         StartCoroutine(DisactivateUI());
        if(edit_obj.activeSelf)
        {
            edit_obj.GetComponent<Animator>().Play("UI_Builder_Editor_Close_Animator");
            
        }
        if(Building_Panel.activeSelf)
        {
            Building_Panel.GetComponent<Animator>().Play("UI_Builder_Editor_Close_Animator");
        }
      if(plotGreen_obj.activeSelf)
        {
            plotGreen_obj.GetComponent<Animator>().Play("DefaultUnscaleAnimation");
        }
        if(range_obj.activeSelf)
    {
        range_obj.transform.GetChild(0).GetComponent<Animator>().Play("DefaultUnscaleAnimation");
    }
     Ground_Block.SetActive(false);
    }

    IEnumerator DisactivateUI(){
        
        // The wait is in real time, so the UI still closes while Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(.2f);
     Building_Panel.GetComponent<BuildTower>().isBuilding = false;
    edit_obj.SetActive(false);
    Building_Panel.SetActive(false);
    plotGreen_obj.SetActive(false);
    range_obj.SetActive(false);
    this.gameObject.SetActive(false);
    }
}
