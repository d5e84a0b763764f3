/*
 * Plays button sounds picked by ID from the shared sound data with a ±5% random pitch, and sets
 * the volumes of the effect, music and ambient sources.
 */
using UnityEngine;

public class ButtonsSFX : MonoBehaviour
{
    [SerializeField] private SoundManagerData soundManagerData;
    [SerializeField] private AudioSource src;

    [SerializeField] private AudioSource src_SFX;
    [SerializeField] private AudioSource src_music;
    [SerializeField] private AudioSource src_Ambient;

    private void PitchSFX()
    {
        src.pitch = Random.Range(0.95f, 1.05f);
    }

    public void Play_Button_SFX(int SFXID_BT)
    {
        PitchSFX();
        src.PlayOneShot(soundManagerData.ButtonSFX(SFXID_BT));
    }

    public void Play_Building_Button_SFX(int SFXID_BT)
    {
        PitchSFX();
        src.PlayOneShot(soundManagerData.ShootSFX(SFXID_BT));
    }

    public void Mute_Unmute_SFX(int SFXID_SFX)
    {
        // The int goes straight into volume, so 0 mutes and 1 is full volume.
        src.volume = SFXID_SFX;
        src_SFX.volume = SFXID_SFX;
    }

    public void Mute_Unmute_Music(int SFXID_music)
    {
        src_music.volume = SFXID_music;
    }
    
    public void Mute_Unmute_Ambient(int SFXID_Ambient)
    {
        // Ambient takes 0 to 100 instead: 50 becomes 0.5.
        src_Ambient.volume = SFXID_Ambient/100f;
    }
}
