// Stand-in for the game engine (not the engine): the UI, text and event-system parts that the
// game's scripts use. Listeners are wired by the host, as a scene file would.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1;
        public bool wholeNumbers;
        public readonly List<Action<float>> onValueChanged = new List<Action<float>>();
        float current;

        // Clamped to the range (and rounded for whole numbers); the listeners run when it changes.
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(wholeNumbers ? MathF.Round(value) : value, minValue, maxValue);
                if (v == current) return;
                current = v;
                foreach (Action<float> listener in onValueChanged.ToArray()) Engine.Call(() => listener(v));
            }
        }
    }

    public class Button : Behaviour { public readonly List<Action<BaseEventData>> onClick = new List<Action<BaseEventData>>(); }
    public class RawImage : Behaviour { public Rect uvRect = new Rect(new Vector2(0, 0), new Vector2(1, 1)); }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour { public string text = ""; }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject { get; private set; }
        public EventSystem() { current = this; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }

    public class BaseEventData { }
    public class PointerEventData : BaseEventData { public RaycastResult pointerPressRaycast; }
    public struct RaycastResult { public GameObject gameObject; }
}
