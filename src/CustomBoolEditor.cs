/*
 * Replaces the bool editor's label after the base sets the toggle value. When an Odin LabelText
 * attribute is present, its text becomes the label and is passed through the localization helper.
 */
using System.Reflection;
using Battlehub.RTEditor;
using UnityEngine;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine.UI;

public class CustomBoolEditor: BoolEditor
{
    protected override void SetInputField(bool value)
    {
        base.SetInputField(value);
        if (Target == null)
        {
            Debug.Log("目标空");
            return;
        }

        // Accessor targets read the attribute from the accessor, and all other targets read it
        // from the member.
        if (Target is CustomTypeFieldAccessor<object> valueAccessor)
        {
            LabelTextAttribute componentName = valueAccessor.GetCustomAttribute<LabelTextAttribute>();
            if (componentName != null)
            {
                Label.text = componentName.Text;
                CreatorHelper.SetLocalizationText(Label, componentName.Text);
            }
        }
        else
        {
            LabelTextAttribute componentName = MemberInfo.GetCustomAttribute<LabelTextAttribute>();
            if (componentName != null)
            {
                Label.text = componentName.Text;
                CreatorHelper.SetLocalizationText(Label, componentName.Text);
            }
        }
    }
}
