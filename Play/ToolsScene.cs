// Scene 7, the level-design tools, as an editor would play that one scene. Its templates are prefabs.
using UnityEngine;
using static Build;

public static class ToolsScene
{
    public static void Build()
    {
        Add<Camera>(Obj("Camera", null, 0, 0, -10));
        // Box, GridPlot and Tower become prefabs before their renderers go on, so they stay out of
        // the scene; the renderers added afterwards still land on these assets.
        GameObject box = Engine.Asset(Obj("Box", null, -8, 4)), plot = Engine.Asset(Obj("GridPlot")), tower = Engine.Asset(Obj("Tower", null, 0, 0, 0, false));
        Add<SpriteRenderer>(box);
        Add<SpriteRenderer>(plot);
        Add<SpriteRenderer>(tower);
        Add<MapGenerator>(Obj("MapGenerator"), "box_obj", box, "path", 3, "cell", 1, "delay", 0.5f);
        Add<GridConstructor>(Obj("GridConstructor", null, 2, 4), "plotPrefab", plot, "x_size", 4, "y_size", 3);
        GameObject printer = Obj("PrintWaypointsPositions");
        Add<PrintWaypointsPositions>(printer, "wayPointsData", Assets.waypoints, "plotsData", Assets.plots);
        // Three child markers at fixed points under PrintWaypointsPositions.
        Obj("Marker1", printer, -6, -2);
        Obj("Marker2", printer, -4, -2);
        Obj("Marker3", printer, -2, -3.5f);
        GameObject testing = Obj("TestingScript", null, 5, -3);
        Add<SpriteRenderer>(testing, "color", new Color(1, 1, 1, 0.5f));
        Add<BoxCollider2D>(testing);
        // The tower field gets the inactive Tower prefab made above.
        Add<TestingScript>(testing, "_name", "Test tower", "tower", tower);
    }
}
