/*
 * Holds a sound data asset and an audio source set in the inspector.
 */
using UnityEngine;

public class SoundEffects : MonoBehaviour
{
    [Header("Instance")]
    [SerializeField] private SoundManagerData soundManagerData;

    [Header("Audio Source")]
    [SerializeField] private AudioSource src;
}
