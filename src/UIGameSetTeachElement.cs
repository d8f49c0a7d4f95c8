/*
 * One entry in the settings help list, holding a localized name and a list of
 * MOD.HelpSystemSubData. Fresh stores both and shows the name. Clicking or selecting hands them to
 * the UIGameSetPanel singleton through SetCurrentTeachData, and pointer entry asks the panel to
 * frame this entry.
 */
using System.Collections.Generic;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置界面，帮助教学子物体的按钮
/// </summary>
public class UIGameSetTeachElement : MonoBehaviour
{
    /// <summary>
    /// 按钮
    /// </summary>
    public LimitedButton LimitedButton_Click;
    
    /// <summary>
    /// 名字
    /// </summary>
    public Text Text_Name;

    /// <summary>
    /// 虚框
    /// </summary>
    public Transform Trans_Frame;
    
    /// <summary>
    /// 帮助界面类型
    /// </summary>
    private List<MOD.HelpSystemSubData> _data;
    /// <summary>
    /// 帮助界面名称
    /// </summary>
    private LocalizationKeyData _name;

    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="name">名字</param>
    /// <param name="data">帮助教学数据</param>
    public void Fresh(LocalizationKeyData name, List<MOD.HelpSystemSubData> data)
    {
        ActiveFrame(false);
        _name = name;
        _data = data;
        GameHelper.SetLocalization(Text_Name,_name);
    }
    
    /// <summary>
    /// 真正的鼠标点击回调
    /// </summary>
    public void OnButtonClick()
    {
        // A click always plays the sound, then passes this entry's data and name to the panel.
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        PrefabSingleton<UIGameSetPanel>.Instance.SetCurrentTeachData(_data, _name);
    }

    /// <summary>
    /// 点击回调
    /// </summary>
    public void OnSelected()
    {
        // Selection always passes the data on. The sound plays only when no mouse button went down
        // or up this frame, so selection by mouse makes no sound here.
        PrefabSingleton<UIGameSetPanel>.Instance.SetCurrentTeachData(_data, _name);
        if(ReInput.controllers.Mouse.GetAnyButtonDown())
        {
            return;
        }
        if(ReInput.controllers.Mouse.GetAnyButtonUp())
        {
            return;
        }
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
    }
    
    /// <summary>
    /// 真回调
    /// </summary>
    public void OnPointEnter()
    {
        // Frame handling is left to the panel, which is given this entry.
        PrefabSingleton<UIGameSetPanel>.Instance.ActiveTeachFrame(this);
    }

    /// <summary>
    /// 激活虚框
    /// </summary>
    /// <param name="active">激活</param>
    public void ActiveFrame(bool active)
    {
        Trans_Frame.gameObject.SetActive(active);
    }

    public void Awake()
    {
        LimitedButton_Click = gameObject.transform.Find("LimitedButton_Click").GetComponent<LimitedButton>();
        Text_Name = gameObject.transform.Find("LimitedButton_Click/Text_Name").GetComponent<Text>();
        Trans_Frame = gameObject.transform.Find("Trans_Frame").GetComponent<Transform>();
    }
}
