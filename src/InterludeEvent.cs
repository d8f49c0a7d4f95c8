using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MOD;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Experimental.PlayerLoop;
/// <summary>
/// 循环剧情 （通常用来加载剧情）
/// </summary>
public partial class InterludeEvent
{
	/// <summary>
	/// 进入剧情
	/// </summary>
	[Serializable]
	[MenuLabel("进入剧情事件")]
	public class JumpToTarChooseOption : InterludeBaseOption
	{
		/// <summary>
		/// 剧情树的KEY
		/// </summary>
		public string TarKey;
	}
	
	
	/// <summary>
	/// 进入剧情(章节结束事件)
	/// </summary>
	[Serializable]
	[MenuLabel("章节结束事件")]
	public class InterludeCompleteOption : InterludeBaseOption
	{
	}
	
	/// <summary>
	/// 剧情增加SAN值
	/// </summary>
	[Serializable]
	[MenuLabel("增加SAN百分比/上限")]
	public class ChangeSanToMinPowAndSanMax : InterludeBaseOption
	{
	}
	
	
	/// <summary>
	/// The save serializer writes and reads ChangeList by its field name, so renaming or retyping
	/// this field changes the save format.
	/// </summary>
	[Serializable]
	[MenuLabel("角色信息改变")]
	/// <summary>
	/// 改变角色值
	/// </summary>
	public class ChangeRoleValueOption : InterludeBaseOption
	{

		/// <summary>
		/// Each entry describes one attribute change. The list is saved through the serializer
		/// registered for List&lt;MOD.ChangeAttrData&gt;.
		/// </summary>
		public List<MOD.ChangeAttrData> ChangeList;
	}
	
	
	/// <summary>
	/// The save serializer writes SpeId and the inherited _baseKey under those names. A rename here
	/// needs the same change in the save type.
	/// </summary>
	[Serializable]
	public class ChangeSpeOption : InterludeBaseOption
	{
		/// <summary>
		/// Kept as an int id and saved with the int serializer, so it must stay an int for older
		/// saves to read.
		/// </summary>
		public int SpeId;
	}


	/// <summary>
	/// 查看角色状态
	/// </summary>
	[Serializable]
	public class InterludeLifeStateCheck : IInterludeBranchCheck
	{
		/// <summary>
		/// 检测那种类型
		/// </summary>
		public enum EType
		{
			/// <summary>
			/// Enum values are saved through the enum serializer, so reordering or inserting
			/// members can change what older saves load as.
			/// </summary>
			IsHaveState,
			/// <summary>
			/// The negated form of IsHaveState. Keep it after IsHaveState so saved values keep
			/// their meaning.
			/// </summary>
			IsNonHaveState,
		}
		

		/// <summary>
		/// Saved under the name "State". This check has no _baseKey, unlike the option types.
		/// </summary>
		public ELifeState State; //状态
		/// <summary>
		/// Saved under the name "Type" and read back as InterludeLifeStateCheck.EType.
		/// </summary>
		public EType Type; //状态检测条件
	}
	
	
	/// <summary>
	/// 查看角色是否有某个职业技能
	/// </summary>
	[Serializable]
	public class InterludeRoleProfessionCheck : IInterludeBranchCheck
	{
		/// <summary>
		/// 检测那种类型
		/// </summary>
		public enum EType
		{
			/// <summary>
			/// These labels only name the values in the menu. The values themselves are saved as
			/// enum values.
			/// </summary>
			[MenuLabel("拥有职业技能")]
			IsHaveProfession,
			/// <summary>
			/// The negated form of IsHaveProfession. Keep the member order stable for saved data.
			/// </summary>
			[MenuLabel("不拥有职业技能")]
			IsNonHaveProfession,
		}
		
		
		
		/// <summary>
		/// Saved under the name "TarProfessionId" with the int serializer.
		/// </summary>
		public int TarProfessionId;
		/// <summary>
		/// Saved under the name "Type" and read back as InterludeRoleProfessionCheck.EType.
		/// </summary>
		public EType Type; //类型
	}
	
	
	/// <summary>
	/// 改变灵力值
	/// </summary>
	[Serializable]
	[MenuLabel("改变灵力值")]
	public class ChangeSpacePointOption : InterludeBaseOption
	{
		/// <summary>
		/// 变化类型
		/// </summary>
		public MOD.ECalculationType ChangeMode;

		/// <summary>
		/// 改变的数值
		/// </summary>
		public int Point;
	}
	
