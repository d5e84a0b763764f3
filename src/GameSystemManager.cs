/*
 * Stores music and sound-effect volume in PlayerPrefs as values from 0 to 1 and shows them on
 * sliders as 0 to 100. ChangeMusic and ChangeSFX update the AudioSources live. ApplySoundChanges
 * saves the live volumes, and CancelSoundSave resets the sliders and their labels from the saved
 * values. Awake also turns off vsync and targets 60 frames per second.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameSystemManager : MonoBehaviour
{
    [Header("Sliders")]
    [SerializeField] private Slider Music_SL;
    [SerializeField] private Slider SFX_SL;
    [Header("Audio")]
    [SerializeField] private AudioSource Music_aud;
    [SerializeField] private AudioSource SFX_aud;
    [Header("TextMesh")]
    [SerializeField] TextMeshProUGUI Music_value_TM;
    [SerializeField] TextMeshProUGUI SFX_value_TM;



    void Awake()
    {
        SetupFPS();
        SetupSound();
        SetupSliders();
    }


    public void ChangeMusic(float music)
    {
        // A slider value of 75 becomes a volume of 0.75.
        Music_aud.volume = music / 100;
        Music_value_TM.text = Music_SL.value.ToString();
    }
    public void ChangeSFX(float SFX)
    {
        SFX_aud.volume = SFX / 100;
        SFX_value_TM.text = SFX_SL.value.ToString();
    }

    public void SetupSound()
    {
         // An unset key reads as 0, so a first run starts silent until ResetSound or
         // ApplySoundChanges writes a value.
         Music_aud.volume =  PlayerPrefs.GetFloat("music_SD");
         SFX_aud.volume =  PlayerPrefs.GetFloat("SFX_SD");
    }

    public void ApplySoundChanges()
    {
        PlayerPrefs.SetFloat("music_SD",Music_aud.volume);
        PlayerPrefs.SetFloat("SFX_SD",SFX_aud.volume);
    }

    public void ResetSound()
    {
        // 0.5 is stored and then shown on the sliders as 50.
        PlayerPrefs.SetFloat("music_SD",0.5f);
        PlayerPrefs.SetFloat("SFX_SD",0.5f);
        SetupSound();
        SetupSliders();
    }

   


    public void SetupSliders()
    {
        Music_SL.value =  PlayerPrefs.GetFloat("music_SD") * 100;
        SFX_SL.value =  PlayerPrefs.GetFloat("SFX_SD") * 100;
    }

    void SetupTextMesh()
    {
        Music_value_TM.text = Music_SL.value.ToString();
        SFX_value_TM.text = SFX_SL.value.ToString();
    }
    public void CancelSoundSave()
    {
        SetupSliders();
        SetupTextMesh();
    }

    void SetupFPS()
    {
        QualitySettings.vSyncCount =  0;
        Application.targetFrameRate =  60;
    }

  
}
