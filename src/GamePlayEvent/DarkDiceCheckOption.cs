/*
 * Plain data for a dice check: the target role, the skill, attribute, extra attribute and
 * difficulty to test, configured success and fail option lists, and a key. Each field is marked
 * for Odin serialization and saved through its ES3 type.
 */
using System;
using System.Collections.Generic;
using Sirenix.Serialization;
using UnityEngine;

namespace GamePlayEvent
{

[Serializable,ES3Serializable]
public class DarkDiceCheckOption : IOptionFunction,IDataInit
{
	[OdinSerialize]
    public TargetData Target_Role;
	/// <summary>
	/// 检测技能
	/// </summary>
	[OdinSerialize]
    public EExploreSkill CheckSkill = EExploreSkill.None;
	/// <summary>
	/// 检测属性
	/// </summary>
	[OdinSerialize]
    public EHeroAttribute CheckAttr = EHeroAttribute.None;
	/// <summary>
	/// 检测说服扩展
	/// </summary>
	[OdinSerialize]
    public ERoleExtraAttribute CheckDialogSkill = ERoleExtraAttribute.None;
	/// <summary>
	/// 检测难度
	/// </summary>
	[OdinSerialize]
    public EDiceResult CheckDifficulty = EDiceResult.None;

	//配置
	/// <summary>
	/// 配置成功选项 
	/// </summary>
	[OdinSerialize]
	public List<BaseOption> ConfigSuccessOpts = new List<BaseOption>();

	/// <summary>
	/// 配置失败选型
	/// </summary>
	[OdinSerialize]
	public List<BaseOption> ConfigFailOpts = new List<BaseOption>();

	//其他参数
	[OdinSerialize]
	public string _baseKey;


    /// <summary>
    /// SuccessOpts and FailOpts carry no [OdinSerialize] and no initializer, so they start null,
    /// unlike the two configured lists, which start empty.
    /// </summary>
    public List<IOptionFunction> SuccessOpts;

    public List<IOptionFunction> FailOpts;
}
}
