// Stand-in for TextMeshPro (TMPro.TMP_InputField, TMP_Dropdown): controls that hold their text, options and value and raise their events.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        /// <summary>
        /// Unlike TextMeshPro, setting the text here applies no character limit and no content
        /// validation; any string is stored as given, with null turned into an empty string.
        /// </summary>
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class SelectionEvent : UnityEvent<string> { }

        [SerializeField] protected string m_Text = string.Empty;
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public SubmitEvent onSubmit { get; set; } = new SubmitEvent();
        public SelectionEvent onDeselect { get; set; } = new SelectionEvent();

        /// <summary>Setting a different text raises onValueChanged.</summary>
        public string text
        {
            get => m_Text;
            set
            {
                value ??= string.Empty;
                if (m_Text == value) return;
                m_Text = value;
                onValueChanged.Invoke(m_Text);
            }
        }

        public void SetTextWithoutNotify(string input) => m_Text = input ?? string.Empty;
    }

    /// <summary>A click opens the list: a copy of the template named "Dropdown List" beside it; Hide closes it.</summary>
    public class TMP_Dropdown : Selectable, UnityEngine.EventSystems.IPointerClickHandler
    {
        [SerializeField] RectTransform m_Template;
        [SerializeField] TMP_Text m_CaptionText;
        [SerializeField] Image m_CaptionImage;
        [SerializeField] TMP_Text m_ItemText;
        [SerializeField] Image m_ItemImage;
        GameObject m_Dropdown;

        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        [Serializable]
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
        }

        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] int m_Value;

        public List<OptionData> options { get => m_Options; set => m_Options = value; }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        /// <summary>Setting a different index (clamped to the options) raises onValueChanged.</summary>
        public int value { get => m_Value; set => Set(value, true); }

        public void SetValueWithoutNotify(int input) => Set(input, false);

        void Set(int v, bool sendCallback)
        {
            if (v == m_Value || options.Count == 0) return;
            // Unlike TextMeshPro, choosing a value here does not refresh the caption text or image
            // to the chosen option; only the stored index changes and the event is raised.
            m_Value = Math.Clamp(v, 0, options.Count - 1);
            if (sendCallback) onValueChanged.Invoke(m_Value);
        }

        public void AddOptions(List<OptionData> list) => options.AddRange(list);

        public void ClearOptions() { options.Clear(); m_Value = 0; }

        /// <summary>Builds the open list from the template.</summary>
        protected virtual GameObject CreateDropdownList(GameObject template) => Instantiate(template);

        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (IsActive() && IsInteractable()) Show();
        }

        public void Show()
        {
            if (m_Dropdown != null || m_Template == null) return;
            // Unlike TextMeshPro, the copied template gets no item per option and no blocker
            // behind it, so only Hide closes it, and Hide destroys it at once with no fade-out.
            m_Dropdown = CreateDropdownList(m_Template.gameObject);
            m_Dropdown.name = "Dropdown List";
            m_Dropdown.transform.SetParent(m_Template.parent, false);
            m_Dropdown.SetActive(true);
        }

        public void Hide()
        {
            if (m_Dropdown != null) Destroy(m_Dropdown);
            m_Dropdown = null;
        }
    }
}
