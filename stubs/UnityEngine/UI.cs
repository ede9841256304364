// Stand-in for the Unity engine (not Unity itself): UnityEvent and the UI components (state only).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase CloneEvent();
    }
    // An exception in a listener is logged (as Unity's event system does) and ends that Invoke.
    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke()
        {
            try { foreach (var c in calls.ToArray()) c(); } catch (Exception e) { Engine.LogEx(e, null, "UnityEvent listener"); }
        }
        internal override UnityEventBase CloneEvent() { var e = (UnityEvent)MemberwiseClone(); e.calls = new List<UnityAction>(calls); return e; }
    }
    /// <summary>
    /// This stub has no AddListener, unlike Unity's UnityEvent with one argument, so calls stays
    /// empty and Invoke reaches no listener, including for Slider.onValueChanged.
    /// </summary>
    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void Invoke(T0 a)
        {
            try { foreach (var c in calls.ToArray()) c(a); } catch (Exception e) { Engine.LogEx(e, null, "UnityEvent listener"); }
        }
        internal override UnityEventBase CloneEvent() { var e = (UnityEvent<T0>)MemberwiseClone(); e.calls = new List<UnityAction<T0>>(calls); return e; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
        public virtual void SetNativeSize() { }
    }
    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string _text = "";
        public string text { get => _text; set => _text = value ?? ""; }
    }
    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        Sprite _override;
        public Sprite overrideSprite { get => _override != null ? _override : sprite; set => _override = value; }
        float _fill = 1f;
        public float fillAmount { get => _fill; set => _fill = Mathf.Clamp01(value); }
        public override void SetNativeSize() { var s = overrideSprite; if (s != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height); }
    }
    public class RawImage : MaskableGraphic { public Texture texture { get; set; } }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        // Unity's editor sets targetGraphic to the object's own Graphic when the component is added.
        public Image image { get => targetGraphic as Image ?? GetComponent<Image>(); set => targetGraphic = value; }
    }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        float _value;
        public float value { get => _value; set { float v = Mathf.Clamp(value, minValue, maxValue); if (v == _value) return; _value = v; onValueChanged.Invoke(v); } }
    }
}
