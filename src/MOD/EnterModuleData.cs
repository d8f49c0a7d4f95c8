/*
 * Data records for a module: teammate entries, bonus damage, check (dice) details and modes,
 * achievement and role save records, and art branch keys. Most are plain field holders.
 * AdditionalDamageData turns a dice expression into a bonus, multiplied by a count taken from
 * battle state and zeroed by any failing filter. CheckDetailData maps its source type to a display
 * name. GameAchievementRecordData keeps its Config out of the save, so Install must run again
 * after loading. RoomArtBranchData's two methods act only while the game runs under a
 * CreatorProjectManager.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using System;

namespace MOD
{
	/// <summary>
	/// One teammate entry: a type, a key and the role data to use for it.
	/// </summary>
	public class EnterModuleTeammateData : MOD_ES3Data
	{
        public EEnterModuleTeammateType Type;
        public string Key;
        public HeroRoleData Data;

        /// <summary>
        /// The empty constructor lets an instance be made first and filled in field by field.
        /// </summary>
        public EnterModuleTeammateData() { }

        public EnterModuleTeammateData(EEnterModuleTeammateType type, string key, HeroRoleData data)
        {
            this.Type = type;
            this.Key = key;
            this.Data = data;
        }
    }
    /// <summary>
    /// 额外伤害计算数据(数值量)
    /// </summary>
    public class AdditionalDamageData : MOD_ES3Data
	{
        /// <summary>
        /// 增加标识
        /// </summary>
        public string SourceKey;
        /// <summary>
        /// 来源限定
        /// </summary>
        public List<EDamageSourceType> SourceLimits = new List<EDamageSourceType>();
        /// <summary>
        /// 武器类型限定
        /// </summary>
        public List<EWeaponType> WeaponTypeLimits = new List<EWeaponType>();
        /// <summary>
        /// 伤害属性限定
        /// </summary>
        public List<EDamageAttr> DamageAttrLimits = new List<EDamageAttr>();
        /// <summary>
        /// 攻击类型限定
        /// </summary>
        public List<Game.SkillData.EAttackType> AttackTypeLimits = new List<Game.SkillData.EAttackType>();
        /// <summary>
        /// 伤害类型限定
        /// </summary>
        public List<Game.SkillData.EDamageType> DamageTypeLimits = new List<Game.SkillData.EDamageType>();
        /// <summary>
        /// 是否使用全体个数(不含自身,音狼死亡哨声用)
        /// </summary>
        public bool UseAllyCount;
        /// <summary>
        /// 是否使用自身层数(BUFF)
        /// </summary>
        public bool UseBuffLayer;
        /// <summary>
        /// 是否使用疯狂特质计数
        /// </summary>
        public bool UseCrazyTraitCount;
        /// <summary>
        /// 最大计数
        /// </summary>
        public int MaxRatio;
        /// <summary>
        /// BUFFId
        /// </summary>
        public int BuffId;
        /// <summary>
        /// 数值表达式
        /// </summary>
        public string StrValue;

        /// <summary>
        /// 获取额外伤害
        /// </summary>
        public int GetAdditionalDamage(Game.BattleRole role, DamageData damageData, DamageAdditionalData addData)
        {
            // With no expression or no role the bonus is 0. Otherwise the result is a count
            // (ratioVal, 1 by default) times the value of the expression.
            if (!string.IsNullOrEmpty(StrValue) && role != null)
            {
                DiceValueData value = new DiceValueData();
                // The expression is read into a fresh DiceValueData on each call, so there is no
                // caching between calls.
                value.FreshDiceValue(StrValue);
                int baseValue = value.GetValue(false);
                // Three ways of counting exist, and at most one applies, in this order: ally
                // count, buff layers, crazy traits. UseAllyCount outside battle does not stop the
                // later ones; the check falls through to UseBuffLayer.
                int ratioVal = 1;
                if (UseAllyCount && BattleHelper.IsInBattle)
                {
                    int alliesCount = 0;
                    // The role's own side is counted, minus the role itself: allies for an ally,
                    // current-wave enemies otherwise. Example: 4 allies including the role gives
                    // 3.
                    if (role.IsAlly)
                    {
                        for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                        {
                            if (BattleHelper.FightContent.Allies[i] != role)
                            {
                                alliesCount++;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                        {
                            if (BattleHelper.FightContent.CurWaveEnemies[i] != role)
                            {
                                alliesCount++;
                            }
                        }
                    }
                    // A count of 0 keeps ratioVal at 1, so a lone role still gets the base value
                    // once.
                    if (alliesCount > 0)
                    {
                        ratioVal = alliesCount;
                    }
                }
                else if (UseBuffLayer)
                {
                    var buffData = BuffHelper.GetBuff(role, BuffId);
                    // Only a buff that stacks by layer counts. A missing buff, a buff of another
                    // overlay type, or 0 layers leaves the count at 1.
                    if (buffData != null && buffData.Config != null && buffData.Config.OverlayType == EBuffOverlyingType.OverlyLayer)
                    {
                        int overLimit = buffData.CurLayer;
                        if (overLimit > 0)
                        {
                            ratioVal = overLimit;
                        }
                    }
                }
                else if (UseCrazyTraitCount)
                {
                    // Only crazy traits in the Wake state count. Unlike the other modes, a count
                    // of 0 here makes the whole bonus 0.
                    List<MOD_Dynamic_Trait> traits = role.Data.Traits.FindAll(o => o != null && o.IsCrazyTrait && o.CurrentState == ETraitState.Wake);
                    if (traits != null)
                    {
                        ratioVal = traits.Count;
                    }
                }
                // The filters below only set ratioVal to 0 and never raise it. A filter with an
                // empty list, or one whose input is missing, is skipped. Any single failing filter
                // cancels the bonus.
                if (addData != null)
                {
                    // A source type of None passes the source filter, whatever the list holds.
                    if (SourceLimits != null && SourceLimits.Count > 0 && addData.SourceType != EDamageSourceType.None && !SourceLimits.Contains(addData.SourceType))
                    {
                        ratioVal = 0;
                    }
                    // This applies only to weapon damage whose weapon config is complete. It
                    // passes if the weapon has any one of the listed types.
                    if (WeaponTypeLimits != null && WeaponTypeLimits.Count > 0 && addData.IsWeaponDamage && addData.Weapon != null && addData.Weapon.Config != null && addData.Weapon.Config.Weapon != null && addData.Weapon.Config.Weapon.WeaponTypes != null)
                    {
                        bool find = false;
                        for (int wi = 0; wi < WeaponTypeLimits.Count; wi++)
                        {
                            if (addData.Weapon.Config.Weapon.WeaponTypes.Contains(WeaponTypeLimits[wi]))
                            {
                                find = true;
                            }
                        }
                        if (find == false)
                        {
                            ratioVal = 0;
                        }
                    }
                    // The weapon's attack type must be in the list. It is gated by the same
                    // weapon-damage and config checks as the type filter.
                    if (AttackTypeLimits != null && AttackTypeLimits.Count > 0 && addData.IsWeaponDamage && addData.Weapon != null && addData.Weapon.Config != null && addData.Weapon.Config.Weapon != null && addData.Weapon.Config.Weapon.WeaponTypes != null && !AttackTypeLimits.Contains(addData.Weapon.Config.Weapon.AttackType))
                    {
                        ratioVal = 0;
                    }
                }
                if (damageData != null)
                {
                    // This passes if the damage carries any one of the listed attributes. With no
                    // attribute list on the damage, the filter is skipped.
                    if (DamageAttrLimits != null && DamageAttrLimits.Count > 0 && damageData.AddAttrs != null)
                    {
                        bool find = false;
                        for (int da = 0; da < DamageAttrLimits.Count; da++)
                        {
                            if (damageData.AddAttrs.Contains(DamageAttrLimits[da]))
                            {
                                find = true;
                            }
                        }
                        if (find == false)
                        {
                            ratioVal = 0;
                        }
                    }
                    if (DamageTypeLimits != null && DamageTypeLimits.Count > 0 && !DamageTypeLimits.Contains(damageData.DamageType))
                    {
                        ratioVal = 0;
                    }
                }
                // A MaxRatio of 0 means no cap. Example: base 3, three other allies and MaxRatio 2
                // give 2 × 3 = 6.
                if (MaxRatio != 0 && ratioVal > MaxRatio)
                {
                    ratioVal = MaxRatio;
                }
                return ratioVal * baseValue;
            }
            return 0;
        }
    }
    /// <summary>
    /// 检定影响效果详细数据
    /// </summary>
    public class CheckDetailData
    {
        /// <summary>
        /// 来源类型
        /// </summary>
        public ESourceType SourceType;
        /// <summary>
        /// 来源Id
        /// </summary>
        public int Id;
        /// <summary>
        /// 数值
        /// </summary>
        public int ChangeValue;
        /// <summary>
        /// BUFF数据
        /// </summary>
        public BuffData BuffData;
        /// <summary>
        /// 装备数据
        /// </summary>
        public MOD_Dynamic_Item EquipData;
        /// <summary>
        /// 特质数据
        /// </summary>
        public MOD_Dynamic_Trait TraitData;
        /// <summary>
        /// 技能
        /// </summary>
        public Game.SkillData.BattleSkillData BattleSkillData;
        /// <summary>
        /// 技能
        /// </summary>
        public Game.SkillData.MagicSkillData MagicSkillData;
        /// <summary>
        /// 联合检定技能类型
        /// </summary>
        public GamePlayEvent.EExploreSkill UniteSkill;
        /// <summary>
        /// 是检定减伤
        /// </summary>
        public bool IsReduceDice;
        /// <summary>
        /// 固定技能结果
        /// </summary>
        public EDiceResult FixedSkillResult;
        /// <summary>
        /// 名称
        /// </summary>
        public string GetName()
        {
            // This builds a display name from the source type. Object-backed sources use the
            // object's name, or a label with its Id when the name is empty. Fixed sources use a
            // localized label. A missing object or an unlisted type gives "".
            switch (SourceType)
            {
                case ESourceType.Buff:
                    if (BuffData != null)
                    {
                        if (string.IsNullOrEmpty(BuffData.Name))
                        {
                            // Buffs fall back to a literal "buff(" + Id + ")" and not to a
                            // localized label.
                            return "buff(" + BuffData.Id + ")";
                        }
                        return BuffData.Name;
                    }
                    break;
                case ESourceType.Equip:
                    if (EquipData != null)
                    {
                        if (string.IsNullOrEmpty(EquipData.Name))
                        {
                            return Singleton<LocalizationHandler>.Instance.GetValue("装备", "") + "(" + EquipData.Id + ")";
                        }
                        return EquipData.Name;
                    }
                    break;
                case ESourceType.Trait:
                    if (TraitData != null)
                    {
                        if (string.IsNullOrEmpty(TraitData.Name))
                        {
                            return Singleton<LocalizationHandler>.Instance.GetValue("创角特质标题", "") + "(" + TraitData.Id + ")";
                        }
                        return TraitData.Name;
                    }
                    break;
                case ESourceType.BattleSkill:
                    // BattleSkillData is tried before MagicSkillData. The magic skill is named
                    // only when no battle skill is set.
                    if (BattleSkillData != null)
                    {
                        if (string.IsNullOrEmpty(BattleSkillData.Name))
                        {
                            return Singleton<LocalizationHandler>.Instance.GetValue("技能", "") + "(" + BattleSkillData.Id + ")";
                        }
                        return BattleSkillData.Name;
                    }
                    else if (MagicSkillData != null)
                    {
                        if (string.IsNullOrEmpty(MagicSkillData.Name))
                        {
                            return Singleton<LocalizationHandler>.Instance.GetValue("法术", "") + "(" + MagicSkillData.Id + ")";
                        }
                        return MagicSkillData.Name;
                    }
                    break;
                case ESourceType.SanFull:
                    return BattleHelper.GetName(ESanState.Full).GetValue();
                case ESourceType.SanWeak:
                    return BattleHelper.GetName(ESanState.Weak).GetValue();
                case ESourceType.SanCollapse:
                    return BattleHelper.GetName(ESanState.Collapse).GetValue();
                case ESourceType.AppropriateCheck:
                    return Singleton<LocalizationHandler>.Instance.GetValue("合适的技能", "");
                case ESourceType.InappropriateCheck:
                    return Singleton<LocalizationHandler>.Instance.GetValue("不合适的技能", "");
                case ESourceType.UniteSkillCheck:
                    // A unite check with the None skill falls through to the empty name.
                    if (UniteSkill != GamePlayEvent.EExploreSkill.None)
                    {
                        return Singleton<LocalizationHandler>.Instance.GetValue("联合检定", "") + "(" + BattleHelper.GetLocalizationKeyData(UniteSkill).GetValue() + ")";
                    }
                    break;
                case ESourceType.LuckAtk:
					return Singleton<LocalizationHandler>.Instance.GetValue("幸运强化", "");
				case ESourceType.CareerFocusSkill:
					return Singleton<LocalizationHandler>.Instance.GetValue("专注技能", "");
                case ESourceType.Other:
                    return Singleton<LocalizationHandler>.Instance.GetValue("其他来源", "");
                default:
                    break;
            }
            return "";
        }
    }
    /// <summary>
    /// 检定额外数据
    /// </summary>
    public class CheckDetailAdditionalData
    {
        /// <summary>
        /// 技能
        /// </summary>
        public Game.SkillData.BattleSkillData BattleSkillData;
        /// <summary>
        /// 法术技能
        /// </summary>
        public Game.SkillData.MagicSkillData MagicSkillData;
        /// <summary>
        /// 联合
        /// </summary>
        public GamePlayEvent.EExploreSkill UniteSkill;
        /// <summary>
        /// 选择技能数据(宝曼用几)
        /// </summary>
        public SkillSelectData SelectData;
        /// <summary>
        /// 选择状态(宝曼用几)
        /// </summary>
        public ESelectSkillState SelectState;
        /// <summary>
        /// 自定义计算值(暂时只有鹰犬用)
        /// </summary>
        public int CustomCheckValue;
        /// <summary>
        /// 覆盖技能检定值(ANSE用)
        /// </summary>
        public int OverrideCheckValue;
        /// <summary>
        /// 是技能检定
        /// </summary>
        public bool IsSkillCheck;
        /// <summary>
        /// 是技能问
        /// </summary>
        public bool IsSkillCompareCheck;
        /// <summary>
        /// 幸运强化类型
        /// </summary>
        public ELuckAtkResultType LuckAtkType;
        /// <summary>
        /// 检定比例
        /// </summary>
		public float CheckRatio = 1f;
    }
    /// <summary>
    /// 检定模式数据
    /// </summary>
    public class RoleCheckDiceData
    {
        /// <summary>
        /// 检定类型
        /// </summary>
        public EDiceShowType DiceType;
        /// <summary>
        /// 来源检定属性
        /// </summary>
        public EHeroAttribute SourceAttr;
        /// <summary>
        /// 来源检定技能
        /// </summary>
        public GamePlayEvent.EExploreSkill SourceSkill;
        /// <summary>
        /// 来源检定属性
        /// </summary>
        public ERoleExtraAttribute SourceExtraAttr;
        /// <summary>
        /// 被检定人
        /// </summary>
        public Game.BattleRole TargetRole;
        /// <summary>
        /// 检定目标属性
        /// </summary>
        public EHeroAttribute TargetAttr;
        /// <summary>
        /// 检定目标技能
        /// </summary>
        public GamePlayEvent.EExploreSkill TargetSkill;
        /// <summary>
        /// 检定目标属性
        /// </summary>
        public ERoleExtraAttribute TargetExtraAttr;
        /// <summary>
        /// 检定难度
        /// </summary>
        public EDiceResult CheckDifficulty = EDiceResult.Success;
    }
    /// <summary>
    /// 成就游戏数据
    /// </summary>
    public class GameAchievementRecordData : MOD_ES3Data
    {
        /// <summary>
        /// 成就Id
        /// </summary>
        public int Id;
        /// <summary>
        /// 名字(本地化后)
        /// </summary>
        public string Name
		{
            // This reads through Config. It is "" until Install finds a matching config.
            get
            {
                if (Config != null)
                {
                    return Config.NameLoc.GetValue();
                }
                return "";
            }
        }
        /// <summary>
        /// 描述(本地化后)
        /// </summary>
        public string Desc
        {
            // Like Name, this is "" while Config is null.
            get
            {
                if (Config != null)
                {
                    return Config.DescLoc.GetValue();
                }
                return "";
            }
        }
        /// <summary>
        /// 初始隐藏
        /// </summary>
        public bool InitHide
		{
            // When no config is loaded this is false, so the achievement shows as not hidden.
            get
            {
                if (Config != null)
                {
                    return Config.InitHide;
                }
                return false;
            }
        }
        /// <summary>
        /// 配置信息
        /// </summary>
        [ES3NonSerializable]
        public GameAchievementTableData Config;
        /// <summary>
        /// 解锁完成
        /// </summary>
        public bool Unlocked;
		/// <summary>
		/// 实现
		/// </summary>
		public void Install(int id)
        {
            // Id is set even when no table entry matches; in that case Config stays null and Name,
            // Desc and InitHide use their fallbacks.
            Id = id;
            Config = Singleton<ResManager>.Instance.GameAchievementList.Find(o => o.Id == id);
        }
    }
    /// <summary>
    /// 角色存档数据
    /// </summary>
    public class RoleGameRecordData : MOD_ES3Data
    {
        /// <summary>
        /// 角色标识
        /// </summary>
        public string RoleKey;
        /// <summary>
        /// 角色获取的固定数据集合
        /// </summary>
        public List<MapRecordValue> Records = new List<MapRecordValue>();
    }
    /// <summary>
    /// An art branch: an index and the scene key that the branch uses.
    /// </summary>
    [System.Serializable]
	[LabelText("美术分支数据")]
	public class RoomArtBranchData : MOD_ES3Data
	{
		[LabelText("分支索引")]
		public int BranchId;

		/// <summary>
		/// The dropdown and the change handler work only in play mode with a creator project open,
		/// as decided by CheckShowEditorScene.
		/// </summary>
		[LabelText("美术场景标识"), ShowIf("CheckShowEditorScene"), ValueDropdown("@MODHelper.EditorSceneTemplateList"), OnValueChanged("OnValueChangeSceneKey")]
		public string BranchSceneKey;

		/// <summary>
		/// This returns true only while the application is playing and a CreatorProjectManager
		/// instance exists. It serves both as the ShowIf condition and as the guard of the change
		/// handler.
		/// </summary>
		public bool CheckShowEditorScene()
		{
			if (!Application.isPlaying || !MonoSingleton<CreatorProjectManager>.HasInstance)
			{
				return false;
			}
			return true;
		}

		public void OnValueChangeSceneKey()
        {
			if (!CheckShowEditorScene())
			{
				return;
			}
            // If the chosen key matches an item's display text, the key is replaced by that item's
            // value, and only the first match is used. With no match the key is left as typed.
            var list = MODHelper.EditorSceneTemplateList;
			for (int i = 0; i < list.Count; i++)
			{
				var valueDropdownItem = list[i];
				if (valueDropdownItem.Text == BranchSceneKey)
                {
					BranchSceneKey = valueDropdownItem.Value;
					break;
                }
            }
			// The manager is told about the resulting key whether or not a dropdown item matched.
			MonoSingleton<CreatorProjectManager>.Instance.EditorChangeTemplateName(BranchSceneKey);
		}

	}
}
