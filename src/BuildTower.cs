/*
 * Builds a tower on the plot that Plot selected and then closes the build panel. UpdateHcoins must
 * run before BuildTowerType: it stores the player's coins minus the tower cost in HcoinsRest, and
 * BuildTowerType writes that value back to UIGameHandler as the new balance. SetupPlots collects
 * the Plot components under the plots object and renames each plot to its index, which Plot later
 * parses into PlotSelected. Cancle and CleanClose both hide the selection overlays; CleanClose
 * first waits half a second for the close animation.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;




public class BuildTower : MonoBehaviour
{
    
    [SerializeField] int HcoinsRest;
    [SerializeField] private GameObject[] towers;
    [SerializeField] private GameObject plots_obj;
    [SerializeField] private GameObject build_effect_obj;
    [SerializeField] private GameObject tower;
    [SerializeField] private UIGameHandler uIGameHandler;
    [SerializeField] private GameObject plotGreen_obj, Plot_Selection_Block, Ground_Block;
    [SerializeField] private ParticleSystem buildSmoke_PS;
    [SerializeField] Transform builtTowers;
    public bool isBuilding;

    [SerializeField] public  Plot[] plots;
    [SerializeField] private  Transform[] plots_Tran;
    public  int PlotSelected;

    [SerializeField] private RuntimeAnimatorController animatorController;
    

    

    public void BuildTowerType(int towerNum)
    {
       
        // Only the pass where i equals PlotSelected can build. After Cancle or SetupPlots set it
        // to -1, nothing is built.
        for (int i = 0; i < plots.Length; i++)
        {
            
            if(plots[i] != null && plots[i].isBuilt == false && i == PlotSelected)
            {
                // The test uses the precomputed balance. A cost of 30 with 50 coins gives
                // HcoinsRest 20 and builds; with 20 coins it gives -10 and only logs.
                if(HcoinsRest >= 0 && uIGameHandler.Hcoins >= 0)
                {
                    uIGameHandler.Hcoins = HcoinsRest;
                    uIGameHandler.UpdateHcoinsTM();
                    tower =  Instantiate(towers[towerNum]);
                    tower.gameObject.SetActive(true);
                    // An Animator with the shared controller is added for the build animation.
                    // CleanClose removes it again after half a second.
                    tower.AddComponent<Animator>();
                    tower.GetComponent<Animator>().runtimeAnimatorController = animatorController;
                    tower.transform.position = plots[PlotSelected].transform.position;
                    build_effect_obj.transform.position = plots[PlotSelected].transform.position;
                    tower.transform.position += new Vector3(0,0,-0.1f);
                    tower.gameObject.name =  PlotSelected.ToString();

                    tower.transform.SetParent(builtTowers.transform);
                    plots[PlotSelected].isBuilt = true;
                    BuildSmokeEffect();
                    build_effect_obj.SetActive(true);
                    StartCoroutine(CleanClose());
                }
                else
                {
                    Debug.Log("insufficient Hcoins!");
                }


            }

            
        }
        
    }

IEnumerator CleanClose()
    {
        isBuilding = false;
        plotGreen_obj.SetActive(false);
        Plot_Selection_Block.SetActive(false);
         Ground_Block.SetActive(false);
        this.gameObject.GetComponent<Animator>().Play("UI_Builder_Editor_Close_Animator");
        yield return new WaitForSeconds(0.5f);
        Destroy(tower.GetComponent<Animator>());
        build_effect_obj.SetActive(false);
                    // The panel is hidden only if no plot was clicked during the wait.
                    // Plot.OnMouseDown sets isBuilding back to true, which keeps the panel open
                    // for the new selection.
                    if(!isBuilding)
                        {
            
                            this.gameObject.SetActive(false);

                        }

        
    }
    public void UpdateHcoins(int towerCost)
    {
        HcoinsRest = uIGameHandler.Hcoins;
        HcoinsRest -= towerCost;
    }

    void BuildSmokeEffect()
    {
        if(buildSmoke_PS != null)
        {
            buildSmoke_PS.transform.position = tower.transform.position;
            buildSmoke_PS.gameObject.SetActive(true);
            buildSmoke_PS.Play();
        }



    }

    public void Cancle()
    {
        // -1 matches no plot index, so BuildTowerType does nothing until a plot is clicked again.
        PlotSelected =  -1;
        this.gameObject.SetActive(false);
        plotGreen_obj.SetActive(false);
        Plot_Selection_Block.SetActive(false);
         Ground_Block.SetActive(false);
    }


    public void SetupPlots()
    {
        PlotSelected =  -1;
        // GetComponentsInChildren includes plots_obj itself at index 0. The loop therefore starts
        // at 1, plots[0] stays null, and plot names count up from 1.
        int plots_size = plots_obj.GetComponentsInChildren<Transform>().Length;
        plots_Tran = plots_obj.GetComponentsInChildren<Transform>();
         plots = new Plot[plots_size];
        
        for (int i = 1; i < plots_size; i++)
        {
         plots_Tran[i].name = i.ToString();
         plots[i] = plots_Tran[i].GetComponent<Plot>();
           
        }
        
    }
}
