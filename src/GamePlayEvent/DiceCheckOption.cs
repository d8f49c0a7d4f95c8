using System;
using System.Collections.Generic;
using Sirenix.Serialization;
using UnityEngine;
using MOD;

namespace GamePlayEvent
{

/// <summary>
/// Settings for one dice check. The follow-up steps for each outcome are set up in
/// ConfigResultFuncs and kept at run time in ResultFuncs, keyed by EDiceResult.
/// </summary>
[Serializable,ES3Serializable]
public class DiceCheckOption : IOptionFunction, IDataInit
{
	//检定接口
	/// <summary>
	/// 检定属性
	/// </summary>
	[OdinSerialize]
	public EHeroAttribute CheckAttr = EHeroAttribute.None;

	/// <summary>
	/// 检定的技能 
	/// </summary>
	[OdinSerialize]
	public EExploreSkill CheckSkillId = EExploreSkill.None;

	/// <summary>
	/// 检定扩展属性按ID
	/// </summary>
	[OdinSerialize]
	public ERoleExtraAttribute CheckExtraId = ERoleExtraAttribute.None;

	/// <summary>
	/// 是否需要技能点
	/// </summary>
	[OdinSerialize]
	public bool NeedSkillPoint = false;

	/// <summary>
	///  使用多少技能点通过
	/// </summary>
	[OdinSerialize]
	[Range(1, 29)]
	public int PassSkillPoint = 2;

	/// <summary>
	/// 检定难度
	/// </summary>
	[OdinSerialize]
	public EDiceResult CheckDifficulty = EDiceResult.None;

	/// <summary>
	/// 直接大成功
	/// </summary>
    [OdinSerialize]
    public bool IgnoreGreatResult = false;

	#region 可选配置
	/// <summary>
	/// 检定是否可以使用幸运卡
	/// </summary>
	[OdinSerialize]
	public bool CanUseLuck = false;

	/// <summary>
	/// 可选择角色检定
	/// </summary>
	[OdinSerialize]
	public bool EnableSelectRole = false;

	/// <summary>
	/// Default is off. A save without this key keeps false.
	/// </summary>
	[OdinSerialize]
	public bool EnableGlobalCheck = false;

	[OdinSerialize]
	public bool EnableAloneMultiple = false;
    #endregion

    /// <summary>
    /// 禁用结果反馈（用于给预先编写的自定义函数提供一个关闭唯一成功或失败反馈的开关
    /// </summary>
    [OdinSerialize]
	public bool DisableResultFuncs;
    /// <summary>
    /// 自动检定配置
    /// </summary>
    [OdinSerialize]
	public bool IsPseudorandom;
	/// <summary>
	/// 自动检定配置结果列表
	/// </summary>
    [OdinSerialize]
    public List<EDiceResult> PseudorandomResultList;
	/// <summary>
	/// 二次自动检定
	/// </summary>
	[OdinSerialize]
    public bool AgainSamePseudorandomResult;
	/// <summary>
	/// Result list that goes with AgainSamePseudorandomResult. Like PseudorandomResultList it has
	/// no initializer and may be null.
	/// </summary>
	[OdinSerialize]
    public List<EDiceResult> AgainPseudorandomResultList;

    /// <summary>
    /// 配置结果选项
    /// </summary>
    [OdinSerialize]
	public ResultFuncData ConfigResultFuncs;
	#region 参数初始化
	[OdinSerialize]
	public string _baseKey;
	#endregion

	/// <summary>
	/// Run-time map from dice result to steps. It is null until assigned, so look it up only after
	/// it is filled.
	/// </summary>
	public Dictionary<EDiceResult, List<IOptionFunction>> ResultFuncs;
}
}
