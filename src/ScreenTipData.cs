using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 触发播放的屏幕评论数据（字段可在序列化编辑器中预设）
/// </summary>
public class ScreenTipData
{
    /// <summary>
    /// 发音人
    /// </summary>
    [LabelText("发音人")]
    [ValueDropdown("@MODHelper.AllSpeakers")]
    public string OverrideSpeakRole;

    /// <summary>
    /// 描述文本
    /// </summary>
    public string Des;

    /// <summary>
    /// 是否隐藏底色（无背景）
    /// </summary>
    public bool IsHideBlack;

    /// <summary>
    /// 时间控制（展示时间）
    /// </summary>
    public float Duration;

    /// <summary>
    /// 是否不等待流程
    /// </summary>
    public bool IsNoWaitProcess;

    /// <summary>
    /// 是否允许点击终止
    /// </summary>
    public bool IsClickBack;

    /// <summary>
    /// 是否关闭动画
    /// </summary>
    public bool IsCloseAnim;

    /// <summary>
    /// 关联实体
    /// </summary>
    public MOD_Entity_BaseUnit Element;

    /// <summary>
    /// Options attached to this tip; the list starts empty, never null, unless the serializer
    /// replaces it.
    /// </summary>
    public List<GamePlayEvent.BaseOption> Opts = new List<GamePlayEvent.BaseOption>();
}
