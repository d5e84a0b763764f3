// Sets objects up the way the engine's scene loader would: objects under parents, components
// with their serialized fields (set by reflection), buttons and sliders with their listeners.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Build
{
    public static T Set<T>(T target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            FieldInfo f = null;
            for (Type t = target.GetType(); f == null; t = t.BaseType)
                f = t.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object value = fields[i + 1];
            f.SetValue(target, value is IConvertible && !f.FieldType.IsInstanceOfType(value) ? Convert.ChangeType(value, f.FieldType) : value);
        }
        return target;
    }

    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    public static T Add<T>(GameObject g, params object[] fields) where T : Component, new() => Set(g.AddComponent<T>(), fields);

    public static TextMeshProUGUI Text(GameObject parent, string name, string text = "") => Add<TextMeshProUGUI>(Obj(name, parent), "text", text);

    // A button with a label child ("Text") as its child 0.
    public static Button Btn(GameObject parent, string name, params Action<BaseEventData>[] onClick)
    {
        Button button = Add<Button>(Obj(name, parent));
        Text(button.gameObject, "Text", name);
        button.onClick.AddRange(onClick);
        return button;
    }

    public static TextMeshProUGUI Label(Button button) => button.transform.GetChild(0).GetComponent<TextMeshProUGUI>();

    // A sound settings panel's part: Music and SFX sliders (0 to 100 in whole numbers) with value
    // texts, and Apply, Cancel and Reset.
    public static void SoundSettings(GameObject panel, GameSystemManager system, Action<BaseEventData> click, Action<BaseEventData> cancel)
    {
        Slider music = Add<Slider>(Obj("Music", panel), "maxValue", 100f, "wholeNumbers", true), sfx = Add<Slider>(Obj("SFX", panel), "maxValue", 100f, "wholeNumbers", true);
        music.onValueChanged.Add(v => system.ChangeMusic(v));
        sfx.onValueChanged.Add(v => system.ChangeSFX(v));
        Set(system, "Music_SL", music, "Music_value_TM", Text(panel, "MusicValue", "0"), "SFX_SL", sfx, "SFX_value_TM", Text(panel, "SFXValue", "0"));
        Btn(panel, "Apply", e => system.ApplySoundChanges(), click);
        Btn(panel, "Cancel", e => system.CancelSoundSave(), cancel);
        Btn(panel, "Reset", e => system.ResetSound(), click);
    }

    public static Action<BaseEventData> Go(GameObject from, GameObject to) => e => { from.SetActive(false); to.SetActive(true); };
}
