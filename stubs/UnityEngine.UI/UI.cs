// Stand-in for Unity's UI package (UnityEngine.UI): the controls keep their state and raise their
// events as Unity's do; nothing is drawn or laid out.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        public TextAnchor alignment;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    /// <summary>
    /// Nothing here raises onClick; Unity's Button invokes it on a pointer click or a submit.
    /// </summary>
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        [System.NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        [System.NonSerialized] public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        ToggleGroup toggleGroup;

        public ToggleGroup group
        {
            get { return toggleGroup; }
            set
            {
                if (toggleGroup != null) toggleGroup.toggles.Remove(this);
                toggleGroup = value;
                if (value != null)
                {
                    value.toggles.Add(this);
                    if (on) value.NotifyToggleOn(this);
                }
            }
        }

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                // The one toggle on in a group that allows no switching off stays on.
                if (!value && toggleGroup != null && !toggleGroup.allowSwitchOff && toggleGroup.toggles.All(t => t == this || !t.on)) return;
                on = value;
                if (toggleGroup != null && !toggleGroup.toggles.Contains(this)) toggleGroup.toggles.Add(this);
                if (value && toggleGroup != null) toggleGroup.NotifyToggleOn(this);
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : Behaviour
    {
        public bool allowSwitchOff;
        [System.NonSerialized] internal readonly List<Toggle> toggles = new List<Toggle>();
        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle t in toggles.ToList()) if (t != toggle) t.isOn = false;
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        [System.NonSerialized] public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0f, maxValue = 1f;
        float current;
        public float value
        {
            get { return current; }
            set
            {
                // Unity's Slider also rounds here when wholeNumbers is set; this stub has no
                // wholeNumbers.
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
    }

    public class GridLayoutGroup : Behaviour { }

    public class Canvas : Behaviour { }
}
