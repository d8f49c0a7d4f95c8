/*
 * An on-screen keyboard that types into a given InputField. Open stores the field and an enter
 * callback, then awaits Fresh, which builds key rows from KeyList out of a prefab pool; after that
 * it registers with UIRoot and shows the content, and Close undoes those last two steps. Each key
 * label is bound to a handler: four named labels get special actions, and any other label is
 * appended as text. Keys are built only when joystick input is active.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UIVirtualKeyboardPanel/UIVirtualKeyboardPanel"), AsyncLoadEnable(false)]
public class UIVirtualKeyboardPanel : PrefabSingleton<UIVirtualKeyboardPanel>
{
    public List<UIVirtualKeyContentElement> Elements = new List<UIVirtualKeyContentElement>();

    /// <summary>
    /// One row per entry; each string array holds the key labels handed to a row element's Fresh.
    /// </summary>
    public List<string[]> KeyList = new List<string[]>();

    public FastPrefabPool Pool_Key;

    /// <summary>
    /// Invoked after the keyboard closes on Enter.
    /// </summary>
    UnityEvent _enterEvent;
    public bool IsOpen = false;
    public UINavArea NavArea;

    public UnityEngine.UI.InputField _inputField;

    public Animator Anim_Content;

    public Transform Trans_Info;

    protected override void Initialize()
    {
    }

    /// <summary>
    /// Closes the number input panel as well as this keyboard.
    /// </summary>
    public void OnKeyDownEscape()
    {
        PrefabSingleton<UIInputNumPanel>.Instance.Close();
        Close();
    }

    /// <summary>
    /// 开启虚拟键盘
    /// </summary>
    /// <param name="input"></param>
    public async void Open(UnityEngine.UI.InputField input , UnityEvent enterEvent)
    {
        // A second Open while the keyboard is open is ignored, so the first field and enter event
        // stay bound until Close.
        if(IsOpen) {
            return;
        }
        IsOpen = true;  
        _inputField = input;
        _enterEvent = enterEvent;
        // Keys are built before the panel is registered and shown.
        await Fresh();
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(this.gameObject);
        Anim_Content.gameObject.SetActive(true);
    }

    public void Close()
    {
        // Closing when not open does nothing, so UIRoot is never asked to remove the panel twice.
        if(!IsOpen) {
            return;
        }
        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(this.gameObject);
    }

    public async Task Fresh()
    {
        // Every previously built row is cleared and returned to the pool before a rebuild, so
        // repeated calls do not duplicate keys.
        for (int i = 0; i < Elements.Count; i++)
        {
            var element = Elements[i];
            element.Clear();
            Pool_Key.Recycle(element.transform);
        }
        Elements.Clear();
        NavArea.Clear();
        // Without joystick access the keyboard stays empty after being cleared.
        if(MonoSingleton<KeyboardEventManager>.Instance.IsJoyStickAccess == false)
        {
            return;
        }
        for (int i = 0; i < KeyList.Count; i++)
        {
            var key = KeyList[i];
            var obj = Pool_Key.Alloc<UIVirtualKeyContentElement>(null);
            obj.Fresh(key);
            NavArea.AddContent(obj.transform);
            Elements.Add(obj);
        }

        List<UIVirtualKeyElement> allElements = new List<UIVirtualKeyElement>();
        for (int i = 0; i < Elements.Count; i++)
        {
            allElements.AddRange(Elements[i].Elements);
        }

        // Labels are read from the elements after the rows are built. A label equal to one of the
        // four names gets its action, and every other label is typed as it is.
        for (int i = 0; i < allElements.Count; i++)
        {
            var element = allElements[i];
            var name = element.Str;
            switch (name)
            {
                case "BackSpace":
                    element.Fresh(OnBackSpaceClick , name);
                    break;
                case "Space":
                    element.Fresh(OnSpaceClick , name);
                    break;
                case "Enter":
                    element.Fresh(OnEnterClick , name);
                    break;
                case "Shift":
                    element.Fresh(OnShiftClick , name);
                    break;
                default:
                element.Fresh(OnKeyInput, name);
                break;
            }
        }
        //优化键盘初始化过慢导致的锁输入问题
        await new WaitForEndOfFrame();
    }

    public void OnBackSpaceClick()
    {
        if(_inputField == null) {
            return;
        }
        string str = _inputField.text;
        // Removes the last character; an empty field stays empty.
        if (str.Length > 0)
        {
            str = str.Substring(0, str.Length - 1);
        }
        _inputField.text = str;
    }

    public void OnSpaceClick()
    {
        if(_inputField == null) {
            return;
        }
        string str = _inputField.text;
        str += " ";
        _inputField.text = str;
    }
    
    public void OnEnterClick()
    {
        if(_inputField == null) {
            return;
        }
        // Closes before invoking the event, so a handler that reopens the keyboard is not turned
        // away by the IsOpen check.
        Close();
        _enterEvent?.Invoke();
    }

    /// <summary>
    /// Swaps each listed symbol key between its unshifted and shifted form in both directions, so a
    /// second press restores the labels; for example, "-" becomes "_" and then "-" again. Labels
    /// not listed, such as letters, are left unchanged.
    /// </summary>
    public void OnShiftClick()
    {
        List<UIVirtualKeyElement> allElements = new List<UIVirtualKeyElement>();
        for (int i = 0; i < Elements.Count; i++)
        {
            allElements.AddRange(Elements[i].Elements);
        }

        for (int i = 0; i < allElements.Count; i++)
        {
            var element = allElements[i];
            var name = element.Str;
            switch (name)
            {
                case "-":
                    element.SetStr("_");
                    break;
                case "=":
                    element.SetStr("+");
                    break;
                case ";":
                    element.SetStr(":");
                    break;
                case "'":
                    element.SetStr("\"");
                    break;
                case ",":
                    element.SetStr("<");
                    break;
                case ".":
                    element.SetStr(">");
                    break;
                case "/":
                    element.SetStr("?");
                    break;
                case "[":
                    element.SetStr("{");
                    break;
                case "]":
                    element.SetStr("}");
                    break;
                case "\\":
                    element.SetStr("|");
                    break;
                case "_":
                    element.SetStr("-");
                    break;
                case "+":
                    element.SetStr("=");
                    break;
                case ":":
                    element.SetStr(";");
                    break;
                case "\"":
                    element.SetStr("'");
                    break;
                case "<":
                    element.SetStr(",");
                    break;
                case ">":
                    element.SetStr(".");
                    break;
                case "?":
                    element.SetStr("/");
                    break;
                case "{":
                    element.SetStr("[");
                    break;
                case "}":
                    element.SetStr("]");
                    break;
                case "|":
                    element.SetStr("\\");
                    break;
            }
        }
    }

    public void OnKeyInput(string str)
    {
        if(_inputField == null) {
            return;
        }
        _inputField.text += str;
    }

    /// <summary>
    /// 小键盘完成按钮
    /// </summary>
    public void OnCompletelyClick()
    {
        // Forwards to the number input panel only when it exists and is open; otherwise the press
        // does nothing.
        if (PrefabSingleton<UIInputNumPanel>.HasInstance && PrefabSingleton<UIInputNumPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIInputNumPanel>.Instance.OnCompletelyClick();
        }
    }

    protected override void Awake()
    {
        // The pool and content are looked up by child path before the base Awake runs.
        Pool_Key = this.gameObject.transform.Find("Pool_Key").GetComponent<FastPrefabPool>();
        Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_Info = this.gameObject.transform.Find("Anim_Content/Trans_Info").GetComponent<Transform>();
        base.Awake();
    }

}
