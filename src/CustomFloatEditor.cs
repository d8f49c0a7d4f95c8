/*
 * Edits a float property through a TMP input field, converting between the displayed unit and the
 * stored meters with FromMeters and ToMeters, and takes the row's label from an Odin LabelText
 * attribute. Each keystroke that parses writes a value inside an edit session. Finishing text
 * entry or ending a drag closes that session.
 */
using System.Globalization;
using System.Reflection;
using Battlehub.RTEditor;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class CustomFloatEditor : ConvertablePropertyEditor<float>
{
    [SerializeField]
    protected TMP_InputField m_input;
    [SerializeField]
    protected Battlehub.RTEditor.DragField m_dragField;
    protected override void AwakeOverride()
    {
        base.AwakeOverride();


        m_input.onValueChanged.AddListener(OnValueChanged);
        m_input.onEndEdit.AddListener(OnEndEdit);

        if (m_dragField != null)
        {
            m_dragField.EndDrag.AddListener(OnEndDrag);
        }
    }
    protected override void OnDestroyOverride()
    {
        base.OnDestroyOverride();
        if (m_input != null)
        {
            m_input.onValueChanged.RemoveListener(OnValueChanged);
            m_input.onEndEdit.RemoveListener(OnEndEdit);
        }

        if (m_dragField != null)
        {
            m_dragField.EndDrag.RemoveListener(OnEndDrag);
        }
    }

    protected override void SetInputField(float value)
    {
        // When several targets hold different values the field is left empty. The label attribute
        // is read from the custom accessor when the target is one, otherwise from the reflected
        // member.
        m_input.text = HasMixedValues() ? null : FromMeters(value).ToString(FormatProvider);
        var target = Target as CustomTypeFieldAccessor<object>;
        if (target != null)
        {
            var labelAttr = target.GetCustomAttribute<LabelTextAttribute>();
            if (labelAttr != null)
            {
                Label.text = labelAttr.Text;
                CreatorHelper.SetLocalizationText(Label, labelAttr.Text);
            }
        }
        else
        {
            var labelAttr = MemberInfo.GetCustomAttribute<LabelTextAttribute>();
            if (labelAttr != null)
            {
                Label.text = labelAttr.Text;
                CreatorHelper.SetLocalizationText(Label, labelAttr.Text);
            }
        }
    }


    protected virtual void OnValueChanged(string value)
    {
        // Text that fails to parse is ignored, so the last valid value stays stored while the user
        // is still typing.
        if (float.TryParse(value, NumberStyles.Any, FormatProvider, out float result))
        {
            BeginEdit();
            SetValue(ToMeters(result));
        }
    }

    protected virtual void OnEndEdit(string value)
    {
        // Rewriting the field from the stored value replaces what the user typed with its
        // formatted meter-converted form before the session closes.
        SetInputField(GetValue());
        EndEdit();
    }

    protected virtual void OnEndDrag()
    {
        EndEdit();
    }
}
