/*
 * A left/right picker that shows one string from a list and steps through it by button or
 * keyboard. Fresh supplies the option count, starting index, strings and change callback.
 * ChangeIndex moves SelectedIndex by one, wrapping when IsLoop is set, then redraws the label and
 * reports the new index. While enabled it is registered with KeyboardEventManager and, if
 * ActiveTip is set, shows an action tip for ActionId; OnDisable undoes both. Labels are
 * localization keys, or raw text when notLocalization is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Serialization;
using Sirenix.OdinInspector;


/// <summary>
/// 单选的多个选项切换器
/// </summary>
public class UISingleOptionSwitch : BaseListSwitch
{
    
    // 显示文本
    [LabelText("显示文本")]
    public Text Text_Display;

    // 可选项文本数组
    private List<string> _options = new List<string>();

    //可循环
    [LabelText("可循环")]
    public bool IsLoop = true;

    /// <summary>
    /// _optNum sets the stepping range and can differ from the list length; UpdateDisplay checks
    /// the index against the list separately.
    /// </summary>
    private int _optNum;

    public bool ActiveTip;

    private bool _notLocal;

    private void Awake()
    {
        if (Button_MoveForward != null)
        {
            // Existing listeners are removed first, so each button runs only this handler.
            Button_MoveForward.onClick.RemoveAllListeners();
            Button_MoveForward.onClick.AddListener(MoveForward);
        }

        if (Button_MoveBackward != null)
        {
            Button_MoveBackward.onClick.RemoveAllListeners();
            Button_MoveBackward.onClick.AddListener(MoveBackward);
        }
    }

    private void OnEnable()
    {
        MonoSingleton<KeyboardEventManager>.Instance.AddListSwitch(this);

        if (ActiveTip)
        {
            UIHelper.AddActionTip(new List<int>() { ActionId },
                false);
        }
    }

    private void OnDisable()
    {
        // HasInstance is checked so Instance is not accessed when no manager exists.
        if (MonoSingleton<KeyboardEventManager>.HasInstance)
        {
            MonoSingleton<KeyboardEventManager>.Instance.RemoveListSwitch(this);
        }

        if (ActiveTip)
        {
            UIHelper.RemoveActionTip(new List<int>() { ActionId });
        }
    }

    /// <summary>
    /// 刷新：多语言文本
    /// </summary>
    /// <param name="index"></param>
    /// <param name="OptionCount"></param>
    public void Fresh(int index, int OptionCount,UnityAction<int> onValueChange,List<string> opts = null,bool notLocalization = false)
    {
        _notLocal = notLocalization;
        _optNum = OptionCount;
        SelectedIndex = index;
        // opts defaults to null, in which case UpdateDisplay draws nothing.
        _options = opts;
        OnValueChange = onValueChange;
        UpdateDisplay();
    }
    
    /// <summary>
    /// 往前变更
    /// </summary>
    public void MoveForward()
    {
        ChangeIndex(true);
    }

    public void MoveBackward()
    {
        ChangeIndex(false);
    }

    /// <summary>
    /// 变换选项  前进或者后退选
    /// </summary>
    /// <param name="add">传true则往前选，否则往后选</param>
    public override void ChangeIndex(bool add)
    {
        // The click sound plays even when the move is refused at an end of a non-looping list.
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        if (!IsLoop)
        {
            if (!add)
            {
                if (SelectedIndex == 0)
                {
                    return;
                }
            }
            else
            {
                if (SelectedIndex == _optNum - 1)
                {
                    return;
                }
            }
        }

        if (!add)
        {
            // Adding _optNum before subtracting keeps the value non-negative. With 4 options, back
            // from 0 gives (0+4-1)%4 = 3 and forward from 3 gives 0. With _optNum 0 the modulo
            // throws DivideByZeroException.
            SelectedIndex = (SelectedIndex + _optNum - 1) % _optNum;
        }
        else
        {
            SelectedIndex = (SelectedIndex + 1) % _optNum;
        }

        UpdateDisplay();
        OnValueChange?.Invoke(SelectedIndex);
    }

    private void UpdateDisplay()
    {
        if (Text_Display != null && _options!=null)
        {
            if (!_notLocal)
            {
                if (SelectedIndex >= 0 && SelectedIndex < _options.Count)
                {
                    GameHelper.SetLocalization(Text_Display, _options[SelectedIndex]);
                }
            }
            else
            {
                // In raw-text mode any UILocalization component on the label is removed at once
                // before the text is written directly.
                UILocalization localization =
                    Text_Display.transform.GetComponent<UILocalization>();
                if (localization != null)
                {
                    GameObject.DestroyImmediate(localization);
                }

                if (SelectedIndex >= 0 && SelectedIndex < _options.Count)
                {
                    string language = _options[SelectedIndex];
                    // "Chinese" and "TraditionalChinese" are shown under their native names; other
                    // strings are shown as they are.
                    if (language == "Chinese")
                    {
                        language = "简体中文";
                    }
                    else if (language == "TraditionalChinese")
                    {
                        language = "繁體中文";
                    }

                    Text_Display.text = language;
                }
            }
        }
    }
}
