/*
 * Checks how a level plays once the menu has loaded it: the map, path, plots and HUD set up from
 * the chosen data, the pooled ants coming out and walking, a hive hit and the loss of all lives,
 * building, and each tower kind. Tests reach the level with Enter or the same command chain, then
 * step time with wait or with Until, which runs one frame at a time. Built towers are addressed by
 * the number of their plot, so the plot at (-5, 3) gives BuiltTowers/1 and the one at (-3, 0)
 * gives BuiltTowers/2.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The game scene as the menu's Start loads it.
public class GameTests : Driver
{
    static Transform Children(string path) => Find(path).transform;

    [Fact]
    public void TheLevelIsBuiltFromTheChosenDataWithItsHudAndWavePanel()
    {
        // This waits only 0.2 s after Start, so the wave panel is still up.
        Run("press Canvas/Main/Play", "press Canvas/Maps/Forest", "press Canvas/Levels/Buttons/1", "press Canvas/Display/Start", "wait 0.2");
        Assert.NotNull(Find("Level/Forest 1"));
        Transform waypoints = Children("Level/Waypoints"), plots = Children("Level/Plots");
        // Waypoint children keep the level data's order and positions.
        Assert.Equal(Assets.waypoints.level1, Enumerable.Range(0, waypoints.childCount).Select(i => (Vector2)waypoints.GetChild(i).position));
        // Plots are named from 1 upwards, in the data's order.
        Assert.Equal(Assets.plots.level1.Select((p, i) => ((i + 1).ToString(), p)),
            Enumerable.Range(0, plots.childCount).Select(i => (plots.GetChild(i).name, (Vector2)plots.GetChild(i).position)));
        // The hive sits on the last waypoint, at the end of the path.
        Assert.Equal(Assets.waypoints.level1.Last(), (Vector2)At("Beehive"));
        Assert.Equal(("10", "10000", "01", "WAVE 01"), (Text("Canvas/HUD/Lives"), Text("Canvas/HUD/Coins"), Text("Canvas/HUD/Wave"), Text("Canvas/WavePanel/WaveNumber")));
        // The wave panel still shows at 3.2 s and is gone by 3.5 s, which is why Enter waits 3.6
        // s.
        Run("wait 3");
        Assert.True(Find("Canvas/WavePanel").activeSelf);
        Run("wait 0.3");
        Assert.False(Find("Canvas/WavePanel").activeSelf);
        Assert.Equal("60", Text("Canvas/HUD/FPS"));
    }

    [Fact]
    public void AntsAreReleasedInTurnEachStrongerAndWalkThePathFacingTheirWay()
    {
        Enter();
        Transform ants = Children("Spawner/Ants");
        // All 100 ants exist from the start, named by index, and only the first four are active
        // after Enter.
        Assert.Equal(Enumerable.Range(0, 100).Select(i => i.ToString()), Enumerable.Range(0, 100).Select(i => ants.GetChild(i).name));
        Assert.Equal(4, Enumerable.Range(0, 100).Count(i => ants.GetChild(i).gameObject.activeSelf));
        Ant first = ants.GetChild(0).GetComponent<Ant>(), last = ants.GetChild(99).GetComponent<Ant>();
        // Each ant has 0.05 more health and 0.005 more speed than the one before: ant 99 has 5 +
        // 4.95 = 9.95 health and 1.5 + 0.495 = 1.995 speed.
        Assert.Equal((5 + 99 * 0.05f, 1.5f + 99 * 0.005f), (last.health, last.speed));
        // The first ant walks along y = 2, faces -90 degrees and has already passed x = -7.
        Assert.Equal((2f, -90f), (first.transform.position.y, first.transform.rotation.angleZ), new Near());
        Assert.True(first.transform.position.x > -7);
        Run("wait 0.8");
        // The fifth ant comes out 0.8 s later.
        Assert.True(ants.GetChild(4).gameObject.activeSelf);
    }

    [Fact]
    public void AnAntAtTheHiveCostsALifeFlashesTheHiveAndShakesTheCamera()
    {
        Enter();
        GameObject first = Find("Spawner/Ants/0");
        // With no towers built, the first ant reaches the hive within 20 s.
        Assert.True(Until(() => Text("Canvas/HUD/Lives") == "9", 20));
        // The ant compares equal to null once destroyed, yet its components can still be read to
        // check the hit sound.
        Assert.True(first == null);
        Assert.Equal("hit_Beehive_SFX", first.GetComponent<AudioSource>().played.name);
        // The hive turns red and the shaker moves within 0.1 s; 0.2 s later the hive is white
        // again and the shaker is back at the origin.
        Assert.Equal(Color.red, Get<SpriteRenderer>("Beehive").color);
        Assert.True(Until(() => At("Shaker").magnitude > 0, 0.1f));
        Run("wait 0.2");
        Assert.Equal((Color.white, 0f), (Get<SpriteRenderer>("Beehive").color, At("Shaker").magnitude));
    }

    [Fact]
    public void LivesAtZeroEndTheGameAndTheAdButtonOnlyLogs()
    {
        Enter();
        // All ten lives are lost within 30 s.
        Assert.True(Until(() => Text("Canvas/HUD/Lives") == "0", 30));
        Assert.Equal((true, true, true, 0f), (Find("Canvas/GameOver").activeSelf, Find("Canvas/Dark_BG").activeSelf, Find("Ground_Block").activeSelf, Time.timeScale));
        Run("press Canvas/GameOver/WatchAd");
        Assert.Contains("ADS are being Displayed!", Log);
    }

    [Fact]
    public void APlotBuildsTheChosenTowerOnceForItsCost()
    {
        Enter();
        Run("click -5 3");
        Assert.True(Find("Canvas/Building").activeSelf);
        // The green marker sits on the chosen plot.
        Assert.Equal(new Vector3(-5, 3, 0), At("PlotGreen"));
        Run("press Canvas/Building/Turret");
        // A turret costs 500 and is placed 0.1 in front of the plot on z.
        Assert.Equal("9500", Text("Canvas/HUD/Coins"));
        Assert.Equal(new Vector3(-5, 3, -0.1f), At("BuiltTowers/1"));
        Assert.True(Find("BuiltTowers/1").activeSelf && Find("BuildEffect").activeSelf);
        // The build effect appears on the plot and the smoke on the tower, and the smoke plays
        // once.
        Assert.Equal((new Vector3(-5, 3, 0), At("BuiltTowers/1"), 1), (At("BuildEffect"), At("BuildSmoke"), Get<ParticleSystem>("BuildSmoke").plays));

        // A second press on the same plot builds nothing and charges nothing.
        Run("press Canvas/Building/Turret");
        Assert.Equal(("9500", 1), (Text("Canvas/HUD/Coins"), Children("BuiltTowers").childCount));
        // The panel closes 0.5 s after the build.
        Run("wait 0.5");
        Assert.False(Find("Canvas/Building").activeSelf);
    }

    [Fact]
    public void TooFewCoinsBuildNothingAndCancelClosesThePanel()
    {
        Enter();
        // Three honey producers at 3000 each leave 1000, too little for a bomb.
        BuildOn(-3, 0, "Honey");
        BuildOn(0, -1, "Honey");
        BuildOn(1, -3, "Honey");
        Run("click 5 -1", "press Canvas/Building/Bomb");
        Assert.Contains("insufficient Hcoins!", Log);
        Assert.Equal(("1000", 3), (Text("Canvas/HUD/Coins"), Children("BuiltTowers").childCount));
        Run("press Canvas/Building/Cancel");
        // Cancel hides the panel and the marker and resets the selection to -1.
        Assert.Equal((false, false, -1), (Find("Canvas/Building").activeSelf, Find("PlotGreen").activeSelf, Get<BuildTower>("Canvas/Building").PlotSelected));
    }

    [Fact]
    public void TheTurretShootsAnAntDeadForItsReward()
    {
        Enter();
        BuildOn(-3, 0, "Turret");
        // The bullet holds a private reference to the tower it belongs to.
        Assert.Same(Find("BuiltTowers/2").GetComponent<Tower>(), Field<Tower>(Get<Bullet>("BuiltTowers/2/Bullet"), "tower"));
        Ant[] ants = Enumerable.Range(0, 10).Select(i => Get<Ant>("Spawner/Ants/" + i)).ToArray();
        float[] health = ants.Select(a => a.health).ToArray();
        // Of the first ten ants, one takes damage within 3 s and exactly one dies within 8 s.
        Assert.True(Until(() => ants.Where((a, i) => a.health < health[i]).Any(), 3));
        Assert.True(Until(() => ants.Any(a => a == null), 8));
        Assert.True(ants.Single(a => a == null).health <= 0);
        // The kill reward is 10, taking 9500 to 9510.
        Assert.Equal("9510", Text("Canvas/HUD/Coins"));
    }

    [Fact]
    public void ABulletSlowsTheAntItOverlapsUntilTheyPart()
    {
        Enter();
        BuildOn(-5, 3, "Turret");
        Ant ant = Find("Spawner/Ants/0").GetComponent<Ant>();
        // An overlapping bullet halves the ant's speed, and full speed returns within 0.5 s once
        // they part.
        Assert.True(Until(() => ant.speed < ant.defaultSpeed, 3));
        Assert.Equal(ant.defaultSpeed / 2, ant.speed);
        Assert.True(Until(() => ant.speed == ant.defaultSpeed, 0.5f));
    }

    [Fact]
    public void TheBombFliesToItsPointShakesTheCameraAndShowsTheHit()
    {
        Enter();
        BuildOn(-5, 3, "Bomb");
        GameObject hit = Find("BuiltTowers/1/HitEffect");
        // The hit effect appears within 0.1 of the bomb's target point, and the camera shake is
        // switched on.
        Assert.True(Until(() => hit.activeSelf, 5));
        Assert.True(Vector2.Distance(Get<Bullet>("BuiltTowers/1/Bullet").targetPosition, hit.transform.position) < 0.1f);
        Assert.True(Field<bool>(Get<CameraManager>("Shaker"), "isShake"));
        // The bomb stays on its point until the next shot: it shakes the camera once, not every frame.
        Run("wait 0.3");
        Assert.Equal((false, 0f), (Field<bool>(Get<CameraManager>("Shaker"), "isShake"), At("Shaker").magnitude));
    }

    [Fact]
    public void TheHoneyProducerGivesTwentyFiveCoinsEveryFifteenSeconds()
    {
        Enter();
        BuildOn(-3, 0, "Honey");
        // The producer is built at the press, so the 0.6 s of BuildOn plus 14.3 s makes 14.9 s
        // with no coins yet; by 15.1 s the 25 have arrived.
        Run("wait 14.3");
        Assert.Equal("7000", Text("Canvas/HUD/Coins"));
        Run("wait 0.2");
        Assert.Equal("7025", Text("Canvas/HUD/Coins"));
        Assert.Contains("GAVE!", Log);
        Assert.Equal("Animator_HoneyProducer", Get<Animator>("BuiltTowers/2/Honey").state);
    }

    [Fact]
    public void AClickOnTheMapClosesTheOpenPanelsAfterAFifthOfARealSecond()
    {
        Enter();
        BuildOn(-5, 3, "Turret");
        // Settings stops time before the map click, so the closing runs on real seconds: at 0.1 s
        // the edit panel is still in its close animation, and at 0.25 s the panel, range circle
        // and selection block are off.
        Run("click -5 3", "press Canvas/HUD/Settings", "click 8 -4", "wait 0.1");
        Assert.Equal("UI_Builder_Editor_Close_Animator", Get<Animator>("Canvas/Edit").state);
        Assert.True(Find("Canvas/Edit").activeSelf && Find("Range").activeSelf);
        Run("wait 0.15");
        Assert.Equal((0f, false, false, false), (Time.timeScale, Find("Canvas/Edit").activeSelf, Find("Range").activeSelf, Find("Plot_Selection_Block").activeSelf));
    }
}
