/*
 * Holds scene references in one component. CreateLevel assigns it to every plot it spawns, so
 * those plots can reach the UI handler, sound, tower builder, panels and enemy spawner.
 */
using UnityEngine;

public class ReferenceHandler : MonoBehaviour
{
    [Header("Instances")]
    public UIGameHandler uIGameHandler;
    public SoundEffects soundEffects;
    public BuildTower buildTower;


    [Header("Blocks")]
    public GameObject Plot_Selection_Block;
    public GameObject Ground_Block;

    [Header("GameObjects")]
    public GameObject Building_Panel;
    public GameObject plotGreen_obj;

    [Header("Transforms")]
    public Transform enemySpawner;

}
