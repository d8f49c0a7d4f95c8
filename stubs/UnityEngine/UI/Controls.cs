// Stand-in for the Unity engine (UnityEngine.UI InputField, Dropdown, ScrollRect): controls that hold their values and raise their events; no keyboard or rendering.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class EndEditEvent : UnityEvent<string> { }

        [SerializeField] string m_Text = string.Empty;
        public ContentType contentType { get; set; }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public EndEditEvent onEndEdit { get; set; } = new EndEditEvent();
        public SubmitEvent onSubmit { get; set; } = new SubmitEvent();
        public bool isFocused { get; private set; }

        public string text { get => m_Text; set => SetText(value, true); }
        public void SetTextWithoutNotify(string input) => SetText(input, false);

        // Number fields keep only what their content type accepts, as typing would.
        void SetText(string value, bool sendCallback)
        {
            value ??= string.Empty;
            // Only the two number types are filtered and newlines are kept; Unity's field also
            // filters text set on other restricted types, such as Alphanumeric, Pin and Name.
            if (contentType == ContentType.IntegerNumber || contentType == ContentType.DecimalNumber)
            {
                var sb = new StringBuilder();
                foreach (char c in value)
                    if (char.IsDigit(c) || (c == '-' && sb.Length == 0)
                        || (c == '.' && contentType == ContentType.DecimalNumber && sb.ToString().IndexOf('.') < 0)) sb.Append(c);
                value = sb.ToString();
            }
            if (m_Text == value) return;
            m_Text = value;
            if (sendCallback) onValueChanged.Invoke(m_Text);
        }

        public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); isFocused = true; }
        public override void OnDeselect(BaseEventData eventData)
        {
            base.OnDeselect(eventData);
            DeactivateInputField();
        }

        // Ends the edit (as submitting or leaving the field does): the field loses its focus, then its end-edit listeners run.
        public void DeactivateInputField()
        {
            if (!isFocused) return;
            isFocused = false;
            onEndEdit.Invoke(m_Text);
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] int m_Value;
        public Text captionText { get; set; }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public List<OptionData> options { get => m_Options; set { m_Options = value ?? new List<OptionData>(); RefreshShownValue(); } }

        public int value { get => m_Value; set => Set(value, true); }
        public void SetValueWithoutNotify(int input) => Set(input, false);
        void Set(int input, bool sendCallback)
        {
            if (m_Options.Count == 0) return;
            int v = Mathf.Clamp(input, 0, m_Options.Count - 1);
            if (m_Value == v) return;
            m_Value = v;
            RefreshShownValue();
            if (sendCallback) onValueChanged.Invoke(m_Value);
        }

        public void AddOptions(List<OptionData> options) { m_Options.AddRange(options); RefreshShownValue(); }
        public void AddOptions(List<string> options) { foreach (var o in options) m_Options.Add(new OptionData(o)); RefreshShownValue(); }
        public void AddOptions(List<Sprite> options) { foreach (var o in options) m_Options.Add(new OptionData(o)); RefreshShownValue(); }
        public void ClearOptions() { m_Options.Clear(); m_Value = 0; RefreshShownValue(); }

        // Shows the chosen option in the caption.
        public void RefreshShownValue()
        {
            var data = m_Value >= 0 && m_Value < m_Options.Count ? m_Options[m_Value] : null;
            if (captionText != null) captionText.text = data?.text ?? string.Empty;
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        Vector2 m_Normalized = new Vector2(0f, 1f);
        bool m_Dragging;

        [SerializeField] RectTransform m_Content, m_Viewport;
        public RectTransform content { get => m_Content; set => m_Content = value; }
        public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        // The scroll position is kept as a value (0..1 per axis; vertical 1 is the top); nothing is laid out.
        public Vector2 normalizedPosition
        {
            get => m_Normalized;
            set { if (m_Normalized == value) return; m_Normalized = value; onValueChanged.Invoke(value); }
        }
        public float horizontalNormalizedPosition { get => m_Normalized.x; set => normalizedPosition = new Vector2(value, m_Normalized.y); }
        public float verticalNormalizedPosition { get => m_Normalized.y; set => normalizedPosition = new Vector2(m_Normalized.x, value); }

        public void StopMovement() => velocity = Vector2.zero;

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            if (content == null) return;
            if (!horizontal) position.x = content.anchoredPosition.x;
            if (!vertical) position.y = content.anchoredPosition.y;
            if (position == content.anchoredPosition) return;
            content.anchoredPosition = position;
            // The stored normalized value is sent unchanged; Unity raises this event in its late
            // update with a position recomputed from the content and viewport bounds.
            onValueChanged.Invoke(m_Normalized);
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
            velocity = Vector2.zero;
            m_Dragging = true;
        }
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null) return;
            // Content moves by the raw screen-pixel delta; Unity moves it by the pointer's travel
            // in viewport space since the drag began, with elastic or clamped handling past the
            // edges by movement type.
            SetContentAnchoredPosition(content.anchoredPosition + eventData.delta);
        }
        public virtual void OnEndDrag(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) m_Dragging = false; }
        public virtual void OnScroll(PointerEventData eventData)
        {
            if (!IsActive() || content == null) return;
            // No scroll sensitivity, axis folding or clamping applies here; Unity scales the wheel
            // delta by scrollSensitivity and turns sideways scrolling into vertical for a
            // vertical-only view.
            Vector2 d = eventData.scrollDelta;
            d.y *= -1f;
            SetContentAnchoredPosition(content.anchoredPosition + d);
        }

        protected override void OnDisable() { m_Dragging = false; velocity = Vector2.zero; }
    }
}
