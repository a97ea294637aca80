// Stand-in for the Unity engine, not the engine: UI components, their events, the event system and TextMeshPro text.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> calls = new();
        public void AddListener(Action call) => calls.Add(call);
        public void Invoke() => calls.ForEach(c => c());
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> calls = new();
        public void AddListener(Action<T> call) => calls.Add(call);
        public void Invoke(T arg) => calls.ForEach(c => c(arg));
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public UnityEvent onClick = new();
    }

    public class Slider : Component
    {
        float current;
        public UnityEvent<float> onValueChanged = new();
        public float value
        {
            get => current;
            set
            {
                // The value is not clamped, unlike Unity's Slider, which keeps it between minValue
                // and maxValue (0 to 1 by default).
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class RawImage : Component
    {
        public Rect uvRect = new(new Vector2(0, 0), new Vector2(1, 1));
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; internal set; } = new();
        public GameObject currentSelectedGameObject { get; internal set; }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
