/*
 * A ScriptableObject asset, created from the SO/SoundManagerData menu, that holds the game's clips
 * and maps numeric IDs to them. For buttons, 0 means cancel and 1 means click. Tower IDs follow
 * CannonBee, ArcherBee, CannonBomb, HoneyThrower, SniperBee and MachineBee. Each lookup stores its
 * choice in a field before returning it, so an ID outside the switch returns whatever that method
 * last chose, or null before any match.
 */
using UnityEngine;

/// <summary>
/// The order value sets where this entry sits within the Create menu.
/// </summary>
[CreateAssetMenu(fileName = "SoundManagerData" , menuName = "SO/SoundManagerData" , order = 5) ]
public class SoundManagerData : ScriptableObject
{
    [Header("UI")]
    [SerializeField] private AudioClip click_Button_SFX;
    [SerializeField] private AudioClip cancel_Button_SFX;
    [Header("TOWERS")]

    [Header("CannonBee")]   
    [SerializeField] private AudioClip  shoot_CannonBee_SFX;
    [SerializeField] private AudioClip  hit_CannonBee_SFX;

    [Header("ArcherBee")]   
    [SerializeField] private AudioClip  shoot_ArcherBee_SFX;
    [SerializeField] private AudioClip  hit_ArcherBee_SFX;

    [Header("CannonBomb")]   
    [SerializeField] private AudioClip  shoot_CannonBomb_SFX;
    [SerializeField] private AudioClip  hit_CannonBomb_SFX;

    [Header("HoneyThrower")]   
    [SerializeField] private AudioClip  shoot_HoneyThrower_SFX;
    [SerializeField] private AudioClip  hit_HoneyThrower_SFX;

    [Header("SniperBee")]   
    [SerializeField] private AudioClip  shoot_SniperBee_SFX;
    [SerializeField] private AudioClip  hit_SniperBee_SFX;

    [Header("MachineBee")]   
    [SerializeField] private AudioClip  shoot_MachineBee_SFX;
    [SerializeField] private AudioClip  hit_MachineBee_SFX;

    [Header("Beehive")]   
    [SerializeField] private AudioClip  hit_Beehive_SFX;
    
    [Header("GamePlay")]   
    [SerializeField] private AudioClip  plot_Select_SFX;
    /// <summary>
    /// These are the last clips each lookup chose. They are private and not serialized, so they
    /// start null when the asset loads.
    /// </summary>
    AudioClip  selected_Shoot_SFX;
    AudioClip  selected_Hit_SFX;
    AudioClip  selected_Button_SFX;

    /// <summary>
    /// ButtonSFX(1) returns click_Button_SFX. A following ButtonSFX(7) returns the same clip,
    /// because no case matches and the field keeps its value.
    /// </summary>
    public AudioClip ButtonSFX(int SFXID_BT)
    {
        switch(SFXID_BT)
        {
            case 0:
                selected_Button_SFX =  cancel_Button_SFX;
                break;
            case 1:
                selected_Button_SFX =  click_Button_SFX;
                break;
        }
        return selected_Button_SFX;
    }

    /// <summary>
    /// ID 0 has no case here, unlike ButtonSFX, where 0 means cancel.
    /// </summary>
    public AudioClip ShootSFX(int SFXID)
    {
        switch(SFXID)
        {
            case 1:
                selected_Shoot_SFX =  shoot_CannonBee_SFX;
                break;
            case 2:
                selected_Shoot_SFX =  shoot_ArcherBee_SFX;
                break;
            case 3:
                selected_Shoot_SFX =  shoot_CannonBomb_SFX;
                break;
            case 4:
                selected_Shoot_SFX =  shoot_HoneyThrower_SFX;
                break;
            case 5:
                selected_Shoot_SFX =  shoot_SniperBee_SFX;
                break;
            case 6:
                selected_Shoot_SFX =  shoot_MachineBee_SFX;
                break;
        }
        return selected_Shoot_SFX;
    }
    /// <summary>
    /// Uses the same 1 to 6 tower numbering as ShootSFX; keep both switches in step when adding a
    /// tower.
    /// </summary>
    public AudioClip HitSFX(int _SFXID)
    {
        switch(_SFXID)
        {
case 1:
                selected_Hit_SFX =  hit_CannonBee_SFX;
                break;
            case 2:
                selected_Hit_SFX =  hit_ArcherBee_SFX;
                break;
            case 3:
                selected_Hit_SFX =  hit_CannonBomb_SFX;
                break;
            case 4:
                selected_Hit_SFX =  hit_HoneyThrower_SFX;
                break;
            case 5:
                selected_Hit_SFX =  hit_SniperBee_SFX;
                break;
            case 6:
                selected_Hit_SFX =  hit_MachineBee_SFX;
                break;
        }
        return selected_Hit_SFX;
    }
    /// <summary>
    /// The beehive clip takes no ID; Ant plays it when an ant reaches its last waypoint.
    /// </summary>
    public AudioClip HitBeehiveSFX()
    {
        return hit_Beehive_SFX;
    }
}
