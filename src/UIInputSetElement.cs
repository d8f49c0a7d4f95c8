/*
 * Fills one row of the controls screen, either as a section title through SetTitle or as an action
 * with its keyboard and joystick bindings through Fresh. Fresh picks the label from the action's
 * name for the given axis range. It then returns the previous cells to Pool_Element and allocates
 * two new ones. Next it looks up each controller's map through UIHelper. Finally it decides, per
 * action type and axis range, whether each cell shows a binding or is left empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Rewired;

/// <summary>
/// One row of the controls list. It is either a title or an action with two pooled cells, one for
/// the keyboard and one for the joystick, added to Elements in that order.
/// </summary>
public class UIInputSetElement : MonoBehaviour
{
    public FastPrefabPool Pool_Element;
    public Transform Trans_Action;
    public Text Text_Name;
    public Transform Trans_Button;
    public Transform Trans_Title;
    public Text Text_Title;

    public List<UIInputControllerElement> Elements = new List<UIInputControllerElement>();

    public void Fresh(InputAction action, AxisRange axisRange)
    {
        Trans_Title.gameObject.SetActive(false);
        Trans_Action.gameObject.SetActive(true);

        // An AxisRange outside the three cases leaves the name empty.
        string name = "";
        switch (axisRange)
        {
            case AxisRange.Full:
                name = action.descriptiveName;
                break;
            case AxisRange.Positive:
                name = action.positiveDescriptiveName;
                break;
            case AxisRange.Negative:
                name = action.negativeDescriptiveName;
                break;
        }
        // Only a name with exactly one underscore and text after it is shortened: "Move_Up"
        // becomes "Up", while "A_B_C" and "Move_" are kept whole.
        string[] splitedNames = name.Split('_');
        if(splitedNames.Length == 2 && !String.IsNullOrEmpty(splitedNames[1]))
            name = splitedNames[1];
        GameHelper.SetLocalization(Text_Name, name);
        // Old cells go back to the pool before new ones are allocated, so repeated Fresh calls on
        // a pooled row keep exactly two cells in Elements.
        Elements.ForEach(o =>
        {
            Pool_Element.Recycle(o.transform);
        });
        Elements.Clear();
        
        UIInputControllerElement keyboardElement = Pool_Element.Alloc<UIInputControllerElement>(null);
        UIInputControllerElement joystickElement = Pool_Element.Alloc<UIInputControllerElement>(null);
        ActionElementMap keyboardActionMap = UIHelper.GetActionElementMap(action.id, ControllerType.Keyboard, axisRange, false);
        // The last argument is true only for the "Option Switch" and "Common_Switch" actions, the
        // same two names that get a joystick cell on a half axis below.
        ActionElementMap joystickActionMap = UIHelper.GetActionElementMap(action.id, ControllerType.Joystick, axisRange, action.name == "Option Switch" || action.name == "Common_Switch");
        if (action.type == InputActionType.Button)
        {
            //按钮类
            if (keyboardActionMap != null)
            {
                keyboardElement.Fresh(keyboardActionMap, ControllerType.Keyboard, axisRange);
            }
            else
            {
                keyboardElement.SetEmpty();
            }
            
            if (joystickActionMap != null)
            {
                joystickElement.Fresh(joystickActionMap, ControllerType.Joystick, axisRange);
            }
            else
            {
                joystickElement.SetEmpty();
            }
        }
        else
        {
            // For axis actions, a half axis (Positive or Negative) gets a keyboard binding, plus a
            // joystick binding only for the two switch actions; a full axis gets only a joystick
            // binding.
            if (axisRange != AxisRange.Full)
            {
                // Fresh reads from the map, so the keyboard lookup must return one for every
                // half-axis action shown here.
                keyboardElement.Fresh(keyboardActionMap, ControllerType.Keyboard, axisRange);
                
                if (action.name == "Option Switch" || action.name == "Common_Switch")
                {
                    if (joystickActionMap != null)
                    {
                        joystickElement.Fresh(joystickActionMap, ControllerType.Joystick, axisRange);
                    }
                    else
                    {
                        joystickElement.SetEmpty();
                    }
                }
                else
                {
                    joystickElement.SetEmpty();
                }
            }
            else
            {
                if (joystickActionMap != null)
                {
                    joystickElement.Fresh(joystickActionMap, ControllerType.Joystick, axisRange);
                }
                else
                {
                    joystickElement.SetEmpty();
                }

                keyboardElement.SetEmpty();
            }
        }

        // This runs after all branches, so a disabled keyboard empties keyboardElement whatever was drawn
        // into it above.
        if (!ReInput.controllers.Keyboard.enabled)
        {
            keyboardElement.SetEmpty();
        }

        Elements.Add(keyboardElement);
        Elements.Add(joystickElement);
    }

    public void SetTitle(string title)
    {
        // Hides the action part; the cells in Elements are left as they are.
        Trans_Title.gameObject.SetActive(true);
        Trans_Action.gameObject.SetActive(false);
        GameHelper.SetLocalization(Text_Title, title);
    }

    public void Awake()
    {
        Pool_Element = this.gameObject.transform.Find("Pool_Element").GetComponent<FastPrefabPool>();
        Trans_Action = this.gameObject.transform.Find("Trans_Action").GetComponent<Transform>();
        Text_Name = this.gameObject.transform.Find("Trans_Action/actionName/Text_Name").GetComponent<Text>();
        Trans_Button = this.gameObject.transform.Find("Trans_Action/Trans_Button").GetComponent<Transform>();
        Trans_Title = this.gameObject.transform.Find("Trans_Title").GetComponent<Transform>();
        Text_Title = this.gameObject.transform.Find("Trans_Title/Text_Title").GetComponent<Text>();
    }
}
