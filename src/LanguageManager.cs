/*
 * Localises the main-menu labels from a text asset of comma-separated rows. The whole asset is
 * split into one flat array. A language is chosen by matching a clicked object's name against the
 * entries, and the matching index is saved in PlayerPrefs. AssignLanguage copies the 16 entries
 * after that index into SelectedLanguage, and ApplyLanguge writes them to the labels in a fixed
 * order.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
public class LanguageManager : MonoBehaviour
{
    [Header("Text")]
    [SerializeField] private TextAsset  textData;
    [Header("MainMenu")]
    [SerializeField] private TextMeshProUGUI PLAY_TM, OPTIONS_TM, EXIT_TM;
    [SerializeField] private TextMeshProUGUI SOUND_TM, SOUND_BG_TM;
    [SerializeField] private TextMeshProUGUI LANGUAGE_TM, LANGUAGE_BG_TM;
    [SerializeField] private TextMeshProUGUI CREDITS_TM, CREDITS_BG_TM;
    [SerializeField] private TextMeshProUGUI SELECT_THEME_TM;
    [SerializeField] private TextMeshProUGUI SELECT_LEVEL_TM;
    [SerializeField] private TextMeshProUGUI LEVEL_TM;

    [SerializeField] private TextMeshProUGUI FOREST_TM,ARCTIC_TM,DESERT_TM,CITY_TM,MOUNTAIN_TM,OCEAN_TM;

    [SerializeField] private TextMeshProUGUI START_TM;
    [Header("Strings")]
    [SerializeField] private string[] LanguagesData;
    [SerializeField] private string[] SelectedLanguage;
    [Header("GameObjects")]
    [SerializeField] private GameObject selectedLangue_obj;
    void Start()
    {
       SetupLanguage();
        AssignLanguage(PlayerPrefs.GetInt("SelectedLanguageID"));
    }

    void SetupLanguage()
    {
        // Splitting on commas and newlines alike removes the row boundaries. Each language name
        // must be followed by exactly its 16 labels in ApplyLanguge's order for the offsets to
        // line up.
        LanguagesData  = textData.text.Split(new string[] {",", "\n"}, System.StringSplitOptions.None);
    }
    public void ChooseLanguage(BaseEventData eventData)
    {
        selectedLangue_obj =  ((PointerEventData)eventData).pointerPressRaycast.gameObject;
        GetLanguage(selectedLangue_obj.name);
    }

    void GetLanguage(string selectedLanguage_ST)
    {

             for (int i = 0; i < LanguagesData.Length; i++)
            {

              // Every match saves and applies, so if the name appears more than once the last
              // match wins.
              if(selectedLanguage_ST == LanguagesData[i])
              {
                  
                 // The saved value is the flat-array index of the language name, not a row number.
                 // Start passes it straight back to AssignLanguage, and with no saved key GetInt
                 // gives 0.
                 PlayerPrefs.SetInt("SelectedLanguageID",i);
                  AssignLanguage(i);
              }
                
            }

    }

    void AssignLanguage(int array_index)
    {
         for (int i = 0; i < 16; i++)
            {
               // Incrementing before the read skips the language name itself: from index 17, the
               // labels come from entries 18 to 33. SelectedLanguage needs at least 16 slots set
               // in the inspector.
               array_index ++;
               
                SelectedLanguage[i] = LanguagesData[array_index];
               
                
            }
            ApplyLanguge();
    }

    void ApplyLanguge()
    {
        PLAY_TM.text  =  SelectedLanguage[0];
        OPTIONS_TM.text    =  SelectedLanguage[1];
        EXIT_TM.text   =  SelectedLanguage[2];

        SOUND_TM.text     =  SelectedLanguage[3];
        SOUND_BG_TM.text =  SelectedLanguage[3];
        LANGUAGE_TM.text  =  SelectedLanguage[4];
        LANGUAGE_BG_TM.text =  SelectedLanguage[4];
        CREDITS_TM.text   =  SelectedLanguage[5];
        CREDITS_BG_TM.text =  SelectedLanguage[5];

        SELECT_THEME_TM.text =  SelectedLanguage[6];
        SELECT_LEVEL_TM.text =  SelectedLanguage[7];
        LEVEL_TM.text        =  SelectedLanguage[8];
        FOREST_TM.text       =  SelectedLanguage[9];
        ARCTIC_TM.text       =  SelectedLanguage[10];
        DESERT_TM.text       =  SelectedLanguage[11];
        CITY_TM.text         =  SelectedLanguage[12];
        MOUNTAIN_TM.text     =  SelectedLanguage[13];
        OCEAN_TM.text        =  SelectedLanguage[14];

        START_TM.text        =  SelectedLanguage[15];
    }
    
}
