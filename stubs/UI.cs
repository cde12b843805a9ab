// Stand-in for Unity's uGUI (UnityEngine.UI), UnityEvent (UnityEngine.Events), the EventSystem
// (UnityEngine.EventSystems) and the UnityEngine.Advertisements namespace. Nothing is drawn: the
// components hold the values that a screen would show.
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) => calls += call;
        public void Invoke(T0 arg) => calls?.Invoke(arg);
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        void OnEnable() => current = this;
        public void SetSelectedGameObject(GameObject selected) { }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour { public Color color = Color.white; }

    public class Text : Graphic { public string text = ""; }

    public class Image : Graphic { public Sprite sprite; }

    public class RawImage : Graphic
    {
        public Texture texture;
        public void SetNativeSize() { }
    }

    public struct ColorBlock { public Color normalColor; }

    public class Button : MonoBehaviour
    {
        public ColorBlock colors = new ColorBlock { normalColor = Color.white };
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
    }

    public class Slider : MonoBehaviour
    {
        public float value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>The ad service namespace, which the lobby names and does not call.</summary>
    public static class Advertisement { }
}
