// Stand-in for Unity's UI (not rebuilt): components that keep what they show (a Text's text, an Image's
// sprite, a Slider's value, a Button's listeners) so that the start can read and drive them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Keeps the state of UI controls in plain properties. Each event holds its listeners in a list
    /// and calls a copy of that list, so a listener may add or remove listeners while it runs.
    /// Slider clamps its value to its range and notifies listeners only when the value changes.
    /// Button and Slider get new events when cloned.
    /// </summary>
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();

        internal override void OnCloned()
        {
            base.OnCloned();
            onClick = new ButtonClickedEvent();
        }
    }

    /// <summary>What is typed shows in its textComponent, the Text that scripts may read instead.</summary>
    public class InputField : Selectable
    {
        string typed = "";
        public Text textComponent { get; set; }

        public string text
        {
            get { return typed; }
            set
            {
                typed = value;
                if (textComponent != null) textComponent.text = value;
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        float _value;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public SliderEvent onValueChanged { get; private set; } = new SliderEvent();

        /// <summary>Kept within the range; a change tells the listeners.</summary>
        public float value
        {
            get { return _value; }
            set
            {
                float v = Math.Max(minValue, Math.Min(maxValue, value));
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }

        internal override void OnCloned()
        {
            base.OnCloned();
            onValueChanged = new SliderEvent();
        }
    }

    public class Scrollbar : Selectable { }

    public class ScrollRect : UIBehaviour
    {
        public float horizontalNormalizedPosition { get; set; }
    }
}
