// Engine stand-in: Unity's UI parts that src/ uses (Image, Slider, Canvas, CanvasGroup), the event
// system's BaseInput, and the Events namespace; they keep their state and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float m_FillAmount = 1f;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class Slider : Behaviour
    {
        float m_Value;
        public float minValue;
        public float maxValue = 1f;

        // The value is kept within minValue and maxValue.
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp(value, minValue, maxValue); } }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class BaseInputModule : UIBehaviour { }

    public class BaseInput : UIBehaviour { }
}

namespace UnityEngine.Events
{
    // The namespace src/ imports; its scripts use none of its types.
    public delegate void UnityAction();
}
