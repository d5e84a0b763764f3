/*
 * Checks the controls a player uses inside a level by feeding text commands through Driver and
 * reading texts, positions, components and the time scale back off the scene. Each test reaches a
 * level through the menu with Enter, which waits until the wave panel has gone, and most then
 * build a tower with BuildOn. Coin figures follow from the 10000 a level starts with. Each test
 * gets a fresh Driver with its own saved-settings file.
 */
using UnityEngine;
using Xunit;

// Editing towers, time, camera, in-game sound and leaving.
public class ControlsTests : Driver
{
    // A click on the map closes the edit panel, then a click on the tower opens it anew.
    void Reselect(float x, float y) => Run("click 8 -4", "wait 0.25", $"click {x} {y}");

    [Fact]
    public void EditShowsTheTowerAndTakesOneUpgradePerSelection()
    {
        Enter();
        BuildOn(-5, 3, "Turret");
        Run("click -5 3");
        // The sell value of 350 is 70% of the 500 the turret cost, and all three upgrade lines
        // start at level I.
        Assert.Equal(("350", "I", "I", "I", "500"), (Text("Canvas/Edit/SellValue"), Text("Canvas/Edit/DamageLevel"), Text("Canvas/Edit/RateLevel"),
            Text("Canvas/Edit/RangeLevel"), Text("Canvas/Edit/RangeCost")));
        // The range circle sits on the tower, and its scale is expected to be 3 × 0.192 = 0.576.
        Assert.Equal((new Vector2(-5, 3), 3 * 0.192f), ((Vector2)At("Range"), Find("Range").transform.localScale.x));

        // Two presses in one selection take the coins from 9500 to 9000, and the bullet and tower
        // values are read straight after.
        Run("press Canvas/Edit/Damage", "press Canvas/Edit/Rate");
        Assert.Equal(("9000", 2.4f, 2f), (Text("Canvas/HUD/Coins"), Get<Bullet>("BuiltTowers/1/Bullet").damage, Get<Tower>("BuiltTowers/1").fireRate));
        // After reselecting, only Damage shows level II while Rate stays at I, and the sell value
        // has doubled to 700.
        Reselect(-5, 3);
        Assert.Equal(("II", "I", "700"), (Text("Canvas/Edit/DamageLevel"), Text("Canvas/Edit/RateLevel"), Text("Canvas/Edit/SellValue")));
        // Sold from the same selection as an upgrade: the refund counts that upgrade too.
        Run("press Canvas/Edit/Rate", "press Canvas/Edit/Sell");
        // From 9000, the Rate upgrade and the refund together leave 9550.
        Assert.Equal("9550", Text("Canvas/HUD/Coins"));
    }

    [Fact]
    public void TheThirdUpgradeIsMaxTooLittleMoneyRefusesAndSellFreesThePlot()
    {
        Enter();
        BuildOn(-5, 3, "Turret");
        Run("click -5 3");
        for (int i = 0; i < 3; i++)
        {
            // Each range upgrade is followed by Reselect, because one selection takes one upgrade.
            Run("press Canvas/Edit/Range");
            Reselect(-5, 3);
        }
        // Three upgrades cost 1500 together, taking 9500 down to 8000, and leave the line at MAX
        // with no price shown.
        Assert.Equal(("MAX", "---", "8000"), (Text("Canvas/Edit/RangeLevel"), Text("Canvas/Edit/RangeCost"), Text("Canvas/HUD/Coins")));
        // Range grows from 3 to 3.9, compared to three decimals.
        Assert.Equal(3.9f, Get<Tower>("BuiltTowers/1").range, 3);
        // A press past MAX charges nothing.
        Run("press Canvas/Edit/Range");
        Assert.Equal("8000", Text("Canvas/HUD/Coins"));

        // Coins are set directly to 400 so the next upgrade is refused without spending first.
        Get<UIGameHandler>("Canvas").Hcoins = 400;
        Run("press Canvas/Edit/Damage");
        Assert.Contains("INSUFFICIENT MONEY!", Log);
        // The refused upgrade leaves the level at 0 and is only reported in the log.
        Assert.Equal(0, Get<Tower>("BuiltTowers/1").damage_level);

        // Selling from 400 gives 1800, a refund of 1400; after the 0.1 s wait the tower object is
        // gone and plot 1 can be built on again.
        Run("press Canvas/Edit/Sell", "wait 0.1");
        Assert.Equal(("1800", false), (Text("Canvas/HUD/Coins"), Get<BuildTower>("Canvas/Building").plots[1].isBuilt));
        Assert.Null(Find("BuiltTowers/1"));
    }

