// Scene 0, the main menu: its objects, panels, buttons and sliders, wired as its scene file would be.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Builds the menu scene, where every panel but Main starts inactive and Go swaps one panel for
/// another. The text labels are then handed to LanguageManager by field name.
/// </summary>
public static class MenuScene
{
    /// <summary>
    /// A map's position sets its number: Forest is 1 and Ocean is 6, the build indexes of the game
    /// scenes. The names also make up the _TM field names at the end.
    /// </summary>
    static readonly string[] Maps = { "Forest", "Arctic", "Desert", "City", "Mountain", "Ocean" };

    public static void Build()
    {
        Add<Camera>(Obj("Camera", null, 0, 0, -10));
        Add<EventSystem>(Obj("EventSystem"));
        AudioSource music = Add<AudioSource>(Obj("Music")), sfx = Add<AudioSource>(Obj("SFX")), ambient = Add<AudioSource>(Obj("Ambient"));
        GameSystemManager system = Add<GameSystemManager>(Obj("GameSystemManager"));
        // SelectedLanguage starts as 16 null entries.
        LanguageManager language = Add<LanguageManager>(Obj("LanguageManager"), "textData", Assets.languages, "SelectedLanguage", new string[16]);
        LevelManager levels = Add<LevelManager>(Obj("LevelManager"));
        MainSceneManager scenes = Add<MainSceneManager>(Obj("MainSceneManager"));
        UIMainHandler ui = Add<UIMainHandler>(Obj("UIMainHandler"));
        // Here the one SFX source serves as both src and src_SFX.
        ButtonsSFX buttons = Add<ButtonsSFX>(Obj("ButtonsSFX"), "soundManagerData", Assets.sounds, "src", sfx, "src_SFX", sfx, "src_music", music, "src_Ambient", ambient);
        Action<BaseEventData> click = e => buttons.Play_Button_SFX(1), cancel = e => buttons.Play_Button_SFX(0);

        GameObject canvas = Obj("Canvas");
        RawImage background = Add<RawImage>(Obj("Background", canvas));
        Add<Scroller>(background.gameObject, "rawImage", background, "x", 0.05f, "y", 0.02f);
        GameObject main = Obj("Main", canvas), options = Obj("Options", canvas, active: false), sound = Obj("Sound", canvas, active: false),
            languagePanel = Obj("Language", canvas, active: false), credits = Obj("Credits", canvas, active: false),
            maps = Obj("Maps", canvas, active: false), levelPanel = Obj("Levels", canvas, active: false),
            display = Obj("Display", canvas, active: false), loading = Obj("Loading", canvas, active: false);

        // Btn returns these buttons so their labels can be handed to LanguageManager below.
        Button play = Btn(main, "Play", Go(main, maps), click), optionsButton = Btn(main, "Options", Go(main, options), click),
            exit = Btn(main, "Exit", e => scenes.ExitGame(), click);
        Button soundButton = Btn(options, "Sound", Go(options, sound), click), languageButton = Btn(options, "Language", Go(options, languagePanel), click),
            creditsButton = Btn(options, "Credits", Go(options, credits), click);
        Btn(options, "Back", Go(options, main), cancel);

        // SoundSettings then adds the sliders and their value texts to this same
        // GameSystemManager.
        Set(system, "Music_aud", music, "SFX_aud", sfx);
        SoundSettings(sound, system, click, cancel);
        Btn(sound, "Back", Go(sound, options), cancel);

        // Makes one button per non-empty line of the CSV, named by its first comma-separated
        // field. ChooseLanguage gets the press event data, whose raycast holds the pressed button.
        foreach (string line in Assets.languages.text.Split('\n').Where(l => l.Length > 0))
            Btn(languagePanel, line.Split(',')[0], e => language.ChooseLanguage(e), click);
        Btn(languagePanel, "Back", Go(languagePanel, options), cancel);
        Btn(credits, "Back", Go(credits, options), cancel);

        // i + 1 is captured per map, so the Arctic button calls SelectMap(2) before the level
        // panel opens.
        Button[] mapButtons = Maps.Select((name, i) => Btn(maps, name, e => ui.SelectButton(), e => levels.SelectMap(i + 1), Go(maps, levelPanel), click)).ToArray();
        Btn(maps, "Back", Go(maps, main), cancel);

        GameObject levelButtons = Obj("Buttons", levelPanel);
        // The three level buttons share the same listeners; SelectLevel tells them apart by the
        // event data. They sit under Buttons, which LevelManager gets as selectedMapLevels.
        for (int i = 1; i <= 3; i++) Btn(levelButtons, "Level" + i, e => levels.SelectLevel(e), e => display.SetActive(true), click);
        Btn(levelPanel, "Back", Go(levelPanel, maps), cancel);

        // Loader is a root object outside the canvas; the Start button activates it, which wakes
        // AsyncLoader.
        GameObject preview = Obj("Preview", display), loader = Obj("Loader", null, active: false);
        Button start = Btn(display, "Start", e => loader.SetActive(true), click);
        Btn(display, "Back", Go(display, levelPanel), cancel);
        Obj("Centre", loading);
        Obj("Bee", loading, 2, 0);
        // Its loading screen is the Loading panel, with the Centre and Bee children made just
        // above.
        Add<AsyncLoader>(loader, "levelManager", levels, "rotationSpeed", 180, "LOADING_SCREEN", loading.transform);

        Set(levels, "tileMapData", Assets.tileMaps, "wayPointsData", Assets.waypoints, "plotsData", Assets.plots, "buttonsSFX", buttons,
            "selectedMapLevels", levelButtons.transform, "levelDisplay_obj", preview, "selectLevel_obj", levelPanel);
        Set(ui, "main_obj", main, "options_obj", options, "sound_obj", sound, "language_obj", languagePanel, "creits_obj", credits, "selectMap_obj", maps);
        Set(language, "PLAY_TM", Label(play), "OPTIONS_TM", Label(optionsButton), "EXIT_TM", Label(exit),
            "SOUND_TM", Label(soundButton), "SOUND_BG_TM", Text(sound, "Title"), "LANGUAGE_TM", Label(languageButton), "LANGUAGE_BG_TM", Text(languagePanel, "Title"),
            "CREDITS_TM", Label(creditsButton), "CREDITS_BG_TM", Text(credits, "Title"), "SELECT_THEME_TM", Text(maps, "Title"),
            "SELECT_LEVEL_TM", Text(levelPanel, "Title"), "LEVEL_TM", Text(display, "Title"), "START_TM", Label(start));
        // Builds names such as FOREST_TM. Each must exist on LanguageManager, or Set fails.
        for (int i = 0; i < Maps.Length; i++) Set(language, Maps[i].ToUpperInvariant() + "_TM", Label(mapButtons[i]));
    }
}
