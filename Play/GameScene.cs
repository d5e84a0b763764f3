// Scenes 1-6, a map's game scene (build index = map number): its objects, tower and ant templates,
// panels and buttons, wired as its scene file would be. Costs, rates and ranges are the scene's values.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Every game scene is built the same way. Each part is wired to the others by Set only after they
/// exist, since Set fills fields by name on objects already made.
/// </summary>
public static class GameScene
{
    // Per tower template: its cost and its shoot and hit sound id.
    static readonly int[] Costs = { 500, 1500, 3000 }, Sounds = { 1, 3, 4 };

    public static void Build()
    {
        // The build index of the scene being built. Only the Restart buttons use it, to reload
        // this same index.
        int map = Engine.scene;
        GameObject shaker = Obj("Shaker");
        // The camera sits under Shaker. CameraControl goes on the camera itself, while
        // CameraManager gets the Shaker's transform, so the two move different transforms.
        Camera camera = Add<Camera>(Obj("Camera", shaker, 0, 0, -10));
        // The limits scale with the camera's size: at the starting size of 5, moveXMax is 19.175
        // and moveYMax is 13.75.
        Add<CameraControl>(camera.gameObject, "moveXMax", camera.orthographicSize * 3.835f, "moveYMax", camera.orthographicSize * 2.75f);
        CameraManager cameraManager = Add<CameraManager>(shaker, "cameraTransform", shaker.transform);
        Add<EventSystem>(Obj("EventSystem"));
        AudioSource music = Add<AudioSource>(Obj("Music")), sfx = Add<AudioSource>(Obj("SFX")), ambient = Add<AudioSource>(Obj("Ambient"));
        GameSystemManager system = Add<GameSystemManager>(Obj("GameSystemManager"), "Music_aud", music, "SFX_aud", sfx);
        GameObject effects = Obj("SoundEffects");
        AudioSource effectsSource = Add<AudioSource>(effects);
        SoundEffects soundEffects = Add<SoundEffects>(effects, "soundManagerData", Assets.sounds, "src", effectsSource);
        // The SoundEffects source doubles as ButtonsSFX's src_SFX, while ButtonsSFX's src is the
        // SFX source.
        ButtonsSFX buttons = Add<ButtonsSFX>(Obj("ButtonsSFX"), "soundManagerData", Assets.sounds, "src", sfx, "src_SFX", effectsSource, "src_music", music, "src_Ambient", ambient);
        MainSceneManager scenes = Add<MainSceneManager>(Obj("MainSceneManager"));
        // Shared listeners for a click or cancel sound. They are added last on most buttons, so
        // the button's own action runs first.
        Action<BaseEventData> click = e => buttons.Play_Button_SFX(1), cancel = e => buttons.Play_Button_SFX(0);

        // The level is made before the UI, so that its plots exist when UIGameHandler starts.
        GameObject level = Obj("Level"), hive = Obj("Beehive");
        // CreateLevel places what it creates under the two empty holders made here. BuildTower
        // later gets the Plots holder as plots_obj.
        CreateLevel createLevel = Add<CreateLevel>(level, "wayPointsData", Assets.waypoints, "tileMapData", Assets.tileMaps, "plotsData", Assets.plots,
            "beeHive_obj", hive, "createdwaypoints", Obj("Waypoints", level).transform, "createdplots", Obj("Plots", level).transform);
        Add<SpriteRenderer>(hive);
        Add<Animator>(hive);
        ReferenceHandler refs = Add<ReferenceHandler>(Obj("ReferenceHandler"), "soundEffects", soundEffects);
        // ReferenceHandler is made after CreateLevel, so this reference is filled in afterwards.
        Set(createLevel, "_referenceHandler", refs);
        // Ant is an inactive root object handed to EnemySpawner as its template. Being inactive,
        // the template itself never starts or updates.
        GameObject spawner = Obj("Spawner", null, -30, 0), ants = Obj("Ants", spawner), ant = Obj("Ant", null, -30, 0, 0, false);
        Add<EnemySpawner>(spawner, "enemyPrefab", ant, "enemySpawner", ants);
        Add<BoxCollider2D>(ant, "size", new Vector2(0.5f, 0.5f));
        Add<SpriteRenderer>(ant);
        Ant antScript = Add<Ant>(ant, "createLevel", createLevel, "soundManagerData", Assets.sounds, "src", Add<AudioSource>(ant), "health", 5, "speed", 1.5f, "reward", 10);

        // Both 200 by 200 blockers start inactive. A click goes to the box collider with the
        // smallest z under the point. So when shown, Ground_Block (z -2) wins over
        // Plot_Selection_Block (z -1), and that wins over objects at z 0.
        GameObject groundBlock = Obj("Ground_Block", null, 0, 0, -2, false), selectionBlock = Obj("Plot_Selection_Block", null, 0, 0, -1, false);
        Add<BoxCollider2D>(groundBlock, "size", new Vector2(200, 200));
        Add<BoxCollider2D>(selectionBlock, "size", new Vector2(200, 200));
        GameObject plotGreen = Obj("PlotGreen", null, 0, 0, 0, false), range = Obj("Range", null, 0, 0, 0, false);
        Add<Animator>(plotGreen);
        Add<Animator>(Obj("Circle", range));
        GameObject buildEffect = Obj("BuildEffect", null, 0, 0, 0, false);
        Add<BuildEffect>(buildEffect);
        ParticleSystem smoke = Add<ParticleSystem>(Obj("BuildSmoke", null, 0, 0, 0, false));
        GameObject builtTowers = Obj("BuiltTowers"), templates = Obj("Towers");

        // UI
        GameObject canvas = Obj("Canvas"), hud = Obj("HUD", canvas), wavePanel = Obj("WavePanel", canvas, active: false);
        // The handler gets the HUD texts now; its panel and block fields follow once those panels
        // exist.
        UIGameHandler handler = Add<UIGameHandler>(canvas, "cameraManager", cameraManager, "lives_TM", Text(hud, "Lives"), "Hcoins_TM", Text(hud, "Coins"),
            "wave_TM", Text(hud, "Wave"), "FPS_TM", Text(hud, "FPS"), "waveNumberTM", Text(wavePanel, "WaveNumber"), "WAVE_PANEL", wavePanel,
            "Ground_Block", groundBlock, "plotGreen_obj", plotGreen, "BeehiveNormal_obj", hive);
        GameObject building = Obj("Building", canvas, active: false), edit = Obj("Edit", canvas, active: false);
        Add<Animator>(building);
        Add<Animator>(edit);
        // The towers field is filled later with the templates made below.
        BuildTower buildTower = Add<BuildTower>(building, "plots_obj", createLevel.createdplots.gameObject, "build_effect_obj", buildEffect, "uIGameHandler", handler,
            "plotGreen_obj", plotGreen, "Plot_Selection_Block", selectionBlock, "Ground_Block", groundBlock, "buildSmoke_PS", smoke,
            "builtTowers", builtTowers.transform, "animatorController", Assets.towerAnimator);
        Edit editor = Add<Edit>(edit, "referenceHandler", refs, "range_obj", range, "SELL_TM", Text(edit, "SellValue"),
            "DAMAGE_LEVEL_TM", Text(edit, "DamageLevel"), "FIRERATE_LEVEL_TM", Text(edit, "RateLevel"), "RANGE_LEVEL_TM", Text(edit, "RangeLevel"),
            "DAMAGE_COST_TM", Text(edit, "DamageCost"), "FIRERATE_COST_TM", Text(edit, "RateCost"), "RANGE_COST_TM", Text(edit, "RangeCost"));
        // Each upgrade button passes its own id: Damage 1, Rate 2, Range 3.
        Btn(edit, "Damage", e => editor.UpgradeTower(1), click);
        Btn(edit, "Rate", e => editor.UpgradeTower(2), click);
        Btn(edit, "Range", e => editor.UpgradeTower(3), click);
        Btn(edit, "Sell", e => editor.Sell(), click);
        Add<PlotSelection>(selectionBlock, "Building_Panel", building, "Ground_Block", groundBlock, "plotGreen_obj", plotGreen, "edit_obj", edit, "range_obj", range);
        // Filled last, because it points at the handler, BuildTower and the panels made above.
        Set(refs, "uIGameHandler", handler, "buildTower", buildTower, "Plot_Selection_Block", selectionBlock, "Ground_Block", groundBlock,
            "Building_Panel", building, "plotGreen_obj", plotGreen, "enemySpawner", ants.transform);
        Set(antScript, "uIGameHandler", handler);

        // Tower templates: 0 turns and chases, 1 explodes at a point, 2 produces honey.
        GameObject[] towers =
        {
            Tower(templates, "Turret", 0, 2, 3, 2, 10), Tower(templates, "Bomb", 1, 0.5f, 4, 5, 6), Tower(templates, "Honey", 2, 1, 0, 0, 0),
        };
        foreach (GameObject t in towers)
        {
            Set(t.GetComponent<Tower>(), "referenceHandler", refs, "edit", editor);
            // GetChild(1) is the bullet, because Tower() makes Pivot, Bullet and ShootPoint in
            // that order. Here the bullet gets the scene objects that Tower() is not given.
            Set(t.transform.GetChild(1).GetComponent<Bullet>(), "uIGameHandler", handler, "cameraManager", cameraManager, "soundEffects", soundEffects);
        }
        // This is added after Tower() runs, so on the Honey template the animation object is child
        // 3 and the bullet stays child 1.
        GameObject honey = Obj("Honey", towers[2]);
        Add<Animator>(honey);
        Add<HoneyProducerTower>(towers[2], "uIGameHandler", handler, "animation_obj", honey);
        Set(buildTower, "towers", towers);
        for (int i = 0; i < towers.Length; i++)
        {
            // Each button keeps its own copy of the index. Capturing i itself would leave every
            // button with 3 after the loop, which is past the end of Costs.
            int kind = i;
            // The buttons are named after the templates. The Bomb button, for example, passes
            // Costs[1] = 1500 to UpdateHcoins, builds kind 1 and plays sound id 3, with no click
            // sound.
            Btn(building, towers[i].name, e => buildTower.UpdateHcoins(Costs[kind]), e => buildTower.BuildTowerType(kind), e => buttons.Play_Building_Button_SFX(Sounds[kind]));
        }
        Btn(building, "Cancel", e => buildTower.Cancle(), cancel);

        // Time, sound and leaving
        GameObject pause = Obj("Pause", canvas, active: false), settings = Obj("Settings", canvas, active: false),
            gameOver = Obj("GameOver", canvas, active: false), darkBackground = Obj("Dark_BG", canvas, active: false);
        Set(handler, "Dark_BG", darkBackground, "buildTowers_obj", building, "gameOverUI_obj", gameOver, "edit_obj", edit);
        // Listeners run in order, so the time code reaches the handler before the panel is shown.
        Btn(hud, "Pause", e => handler.SetTime(0), e => handler.EnablePauseMenuBlock(), e => pause.SetActive(true), click);
        Btn(hud, "1x", e => handler.SetTime(2), click);
        Btn(hud, "2x", e => handler.SetTime(3), click);
        Btn(hud, "Settings", e => handler.SetTime(4), e => settings.SetActive(true), click);
        Btn(pause, "Resume", e => handler.SetTime(1), e => handler.DisablePauseMenuBlock(), e => pause.SetActive(false), cancel);
        Btn(pause, "ShakeOn", e => cameraManager.CanShakeOnOff(1), click);
        Btn(pause, "ShakeOff", e => cameraManager.CanShakeOnOff(0), click);
        Btn(pause, "SFXOn", e => buttons.Mute_Unmute_SFX(1), click);
        Btn(pause, "SFXOff", e => buttons.Mute_Unmute_SFX(0), click);
        Btn(pause, "MusicOn", e => buttons.Mute_Unmute_Music(1), click);
        Btn(pause, "MusicOff", e => buttons.Mute_Unmute_Music(0), click);
        Btn(pause, "AmbientOn", e => buttons.Mute_Unmute_Ambient(100), click);
        Btn(pause, "AmbientOff", e => buttons.Mute_Unmute_Ambient(0), click);
        SoundSettings(settings, system, click, cancel);
        Btn(settings, "Back", e => handler.SetTime(5), e => settings.SetActive(false), cancel);
        // Pause and game over each get their own Restart button, which reloads this map, and their
        // own Menu button.
        foreach (GameObject panel in new[] { pause, gameOver })
        {
            Btn(panel, "Restart", e => scenes.SceneLoader(map), click);
            Btn(panel, "Menu", e => scenes.GoToMainScene(), cancel);
        }
        Btn(gameOver, "WatchAd", e => handler.PlayADS(), click);
    }