    [Fact]
    public void PauseResumeSpeedAndSettingsSetTheTimeScale()
    {
        Enter();
        // Pause stops time and turns on Ground_Block, and Resume reverses both.
        Run("press Canvas/HUD/Pause");
        Assert.Equal((0f, true), (Time.timeScale, Find("Ground_Block").activeSelf));
        Run("press Canvas/Pause/Resume");
        Assert.Equal((1f, false), (Time.timeScale, Find("Ground_Block").activeSelf));
        // At double speed the FPS readout still shows 60 after 0.12 s.
        Run("press Canvas/HUD/2x", "wait 0.12");
        Assert.Equal((2f, "60"), (Time.timeScale, Text("Canvas/HUD/FPS")));
        Run("press Canvas/HUD/1x");
        Assert.Equal(1f, Time.timeScale);
        // Settings stops time, and Back restores the earlier scale: 1 when opened while playing, 0
        // when opened from the pause panel.
        Run("press Canvas/HUD/Settings");
        Assert.Equal(0f, Time.timeScale);
        Run("press Canvas/Settings/Back");
        Assert.Equal(1f, Time.timeScale);
        Run("press Canvas/HUD/Pause", "press Canvas/HUD/Settings", "press Canvas/Settings/Back");
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void DragPansUpToTheLimitAndPinchZoomsBetweenTwoAndFive()
    {
        Enter();
        // Dragging moves the camera the opposite way, so a drag of (-3, 1) puts it at (3, -1).
        Run("drag 0 0 -3 1");
        Assert.Equal((3f, -1f), (At("Shaker/Camera").x, At("Shaker/Camera").y), new Near());
        // A drag of 22 to the left is clamped at 5 × 3.835 = 19.175, the limit at the starting
        // size of 5.
        Run("drag 0 0 -22 0");
        Assert.Equal(5 * 3.835f, At("Shaker/Camera").x);
        Camera camera = Get<Camera>("Shaker/Camera");
        // Pinching in stops at a size of 2 and the horizontal limit shrinks with it to 2 × 3.835 =
        // 7.67; pinching out stops at 5.
        Run("pinch 100 8000");
        Assert.Equal((2f, 2 * 3.835f), (camera.orthographicSize, Field<float>(Get<CameraControl>("Shaker/Camera"), "moveXMax")));
        Run("pinch 8000 100");
        Assert.Equal(5f, camera.orthographicSize);
    }

    [Fact]
    public void WithShakeOffAHiveHitLeavesTheCameraStill()
    {
        Enter();
        Run("press Canvas/HUD/Pause", "press Canvas/Pause/ShakeOff", "press Canvas/Pause/Resume");
        // With shake off, the first ant at the hive still costs a life within 20 s, but the shaker
        // stays at the origin for the next 0.1 s.
        Assert.True(Until(() => Text("Canvas/HUD/Lives") == "9", 20));
        Assert.False(Until(() => At("Shaker").magnitude > 0, 0.1f));
        Run("press Canvas/HUD/Pause", "press Canvas/Pause/ShakeOn", "press Canvas/Pause/Resume");
        // With shake back on, the next hive hit moves the shaker.
        Assert.True(Until(() => Text("Canvas/HUD/Lives") == "8", 5));
        Assert.True(Until(() => At("Shaker").magnitude > 0, 0.1f));
    }

    [Fact]
    public void SoundButtonsSetVolumesTowerButtonsPlayTheirShotAndSavedVolumesApply()
    {
        // Music set to 40 and applied in the menu becomes a volume of 0.4 in the level and shows
        // as 40 in the in-game settings.
        Run("press Canvas/Main/Options", "press Canvas/Options/Sound", "slide Canvas/Sound/Music 40", "press Canvas/Sound/Apply",
            "press Canvas/Sound/Back", "press Canvas/Options/Back");
        Enter();
        Assert.Equal((0.4f, "40"), (Get<AudioSource>("Music").volume, Text("Canvas/Settings/MusicValue")));
        AudioSource sfx = Get<AudioSource>("SFX"), effects = Get<AudioSource>("SoundEffects"), music = Get<AudioSource>("Music"), ambient = Get<AudioSource>("Ambient");
        // The Off buttons zero all four sources, and the On buttons set them to 1 rather than back
        // to the saved 0.4.
        Run("press Canvas/HUD/Pause", "press Canvas/Pause/SFXOff", "press Canvas/Pause/MusicOff", "press Canvas/Pause/AmbientOff");
        Assert.Equal((0f, 0f, 0f, 0f), (sfx.volume, effects.volume, music.volume, ambient.volume));
        Run("press Canvas/Pause/SFXOn", "press Canvas/Pause/MusicOn", "press Canvas/Pause/AmbientOn");
        Assert.Equal((1f, 1f, 1f, 1f), (sfx.volume, effects.volume, music.volume, ambient.volume));
        // Building a bomb on the plot at (5, -1) plays the bomb's shot sound on the SFX source.
        Run("press Canvas/Pause/Resume", "click 5 -1", "press Canvas/Building/Bomb");
        Assert.Equal("shoot_CannonBomb_SFX", sfx.played.name);
    }

    [Fact]
    public void RestartReloadsTheMapAndMenuReturnsToTheMainMenu()
    {
        Enter("Desert", 2);
        BuildOn(1, 0, "Turret");
        // Restart reloads scene 3 with time at 1, coins back at 10000 and no built towers, and
        // keeps the chosen Desert 2 map.
        Run("press Canvas/HUD/Pause", "press Canvas/Pause/Restart", "wait 0.05");
        Assert.Equal((3, 1f, "10000", 0), (Engine.scene, Time.timeScale, Text("Canvas/HUD/Coins"), Find("BuiltTowers").transform.childCount));
        Assert.NotNull(Find("Level/Desert 2"));
        // Menu goes back to scene 0 with time running and the main panel showing.
        Run("press Canvas/HUD/Pause", "press Canvas/Pause/Menu", "wait 0.3");
        Assert.Equal((0, 1f, true), (Engine.scene, Time.timeScale, Find("Canvas/Main").activeSelf));
    }
}
