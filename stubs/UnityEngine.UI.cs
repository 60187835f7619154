// Stand-in for Unity's UI (UnityEngine.UI), not Unity itself: the widgets the game's scripts and
// scenes use, with their values and change events.
using System.Collections.Generic;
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
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public bool preserveAspect;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class ToggleGroup : Behaviour
    {
        internal List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : Behaviour
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        ToggleGroup toggleGroup;
        bool on;

        public ToggleGroup group
        {
            get { return toggleGroup; }
            // Setting null throws in this stub, and a toggle moved to another group stays listed
            // in the earlier one; in Unity, null takes the toggle out of its group, and a new
            // group replaces the old one.
            set { toggleGroup = value; value.toggles.Add(this); }
        }

        /// <summary>A change fires onValueChanged; turning on a toggle of a group first turns the others off.</summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (on && toggleGroup != null)
                {
                    foreach (Toggle other in toggleGroup.toggles)
                    {
                        if (other != this) other.isOn = false;
                    }
                }
                onValueChanged.Invoke(on);
            }
        }
    }

    public class Slider : Behaviour
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float min, max = 1, current;

        public float minValue { get { return min; } set { min = value; this.value = current; } }

        public float maxValue { get { return max; } set { max = value; this.value = current; } }

        /// <summary>Kept within minValue..maxValue; a change fires onValueChanged.</summary>
        public float value
        {
            get { return current; }
            set
            {
                float clamped = Mathf.Clamp(value, min, max);
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(current);
            }
        }
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}