    // An inactive tower template: root (Tower, BoxCollider2D, AudioSource) with pivot, bullet (child 1)
    // and shoot point; the exploding tower adds its shoot and hit effects and smoke.
    static GameObject Tower(GameObject parent, string name, int kind, float fireRate, float range, float damage, int speed)
    {
        // The child order is fixed, because Build() reaches the bullet by index: Pivot 0, Bullet
        // 1, and ShootPoint 2 at half a unit up. The root and bullet start inactive, so the
        // template itself never runs.
        GameObject root = Obj(name, parent, active: false), pivot = Obj("Pivot", root), bulletObj = Obj("Bullet", root, active: false),
            shootPoint = Obj("ShootPoint", root, 0, 0.5f);
        Add<BoxCollider2D>(root);
        Add<Animator>(pivot);
        Add<BoxCollider2D>(bulletObj, "size", new Vector2(0.3f, 0.3f));
        Add<SpriteRenderer>(Obj("Sprite", bulletObj));
        // Set converts a number when the field's type differs, so an int such as 20 can fill a
        // float field. The Turret's bullet, for example, gets speed 10, damage 2 and hit sound 1.
        Bullet bullet = Add<Bullet>(bulletObj, "src", Add<AudioSource>(bulletObj), "soundManagerData", Assets.sounds, "mainTower", root.transform,
            "speed", speed, "hitSFXid", Sounds[kind], "rotationSpeed", 20, "damage", damage, "default_damage", damage, "isExplodeTower", kind == 1);
        // Each default_ field starts equal to its live one; the Bomb, for example, gets cost 1500,
        // fire rate 0.5 and range 4.
        Tower tower = Add<Tower>(root, "src", Add<AudioSource>(root), "soundManagerData", Assets.sounds, "bullet", bullet, "tower_obj", root,
            "bullet_obj", bulletObj, "shootPos_obj", shootPoint, "pivot_obj", pivot, "rotationSpeed", 10, "shootSFXid", Sounds[kind], "animatorName", "Shoot",
            "isExplodeTower", kind == 1, "isRotatableTower", kind == 0, "default_cost", Costs[kind], "cost", Costs[kind],
            "default_fireRate", fireRate, "fireRate", fireRate, "default_range", range, "range", range);
        // Tower and bullet point at each other, so this link has to wait until the tower exists.
        Set(bullet, "tower", tower);
        if (kind == 1)
        {
            // The same three objects go to both tower and bullet, so both types must have all
            // three fields. Set walks up base types and fails if a name is missing.
            object[] effects = { "shoot_effect_obj", Obj("ShootEffect", root, active: false), "hit_effect_obj", Obj("HitEffect", root, active: false),
                "smoke_effect", Obj("Smoke", root).transform };
            Set(tower, effects);
            Set(bullet, effects);
            Set(bullet, "duration", 0.2f, "magnitude", 0.1f, "power", 1);
        }
        return root;
    }
}