	/// <summary>
	/// 跑团骰子检测
	/// </summary>
	[Serializable]
	public class DiceCheckOption : InterludeBaseOption, IInterludeBranchCheck, IBranchOptionCheck
	{
		/// <summary>
		/// 检测那种类型
		/// </summary>
		public MOD.ERoleDataChangeType CheckType;

		/// <summary>
		/// 类型是技能时
		/// </summary>
		public GamePlayEvent.EExploreSkill SkillType;

		/// <summary>
		/// 类型是属性时
		/// </summary>
		public EHeroAttribute HeroAttr;


		/// <summary>
		/// 成功事件列表
		/// </summary>
		public List<InterludeBaseOption> SucOpt;

		/// <summary>
		/// 失败事件列表
		/// </summary>
		public List<InterludeBaseOption> FailOpt;

	}


	/// <summary>
	/// 改变 INT 或者SAN的变化
	/// </summary>
	[Serializable]
	public class ChangeRoleInterludeTime : InterludeBaseOption, IBranchOptionCheck
	{
		/// <summary>
		/// Selects whether the change applies to INT or SAN. Saved under the name "Mode", so keep
		/// the member order stable.
		/// </summary>
		public enum EType
		{
			/// <summary>
			/// With INT, FixedValue is used; the doc on FixedValue says it is ignored for SAN.
			/// </summary>
			INT,
			/// <summary>
			/// With SAN, the fixed value is ignored and the change comes from the other settings.
			/// </summary>
			SAN,
		}



		/// <summary>
		/// 固定值，当类型是SAN 时,此值无效
		/// </summary>
		public int FixedValue;

		/// <summary>
		/// 是否是随机 值
		/// </summary>
		public bool IsRandomValue;

		/// <summary>
		/// 随机表达式 3d6+1
		/// </summary>
		public string DiceStr;

		/// <summary>
		/// Saved under the name "Mode" and read back as ChangeRoleInterludeTime.EType.
		/// </summary>
		public EType Mode;
	}

	/// <summary>
	/// Adds three conversion pairs and a maximum random factor to the base settings. The serializer
	/// shown writes only the base class fields, so these extra fields are not in its save output.
	/// </summary>
	[Serializable]
	public class InterludeChangeTimeForSanRandom : ChangeRoleInterludeTime
	{
		/// <summary>
		/// 疯狂度小时SAN时间转换系数  转换前
		/// </summary>
		public float SanTimeChange0_Factor;
		/// <summary>
		/// 疯狂度小时SAN时间转换系数  转换后
		/// </summary>
		public int SanTimeChange0_Factor2;
		/// <summary>
		///  <see cref="SanTimeChange0_Factor"/>
		/// </summary>
		public float SanTimeChange1_Factor;
		/// <summary>
		///  <see cref="SanTimeChange0_Factor2"/>
		/// </summary>
		public int SanTimeChange1_Factor2;
		/// <summary>
		/// <see cref="SanTimeChange0_Factor"/>
		/// </summary>
		public float SanTimeChange2_Factor;
		/// <summary>
		/// <see cref="SanTimeChange0_Factor2"/>
		/// </summary>
		public int SanTimeChange2_Factor2;

		/// <summary>
		/// 最大随机系数
		/// </summary>
		public float Factor; 
	}


	/// <summary>
	/// 改变道具
	/// </summary>
	[Serializable]
	public class ChangeRoleItemOption : InterludeBaseOption
	{
		/// <summary>
		/// 附加方式 默认添加
		/// </summary>
		public MOD.EAddChangeMode AddMode;

		/// <summary>
		/// 道具ID
		/// </summary>
		public int ItemId;

		/// <summary>
		/// 数量
		/// </summary>
		public int Num;
	}

	/// <summary>
	/// 剧情检测
	/// </summary>
	[Serializable]
	public class CheckOption : InterludeBaseOption, IBranchOptionCheck
	{
		/// <summary>
		/// 检索列表
		/// ps: 此处配置与 当前剧情的检测条件
		/// </summary>
		public List<IInterludeBranchCheck> CheckList;

		/// <summary>
		/// 目标
		/// 此处配置与另外一个玩家的检测条件
		/// </summary>
		public List<BaseCheck> TarCheckList;

		/// <summary>
		/// 检测成功
		/// </summary>
		public List<InterludeBaseOption> OptionSucList;
		/// <summary>
		/// 检测失败
		/// </summary>
		public List<InterludeBaseOption> OptionFailList;
        
		
	}



	/// <summary>
	/// 后方队友提示
	/// </summary>
	[Serializable]
	[MenuLabel("队友反馈")]
	public class BackInterludeStartBgm : InterludeBaseOption
	{
	}
	
	
	
}
