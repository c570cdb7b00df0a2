// Stand-in for the Unity engine's UI and events: what the game's scripts call, at its plainest.
// Nothing is drawn. Not the engine itself.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() => calls.ToList().ForEach(c => c());
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) => calls.ToList().ForEach(c => c(arg0));
    }
}

namespace UnityEngine.UI
{
    public enum CanvasUpdate { PostLayout }

    public class Graphic : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f);
        public RectTransform rectTransform => (RectTransform)transform;
        /// <summary>Nothing is drawn here, so there is no geometry to rebuild.</summary>
        public void Rebuild(CanvasUpdate update) { }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        /// <summary>
        /// Height is line count times font size, not Unity's measured text layout.
        /// </summary>
        public float preferredHeight => text.Split('\n').Length * fontSize;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public bool IsInteractable() => interactable;
        /// <summary>
        /// Gives the Image on the same object, whereas Unity's Selectable returns its target
        /// graphic as an Image.
        /// </summary>
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        bool on = true;

        /// <summary>A new value calls the listeners.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value)
                    return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
