// Stand-in for the Unity engine: UI components, events and pointer handlers. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<Action> m_Calls = new List<Action>();
        public void AddListener(Action call) { m_Calls.Add(call); }
        public void Invoke() { m_Calls.ForEach(c => c()); }
    }

    public class UnityEvent<T0>
    {
        private readonly List<Action<T0>> m_Calls = new List<Action<T0>>();
        public void AddListener(Action<T0> call) { m_Calls.Add(call); }
        public void Invoke(T0 arg) { m_Calls.ForEach(c => c(arg)); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class ToggleGroup : MonoBehaviour
    {
    }

    /// <summary>A change of isOn calls onValueChanged; switching on turns the others of its group off first.</summary>
    public class Toggle : MonoBehaviour
    {
        private bool m_IsOn;
        public ToggleGroup group;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return m_IsOn; }
            // Turning off a group's only toggle that is on always works here. In Unity, a group
            // that does not allow switch-off keeps it on.
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                if (value && group != null)
                {
                    foreach (Toggle other in Engine.s_Behaviours.OfType<Toggle>().Where(t => t != this && t.group == group).ToList())
                    {
                        other.isOn = false;
                    }
                }
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
