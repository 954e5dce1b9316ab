// Plain stand-in for Unity (not Unity's code): UnityEngine.UI - Graphic, Image, Selectable, Button, Toggle.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
    }

    public class Image : Graphic
    {
        float fill = 1f;
        public Sprite sprite { get; set; }
        /// <summary>0 to 1.</summary>
        public float fillAmount { get => fill; set => fill = value < 0 ? 0 : value > 1 ? 1 : value; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        internal bool Clickable => interactable && enabled && gameObject.activeInHierarchy;
    }

    /// <summary>A click (the host's PointerClick) invokes onClick when the button is interactable.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public virtual void OnPointerClick(PointerEventData eventData) { if (Clickable) onClick.Invoke(); }
    }

    /// <summary>Setting isOn to a new value fires onValueChanged; a click flips it when interactable.</summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
        public virtual void OnPointerClick(PointerEventData eventData) { if (Clickable) isOn = !isOn; }
    }
}
