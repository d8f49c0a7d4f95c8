/*
 * Drives one bottom-bar input hint: a gamepad button sprite or a keyboard key label, plus a
 * localized action name. The two Fresh overloads each switch on one glyph and hide the other: the
 * gamepad one resolves a Rewired action mapping to a button sprite, and the keyboard one writes
 * the key name as text. Awake must run first, because it binds every child reference by path. Both
 * Fresh overloads and SetName cut the name down to the part after a single underscore before
 * localizing it.
 */
using System.Collections.Generic;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

public class UIBottomTipElement : MonoBehaviour
{
    /// <summary>
    /// Reused buffer for the element targets of one mapping, so a gamepad refresh does not allocate
    /// a new list each time.
    /// </summary>
    private IList<ControllerTemplateElementTarget> _tempTargetList = new List<ControllerTemplateElementTarget>(2);
    
    public HorizontalLayoutGroup HorizontalLayout;
    
    public int ActionId;

    public Image Image_JoyStick;

    public Transform Trans_Key;
    public Text  Text_Key;
    public Text Text_Name;

    /// <summary>
    /// If the controller has no gamepad template, only the name visibility and ActionId change, and
    /// the icon, key and name text keep their old content.
    /// </summary>
    public void Fresh(int id, string Name, ActionElementMap actionElementMap, bool anyDir = false)
    {
        ActiveName(true);
        ActionId = id;

        IGamepadTemplate gamepadTemplate = actionElementMap.controllerMap.controller.GetTemplate<IGamepadTemplate>();
        if (gamepadTemplate != null)
        {
            int elementId = 0;

            gamepadTemplate.GetElementTargets(actionElementMap, _tempTargetList);
            
            // Only the first target's element id is used. With no targets, elementId stays 0, and
            // that 0 is then cast to the button enum.
            for (int i = 0; i < _tempTargetList.Count; i++)
            {
                elementId = _tempTargetList[i].element.id;
                break;
            }
            
            
            Image_JoyStick.gameObject.SetActive(true);
            string hardwareKey = UIHelper.GetHardwareKey();
            EControllerButtonType type = (EControllerButtonType) elementId;
            // anyDir forces the left-stick glyph whatever element is bound.
            if (anyDir)
            {
                type = EControllerButtonType.LeftStick;
            }
            
            Sprite buttonSprite = JoyStickTipConfig.Instance.GetButtonSprite(hardwareKey, type);
            Image_JoyStick.sprite = buttonSprite;
            Image_JoyStick.SetNativeSize();
            if (buttonSprite != null)
            {
                // Sprites whose asset name contains "scale" are drawn at 0.65 of their native
                // size, and all others at 1, after SetNativeSize has sized the rect.
                if (!buttonSprite.name.Contains("scale"))
                {
                    Image_JoyStick.rectTransform.localScale = new Vector2(1, 1);
                }
                else
                {
                    Image_JoyStick.rectTransform.localScale = new Vector2(0.65f, 0.65f);
                }
            }

            // A missing sprite disables only the Image component, and its GameObject stays active.
            Image_JoyStick.enabled = buttonSprite != null;


            Trans_Key.gameObject.SetActive (false);

            string name = Name;
            string[] split = name.Split('_');
            // The second part is taken only when there is exactly one underscore with text after
            // it: "Move_Jump" becomes "Jump", while "A_B_C" and "Move_" stay whole.
            if (split.Length == 2 && !string.IsNullOrEmpty(split[1]))
            {
                name = split[1];
            }
            
            GameHelper.SetLocalization(Text_Name, name);
        }
    }
    
    public void Fresh(int id, string Name, KeyCode key)
    {

        ActiveName(true);
        ActionId = id;
        
        Image_JoyStick.gameObject.SetActive(false);
        Trans_Key.gameObject.SetActive (true);
        Text_Key.text = UIHelper.GetKeyName(key);
       
        string name = Name;
        string[] split = name.Split('_');
        if (split.Length == 2 && !string.IsNullOrEmpty(split[1]))
        {
            name = split[1];
        }
            
        GameHelper.SetLocalization(Text_Name, name);
    }

    public void ActiveName(bool active)
    {
        Text_Name.gameObject.SetActive(active);
    }

    public void SetName(string Name)
    {
        string name = Name;
        string[] split = name.Split('_');
        if (split.Length == 2 && !string.IsNullOrEmpty(split[1]))
        {
            name = split[1];
        }
            
        GameHelper.SetLocalization(Text_Name, name);
    }
    
    public void Clear()
    {
        Text_Name.text = "";
    }

    /// <summary>
    /// Each child must exist at exactly this path, or Awake throws on a null Find result.
    /// </summary>
    public void Awake()
    {
        var tld = gameObject;
        Image_JoyStick = tld.transform.Find("Image_JoyStick").GetComponent<Image>();
        Trans_Key = tld.transform.Find("Trans_Key").GetComponent<Transform>();
        Text_Key = tld.transform.Find("Trans_Key/Text_Key").GetComponent<Text>();
        Text_Name = tld.transform.Find("Text_Name").GetComponent<Text>();
    }
}
