/*
 * Checks the main menu before any level: the translated labels, the sound sliders and their saved
 * values, the choice of map, level and preview, the loading screen, and the buttons' sounds.
 * Expected texts come from Assets.languages, one line per language. Restart begins the program
 * again over the same saved-settings file, which is how the tests check that a setting is kept
 * across starts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The main menu.
public class MenuTests : Driver
{
    /// <summary>
    /// Paths under Canvas of the 19 labels, in the order Expected returns them.
    /// </summary>
    static readonly string[] Labels =
    {
        "Main/Play/Text", "Main/Options/Text", "Main/Exit/Text", "Options/Sound/Text", "Sound/Title", "Options/Language/Text", "Language/Title",
        "Options/Credits/Text", "Credits/Title", "Maps/Title", "Levels/Title", "Display/Title", "Maps/Forest/Text", "Maps/Arctic/Text",
        "Maps/Desert/Text", "Maps/City/Text", "Maps/Mountain/Text", "Maps/Ocean/Text", "Display/Start/Text",
    };

    // The 19 texts take the 16 strings, Sound, Language and Credits sharing one with their title.
    static string[] Expected(int line)
    {
        // This splits the asset into lines and the chosen line into comma fields, then drops the
        // first field.
        string[] s = Assets.languages.text.Split('\n')[line].Split(',').Skip(1).ToArray();
        // Fields 3, 4 and 5 each appear twice, once for a button and once for the title of the
        // panel it opens.
        return new[] { s[0], s[1], s[2], s[3], s[3], s[4], s[4], s[5], s[5], s[6], s[7], s[8], s[9], s[10], s[11], s[12], s[13], s[14], s[15] };
    }

    static string[] Shown() => Labels.Select(l => Text("Canvas/" + l)).ToArray();

    [Fact]
    public void FirstStartShowsEnglishSilentSlidersAndSetsTheScreen()
    {
        Assert.Equal(Expected(0), Shown());
        // The background scrolls by 0.025 in 0.5 s, and the sliders and the music start at 0.
        float scrolled = Get<RawImage>("Canvas/Background").uvRect.position.x;
        Run("wait 0.5");
        Assert.Equal(0, Get<Slider>("Canvas/Sound/Music").value);
        Assert.Equal("0", Text("Canvas/Sound/SFXValue"));
        Assert.Equal(0, Get<AudioSource>("Music").volume);
        // The screen is set to 60 frames a second, with no vsync and no sleep.
        Assert.Equal((60, 0, SleepTimeout.NeverSleep), (Application.targetFrameRate, QualitySettings.vSyncCount, Screen.sleepTimeout));
        Assert.Equal(0.025f, Get<RawImage>("Canvas/Background").uvRect.position.x - scrolled, 3);
    }

    [Fact]
    public void SoundSettingsApplyCancelResetAndSurviveARestart()
    {
        // Sliding takes effect at once: 75 shows as 75 and sets the volume to 0.75.
        Run("press Canvas/Main/Options", "press Canvas/Options/Sound", "slide Canvas/Sound/Music 75", "slide Canvas/Sound/SFX 30");
        Assert.Equal(("75", 0.75f), (Text("Canvas/Sound/MusicValue"), Get<AudioSource>("Music").volume));
        // Cancel after an unapplied slide to 20 goes back to the applied 75.
        Run("press Canvas/Sound/Apply", "slide Canvas/Sound/Music 20", "press Canvas/Sound/Cancel");
        Assert.Equal((75f, "75", 0.75f), (Get<Slider>("Canvas/Sound/Music").value, Text("Canvas/Sound/MusicValue"), Get<AudioSource>("Music").volume));

        // The applied values survive a restart.
        Restart();
        Assert.Equal(("75", "30", 0.3f), (Text("Canvas/Sound/MusicValue"), Text("Canvas/Sound/SFXValue"), Get<AudioSource>("SFX").volume));

        // Reset puts both sliders at 50 and saves 0.5 under both keys.
        Run("press Canvas/Main/Options", "press Canvas/Options/Sound", "press Canvas/Sound/Reset");
        Assert.Equal(("50", "50", 0.5f, 0.5f), (Text("Canvas/Sound/MusicValue"), Text("Canvas/Sound/SFXValue"), PlayerPrefs.GetFloat("music_SD"), PlayerPrefs.GetFloat("SFX_SD")));
    }

    [Fact]
    public void SecondLanguageChangesEveryStringAndIsKept()
    {
        Run("press Canvas/Main/Options", "press Canvas/Options/Language", "press Canvas/Language/Español");
        Assert.Equal(Expected(1), Shown());
        Restart();
        Run("wait 0.1");
        Assert.Equal(Expected(1), Shown());
    }

    [Fact]
    public void MapThenLevelSelectsTheDataAndShowsOnePreview()
    {
        // A press on an inactive button is only logged, and no map gets selected.
        Run("press Canvas/Levels/Buttons/Level2");
        Assert.Contains("not an active button: Canvas/Levels/Buttons/Level2", Log);
        Assert.Null(Assets.tileMaps.selectedTileMap);

        Run("press Canvas/Main/Play", "press Canvas/Maps/Forest");
        // Choosing Forest writes Forest and then 1 to the log.
        Assert.Contains("Forest\n1\n", Log);
        Transform buttons = Find("Canvas/Levels/Buttons").transform;
        // The map offers three level buttons, named and labelled by number.
        Assert.Equal(new[] { "1", "2", "3" }, Enumerable.Range(0, 3).Select(i => buttons.GetChild(i).name));
        Assert.Equal("3", Text("Canvas/Levels/Buttons/3/Text"));

        Run("press Canvas/Levels/Buttons/2");
        // Level 2 selects the Forest 2 map and the level2 waypoint and plot arrays themselves.
        Assert.Equal("Forest 2", Assets.tileMaps.selectedTileMap.name);
        Assert.Same(Assets.waypoints.level2, Assets.waypoints.selectedWaypoints);
        Assert.Same(Assets.plots.level2, Assets.plots.selectedPlots);
        GameObject preview = Find("Canvas/Display/Preview/Forest 2");
        // The preview is placed at the display's origin, unscaled, on layer 6.
        Assert.Equal((0f, 1f, 6), (preview.transform.localPosition.magnitude, preview.transform.localScale.x, preview.layer));

        // Going back and picking level 3 replaces the preview, leaving a single child.
        Run("press Canvas/Display/Back", "press Canvas/Levels/Buttons/3");
        Transform display = Find("Canvas/Display/Preview").transform;
        Assert.Equal(1, display.childCount);
        Assert.Equal("Forest 3", display.GetChild(0).name);
    }

    [Fact]
    public void StartShowsTheLoadingBeeAndLoadsTheChosenMap()
    {
        Run("press Canvas/Main/Play", "press Canvas/Maps/Desert", "press Canvas/Levels/Buttons/1", "press Canvas/Display/Start", "wait 0.05");
        // After 0.05 s the loading panel shows, with the bee 2 away from the centre and above 0.1.
        Assert.True(Find("Canvas/Loading").activeSelf);
        Vector3 bee = At("Canvas/Loading/Bee"), centre = At("Canvas/Loading/Centre");
        Assert.True(bee.y > 0.1f);
        Assert.Equal(2, (bee - centre).magnitude, 3);
        Run("wait 0.2");
        // 0.25 s after Start, the Desert map's scene, 3, is loaded.
        Assert.Equal(3, Engine.scene);
        Assert.NotNull(Find("Level/Desert 1"));
    }

    [Fact]
    public void ButtonsClickOrCancelReselectTheMapAndExitQuits()
    {
        AudioSource sfx = Get<AudioSource>("SFX");
        Run("press Canvas/Main/Play");
        // Forward buttons play the click sound, and Back plays the cancel sound.
        Assert.Equal("click_Button_SFX", sfx.played.name);
        Run("press Canvas/Maps/Arctic");
        // A map press leaves that map selected in the event system.
        Assert.Same(Find("Canvas/Maps/Arctic"), EventSystem.current.currentSelectedGameObject);
        Assert.Contains("Arctic\n", Log);
        Run("press Canvas/Levels/Back");
        Assert.Equal("cancel_Button_SFX", sfx.played.name);
        Run("press Canvas/Maps/Back", "press Canvas/Main/Exit");
        // Exit sets the engine's quit flag.
        Assert.True(Engine.quit);
    }
}
