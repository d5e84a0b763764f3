/*
 * A ScriptableObject asset holding one audio clip and one GameObject, both private and set in the
 * Inspector.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TestingDataReferencesSO", menuName = "SO/TestingDataReferencesSO", order = 4)]
public class TestingDataReferencesSO : ScriptableObject
{

    [SerializeField] private AudioClip test_SFX;
    [SerializeField] private GameObject test_obj;

}
