/*
 * Supplies static helpers for battles and exploration. Most members turn game enums into
 * localization key data, either by building a global key from a literal or by reading the Name or
 * Des field of a RoleAttrs config record. Target selection reads the two sides from FightContent,
 * relative to the side of the source role. Dice helpers run a chain: GetDiceData fills a
 * CheckDiceData and gets its value from GetDiceCheckValue, which calls the skill, attribute or
 * extra-attribute getters and then applies trait and sanity adjustments. The remaining helpers
 * search MapContent and WorldContent entities by key, returning the first match or null.
 */
using GamePlayEvent;
using MOD;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Game;

    public static partial class BattleHelper
    {
        #region 中英翻译
        #region 调查员
        #region 属性
        /// <summary>
        /// 获取一个角色属性的词条数据
        /// </summary>
        /// <param name="type"></param>
        /// <param name="isRoll"></param>
        /// <returns></returns>
        public static LocalizationKeyData GetLocalizationKeyData(this EHeroAttribute type, bool isRoll = false)
        {
            // In a roll context, INT returns a global key rather than the config record's name, so
            // a roll label can differ from the attribute's plain name.
            if (isRoll)
            {
                switch (type)
                {
                    case EHeroAttribute.INT:
                        return new LocalizationGlobalKeyData() { InputText = "灵感" };
                }
            }

            // Each case looks up a fixed RoleAttrs Id instead of using (int)type, and CON uses Id
            // 6. These methods have no null guard, unlike GetDes, so the record with that Id must
            // exist before .Name is read.
            switch (type)
            {
                case EHeroAttribute.STR:
                    return Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs
                        .Find(o => o.Id == 1).Name;
                case EHeroAttribute.DEX:
                    return Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs
                        .Find(o => o.Id == 2).Name;
                case EHeroAttribute.INT:
                    return Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs
                        .Find(o => o.Id == 3).Name;
                case EHeroAttribute.POW:
                    return Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs
                        .Find(o => o.Id == 4).Name;
                case EHeroAttribute.CON:
                    return Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs
                        .Find(o => o.Id == 6).Name;
                // Attributes not listed above, including None, get an empty LocalizationKeyData
                // rather than a lookup.
                default:
                    return new LocalizationKeyData();
            }
        }

        /// <summary>
        /// 获取生命值、理智值的描述及相关信息表
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static LocalizationKeyData GetLocalization(this ERoleExtraAttribute type)
        {
            // The enum's numeric value is used directly as the RoleAttrs Id. When no record
            // matches, an empty key data is returned instead of null.
            var attrData = Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs
                .Find(o => o.Id == (int)type);

            if (attrData == null)
            {
                return new LocalizationKeyData();
            }
            
            return attrData.Name;
        }
        
        /// <summary>
        /// Performs the same lookup and fallback as GetLocalization(ERoleExtraAttribute), so both
        /// return the record's Name.
        /// </summary>
        public static LocalizationKeyData GetLocalizationKeyData(this ERoleExtraAttribute type)
        {
            var attrData = Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs
                .Find(o => o.Id == (int)type);

            if (attrData == null)
            {
                return new LocalizationKeyData();
            }
            
            return attrData.Name;
        }

        /// <summary>
        /// 获取属性描述
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static LocalizationKeyData GetDes(this EHeroAttribute type)
        {
            // Uses (int)type as the Id, unlike GetLocalizationKeyData(EHeroAttribute), which uses
            // the fixed Ids 1–4 and 6. The two only agree where the enum values equal those Ids.
            var attrData = Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs
                .Find(o => o.Id == (int)type);

            if (attrData == null)
            {
                return new LocalizationKeyData();
            }
            
            return attrData.Des;
        }
        
        /// <summary>
        /// Returns the record's Des field, or an empty key data when no record has this Id.
        /// </summary>
        public static LocalizationKeyData GetDes(this ERoleExtraAttribute type)
        {
            var attrData = Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs
                .Find(o => o.Id == (int)type);

            if (attrData == null)
            {
                return new LocalizationKeyData();
            }
            
            return attrData.Des;
        }

        /// <summary>
        /// Same lookup as GetDes, but returns the record's ExtraDes field.
        /// </summary>
        public static LocalizationKeyData GetExtraDes(this ERoleExtraAttribute type)
        {
            var attrData = Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs
                .Find(o => o.Id == (int)type);

            if (attrData == null)
            {
                return new LocalizationKeyData();
            }
            
            return attrData.ExtraDes;
        }
        #endregion
        #region 特质
        /// <summary>
        /// 获取特质遭遇、性格、信念、经历
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static LocalizationGlobalKeyData GetExtraTraitDes(this ETraitType type)
        {
            // Returns the concrete LocalizationGlobalKeyData type. Any trait type not listed uses
            // its enum name as the key.
            switch (type)
            {
                case ETraitType.Encounter:
                    return new LocalizationGlobalKeyData(){InputText = "遭遇特质车卡描述"};
                case ETraitType.Personality:
                    return new LocalizationGlobalKeyData(){InputText = "性格特质车卡描述"};
                case ETraitType.Concept:
                    return new LocalizationGlobalKeyData(){InputText = "信念特质车卡描述"};
                case ETraitType.Experience:
                    return new LocalizationGlobalKeyData(){InputText = "经历特质车卡描述"};
                default:
                    return new LocalizationGlobalKeyData(){InputText = type.ToString()};
            }
        }
        #endregion
        #region D9结果
        /// <summary>
        /// Wraps the same key strings that GetLocalizationKey(EDiceResult) returns as raw strings.
        /// Here they come wrapped as global key data.
        /// </summary>
        public static LocalizationKeyData GetLocalization(this EDiceResult type)
        {
            switch (type)
            {
                case EDiceResult.GreatSuccess:
                    return new LocalizationGlobalKeyData(){InputText = "大成功"};
                case EDiceResult.Success:
                    return new LocalizationGlobalKeyData(){InputText = "成功"};
                case EDiceResult.GreatFail:
                    return new LocalizationGlobalKeyData(){InputText = "大失败"};
                case EDiceResult.Fail:
                    return new LocalizationGlobalKeyData(){InputText = "失败"};
                case EDiceResult.DiffSuc:
                    return new LocalizationGlobalKeyData(){InputText = "困难成功"};
                default:
                    return new LocalizationGlobalKeyData(){InputText = type.ToString()};
            }
        }
        #endregion
        #endregion
        #region 敌人
        /// <summary>
        /// 获取角色类型的描述
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static LocalizationKeyData GetEnemyLocalization(this ERoleType type)
        {
            // Uses the same mapping as GetLocalization(ERoleType). Unlisted role types fall back
            // to their enum name as the key.
            switch (type)
            {
                case ERoleType.Human:
                    return new LocalizationGlobalKeyData(){InputText = "人类"};
                case ERoleType.Investigator:
                    return new LocalizationGlobalKeyData(){InputText = "调查员"};
                case ERoleType.Partner:
                    return new LocalizationGlobalKeyData(){InputText = "伙伴"};
                case ERoleType.Monster:
                    return new LocalizationGlobalKeyData(){InputText = "怪物"};
                case ERoleType.GreatOldOnes:
                    return new LocalizationGlobalKeyData(){InputText = "旧日支配者"};
                case ERoleType.MythicalCreature:
                    return new LocalizationGlobalKeyData(){InputText = "神话生物"};
                default:
                    return new LocalizationGlobalKeyData(){InputText = type.ToString()};
            }
        }
        #endregion
        #region 物品
        /// <summary>
        /// 获取角色类型的描述
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static LocalizationKeyData GetLocalization(this ERoleType type)
        {
            // Unlisted role types use their enum name as the key.
            switch (type)
            {
                case ERoleType.Human:
                    return new LocalizationGlobalKeyData(){InputText = "人类"};
                case ERoleType.Investigator:
                    return new LocalizationGlobalKeyData(){InputText = "调查员"};
                case ERoleType.Partner:
                    return new LocalizationGlobalKeyData(){InputText = "伙伴"};
                case ERoleType.Monster:
                    return new LocalizationGlobalKeyData(){InputText = "怪物"};
                case ERoleType.GreatOldOnes:
                    return new LocalizationGlobalKeyData(){InputText = "旧日支配者"};
                case ERoleType.MythicalCreature:
                    return new LocalizationGlobalKeyData(){InputText = "神话生物"};
                default:
                    return new LocalizationGlobalKeyData(){InputText = type.ToString()};
            }
        }

        /// <summary>
        /// Returns a plain string, not key data. A state without a case keeps the initial value of
        /// name.
        /// </summary>
        public static string GetLocalization(this ELibInterludeState state)
        {
            string name = "";
            switch (state)
            {
                case ELibInterludeState.Vacation:
                    name = "度假";
                    break;    
                case ELibInterludeState.Train:
                    name = "研习";
                    break;
                case ELibInterludeState.Transition:
                    name = "转折";
                    break;
                case ELibInterludeState.Entrust:
                    name = "委托";
                    break;
            }

            return name;
        }

        /// <summary>
        /// 获取各物品筛选项的描述
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetLocalizationKey(this EItemFilterType type)
        {
            // Returns a raw key string that the caller must resolve itself. Unlisted filters
            // return their enum name.
            switch (type)
            {
                case EItemFilterType.All:
                    return "全部物品";
                case EItemFilterType.GetTime:
                    return "获得时间";
                case EItemFilterType.EquipAndWeapon:
                    return "武器";
                case EItemFilterType.StoryItem:
                    return "剧情道具";
                case EItemFilterType.MythItem:
                    return "神话物品";
                case EItemFilterType.ConsumeItem:
                    return "消耗品";
                case EItemFilterType.ProcessItemUsage:
                    return "加工材料";
                case EItemFilterType.CanDisassemble:
                    return "可拆解";
                case EItemFilterType.MagicItem:
                    return "魔法道具";
                default:
                    return type.ToString();
            }
        }
        #endregion
        #region D9判定相关
        
        
        #region Dice9Key
        /// <summary>
        /// Plain-string counterpart of GetLocalization(EDiceResult), with the same keys.
        /// </summary>
        public static string GetLocalizationKey(this EDiceResult type)
        {
            switch (type)
            {
                case EDiceResult.GreatSuccess:
                    return "大成功";
                case EDiceResult.Success:
                    return "成功";
                case EDiceResult.GreatFail:
                    return "大失败";
                case EDiceResult.Fail:
                    return "失败";
                case EDiceResult.DiffSuc:
                    return "困难成功";
                default:
                    return type.ToString();
            }
        }
        #endregion
        #region Dice9等级
        /// <summary>
        /// Dice9等级
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public static int GetLevel(this EDiceResult result)
        {
            // Ranks results for ordering: GreatSuccess 4 > DiffSuc 3 > Success 2 > Fail 1 >
            // GreatFail 0. Any unlisted value also ranks 0, so it ties with GreatFail. For
            // example, comparing DiffSuc (3) with Success (2) puts DiffSuc higher.
            switch (result)
            {
                case EDiceResult.GreatSuccess:
                    return 4;
                case EDiceResult.DiffSuc:
                    return 3;
                case EDiceResult.Success:
                    return 2;
                case EDiceResult.Fail:
                    return 1;
                case EDiceResult.GreatFail:
                    return 0;
                default:
                    return 0;
            }
        }
        #endregion
        #endregion
        #region 工具相关
        
        /// <summary>
        /// 获取行级图标
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static GlobalRoleAttrData GetAttrIcon(this EHeroAttribute type)
        {
            return Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs.Find(o => o.Id == (int)type);
        }
        
        // 拓展属性
        public static GlobalRoleAttrData GetExtraAttrIcon(this ERoleExtraAttribute type)
        {
            return Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs.Find(o => o.Id == (int)type);
        }
        
        

        #endregion
        #region 目标选取相关
        public static List<BattleRole> GetTargetsBySelectType(ETargetSelect type, BattleRole source)
        {
            // Always returns a new list. AddRange copies the references, so changing the result
            // never changes FightContent's lists.
            if (source == null) return new List<BattleRole>();
            // "Enemy" cases pick from the side opposite the source and "Self" cases pick from the
            // source's own side. So for an enemy source, Enemy_All returns the allies.
            bool CheckIsAlly = source.IsAlly;
            List<BattleRole> result = new List<BattleRole>();
            switch (type)
            {
                case ETargetSelect.Self:
                    result.Add(source);
                    break;
                case ETargetSelect.Enemy_Single:
                    // A single-target case fills the result only when exactly one candidate
                    // exists. With zero or several candidates the list stays empty.
                    if (CheckIsAlly)
                    {
                        if (FightContent.CurWaveEnemies.Count == 1)
                        {
                            result.Add(FightContent.CurWaveEnemies[0]);
                        }
                    }                    
                    else
                    {
                        if (FightContent.Allies.Count == 1)
                        {
                            result.Add(FightContent.Allies[0]);
                        }
                    }
                    break;
                case ETargetSelect.Enemy_All:
                    if (CheckIsAlly)
                    {
                        result.AddRange(FightContent.CurWaveEnemies);
                    }
                    else
                    {
                        result.AddRange(FightContent.Allies);
                    }
                    break;
                // RandomRange is given the count as the upper bound. An empty side gives a count
                // of 0, and then no target is added.
                case ETargetSelect.Enemy_Random:
                    if (CheckIsAlly)
                    {
                        if (FightContent.CurWaveEnemies.Count > 0)
                            result.Add(FightContent.CurWaveEnemies[RandomRange(0, FightContent.CurWaveEnemies.Count)]);
                    }
                    else
                    {
                        if (FightContent.Allies.Count > 0)
                            result.Add(FightContent.Allies[RandomRange(0, FightContent.Allies.Count)]);
                    }
                    break;
                case ETargetSelect.Self_All:
                    if (CheckIsAlly)
                    {
                        result.AddRange(FightContent.Allies);
                    }
                    else
                    {
                        result.AddRange(FightContent.CurWaveEnemies);
                    }
                    break;
                case ETargetSelect.Self_Random:
                    if (CheckIsAlly)
                    {
                        if (FightContent.Allies.Count > 0)
                            result.Add(FightContent.Allies[RandomRange(0, FightContent.Allies.Count)]);
                    }
                    else
                    {
                        if (FightContent.CurWaveEnemies.Count > 0)
                            result.Add(FightContent.CurWaveEnemies[RandomRange(0, FightContent.CurWaveEnemies.Count)]);
                    }
                    break;
                case ETargetSelect.Self_Single:
                    if (CheckIsAlly)
                    {
                        if (FightContent.Allies.Count == 1) // 对自己使用
                        {
                            result.Add(FightContent.Allies[0]);
                        }
                    }                    
                    else
                    {
                        if (FightContent.CurWaveEnemies.Count == 1)
                        {
                            result.Add(FightContent.CurWaveEnemies[0]);
                        }
                    }
                    break;
                // Ignores which side the source is on and checks allies first. With one ally and
                // one enemy, the ally is chosen.
                case ETargetSelect.All_Single:
                    if (FightContent.Allies.Count == 1) // 对自己使用
                    {
                        result.Add(FightContent.Allies[0]);
                    }
                    else if (FightContent.CurWaveEnemies.Count == 1)
                    {
                        result.Add(FightContent.CurWaveEnemies[0]);
                    }
                    break;
                case ETargetSelect.All_Random:
                    // Picks one index over allies followed by enemies. For example, with 3 allies
                    // and 2 enemies, index 4 is past the allies, so it becomes CurWaveEnemies[4 -
                    // 3] = CurWaveEnemies[1].
                    int index = RandomRange(0, FightContent.Allies.Count + FightContent.CurWaveEnemies.Count);
                    if (index < FightContent.Allies.Count)
                    {
                        result.Add(FightContent.Allies[index]);
                    }
                    else
                    {
                        result.Add(FightContent.CurWaveEnemies[index - FightContent.Allies.Count]);
                    }
                    break;
                // Allies come first in the result, then current-wave enemies.
                case ETargetSelect.All:
                    result.AddRange(FightContent.Allies);
                    result.AddRange(FightContent.CurWaveEnemies);
                    break;
            }
            
            // Fixed, Ally_Single_ExceptSelf, All_Single_ExceptSelf and any other value without a
            // case return an empty list.
            return result;
        }
        #endregion
        #region 槽位相关
        /// <summary>
        /// 获取骰子检定值
        /// </summary>
        public static int GetSkillVaule(EExploreSkill skillType, RoleData tarData = null)
        {
            // When no role data is passed, the hero is chosen by context: BattleHeroData during a
            // battle, otherwise SceneHeroData. There is no null guard here, so the chosen data
            // must exist.
            RoleData checkData = null;
            if (tarData == null)
            {
                checkData = IsInBattle ? BattleHeroData : SceneHeroData;
            }
            else
            {
                checkData = tarData;
            }
            return checkData.GetSkillValue(skillType);
        }

        public static int GetAttrVaule(EHeroAttribute attrType, RoleData tarData = null)
        {
            RoleData checkData = null;
            if (tarData == null)
            {
                checkData = IsInBattle ? BattleHeroData : SceneHeroData;
            }
            else
            {
                checkData = tarData;
            }

            // Unlike the skill and extra getters, this returns 0 when the role data or its
            // Attribute is missing.
            if (checkData == null || checkData.Attribute == null)return 0;
            return checkData.Attribute.GetValue(attrType);
        }

        /// <summary>
        /// Chooses role data the same way as GetSkillVaule, with no null guard, and reads the extra
        /// attribute value.
        /// </summary>
        public static int GetExtraVaule(ERoleExtraAttribute extraType,RoleData tarData = null)
        {
            RoleData checkData = null;
            if (tarData == null)
            {
                checkData = IsInBattle ? BattleHeroData : SceneHeroData;
            }
            else
            {
                checkData = tarData;
            }
            return checkData.GetRoleExtraAttrValue(extraType);
        }

        /// <summary>
        /// Only one check type is expected. If several are set, each later block overwrites the
        /// label and roll fields, so extra beats attribute and attribute beats skill.
        /// </summary>
        public static CheckDiceData GetDiceData(BattleRole target = null, EExploreSkill skillType = EExploreSkill.None,
            EHeroAttribute attrType = EHeroAttribute.None, ERoleExtraAttribute extraType = ERoleExtraAttribute.None, bool isSkillCompareDice = false)
        {
            CheckDiceData checkDiceData = new CheckDiceData();
            // A null target is replaced by the scene hero. The Source assignment at the end
            // therefore normally gets the resolved target.
            if (target == null)
            {
                target = BattleHelper.SceneHeroInfo;
            }

            RoleData targetData = target?.Data;
            
            if (skillType != EExploreSkill.None)
            {
                checkDiceData.TypeName = GetLocalizationKeyData(skillType).GetValue();
                checkDiceData.RollType = EDiceValueType.Skill;
                checkDiceData.RollId = (int)skillType;
                checkDiceData.CheckSkill = skillType;
                checkDiceData.CheckDetailAddData.IsSkillCheck = true;
                checkDiceData.CheckDetailAddData.IsSkillCompareCheck = isSkillCompareDice;
            }

            if (attrType != EHeroAttribute.None)
            {
                // Passes isRoll = true, so an INT check is labelled with the roll key rather than
                // the attribute's name.
                checkDiceData.TypeName = GetLocalizationKeyData(attrType, true).GetValue();
                checkDiceData.RollType = EDiceValueType.Attr;
                checkDiceData.RollId = (int)attrType;
                checkDiceData.RoleAttr = attrType;
            }

            if (extraType != ERoleExtraAttribute.None)
            {
                checkDiceData.TypeName = GetLocalization(extraType).GetValue();
                checkDiceData.RollType = EDiceValueType.ExtraAttr;
                checkDiceData.RollId = (int)extraType;
                checkDiceData.HeroAttr = extraType;
            }

            // No combined skill is passed, so the value is never summed with a second skill. The
            // sanity and trait adjustments still apply as in GetDiceCheckValue.
            checkDiceData.CheckValue = GetDiceCheckValue(target, skillType, attrType, extraType, EExploreSkill.None, isSkillCompareDice);
            checkDiceData.Source = target == null ? BattleHelper.SceneHeroInfo : target;
            return checkDiceData;
        }
        
        /// <summary>
        /// Returns the raw value only. There is no combined skill, no trait adjustment and no
        /// sanity clamp, unlike GetDiceCheckValue. When several types are set, the last non-None
        /// one wins.
        /// </summary>
        public static int GetCheckValue(BattleRole target = null, EExploreSkill skillType = EExploreSkill.None,
            EHeroAttribute attrType = EHeroAttribute.None, ERoleExtraAttribute extraType = ERoleExtraAttribute.None)
        {
            int checkValue = 0;
            if (target == null)
            {
                target = BattleHelper.SceneHeroInfo;
            }

            RoleData targetData = null;
            if (target != null)
            {
                targetData = target.Data;
            }

            // With no role data, the check value is 0 whatever type was asked for.
            if (targetData == null)
            {
                return 0;
            }
            
            if (skillType != EExploreSkill.None)
            {
                checkValue = GetSkillVaule(skillType, targetData);
            }

            if (attrType != EHeroAttribute.None)
            {
                checkValue = GetAttrVaule(attrType, targetData);   
            }

            if (extraType != ERoleExtraAttribute.None)
            {
                checkValue = GetExtraVaule(extraType, targetData);   
            }

            return checkValue;
        }

        /// <summary>
        /// Works in stages: it reads the base value, adds a second skill if one is given, adjusts
        /// for a trait in compare checks, then applies the sanity change to single-skill checks.
        /// Each stage feeds the next, so their order changes the result.
        /// </summary>
        public static int GetDiceCheckValue(BattleRole target = null, EExploreSkill skillType = EExploreSkill.None,
            EHeroAttribute attrType = EHeroAttribute.None, ERoleExtraAttribute extraType = ERoleExtraAttribute.None,EExploreSkill uniteSkillType = EExploreSkill.None, bool isCompareDice = false)
        {
            int checkValue = 0;
            if (target == null)
            {
                target = BattleHelper.SceneHeroInfo;
            }

            RoleData targetData = null;
            if (target != null)
            {
                targetData = target.Data;
            }

            if (targetData == null)
            {
                return 0;
            }
            
            if (skillType != EExploreSkill.None)
            {
                checkValue = GetSkillVaule(skillType, targetData);
                // For a combined check, the two skill values are summed and clamped to the first
                // skill's range. For example, 50 + 20 with a range of 1–90 gives 70, and 80 + 20
                // clamps to 90.
                if (uniteSkillType != EExploreSkill.None)
                {
                    checkValue = Mathf.Clamp(checkValue + GetSkillVaule(uniteSkillType, targetData),
                        targetData.GetSkillMinValue(skillType), targetData.GetSkillMaxValue(skillType));
                }
            }

            if (attrType != EHeroAttribute.None)
            {
                // An attribute or extra type overwrites the skill value. The skill-based clamp
                // below still runs if a skill type was also given.
                checkValue = GetAttrVaule(attrType, targetData);   
            }

            if (extraType != ERoleExtraAttribute.None)
            {
                checkValue = GetExtraVaule(extraType, targetData);   
            }

            // Applies only to compare checks where the target has the MUPPET_ID trait. Awake
            // lowers the value by 10 and sleepy raises it by 10. Other trait states leave it
            // unchanged.
            if (isCompareDice && target != null && TraitHelper.HaveTrait(target, GameConstants.MUPPET_ID))
            {
                switch (TraitHelper.GetTraitData(target, GameConstants.MUPPET_ID).CurrentState)
                {
                    case ETraitState.Wake:
                        checkValue -= 10;
                        break;
                    case ETraitState.Sleepy:
                        checkValue += 10;
                        break;
                }
            }
            
            // The sanity change applies only to single-skill checks and is clamped to that skill's
            // range. For example, 50 with a change of -10 gives 40. Combined checks skip this
            // step, and attribute or extra checks without a skill type skip it too, so their trait
            // adjustment stays unclamped.
            if (skillType != EExploreSkill.None && uniteSkillType == EExploreSkill.None)
            {
                int sanChange = targetData.GetSanChange();
                checkValue = Mathf.Clamp(checkValue + sanChange,
                    targetData.GetSkillMinValue(skillType), targetData.GetSkillMaxValue(skillType));
            }
            return checkValue;
        }
        
        
        /// <summary>
        /// 获取骰子的精神惩罚次数 
        /// </summary>
        public static int GetDiceSanPunishCount(BattleRole target = null, GamePlayEvent.EExploreSkill skillType = GamePlayEvent.EExploreSkill.None, bool unite = false)
        {
            // Returns 0 early when the roll is neither a skill check nor a combined check.
            if (!unite && skillType == GamePlayEvent.EExploreSkill.None) return 0;
            int punishCount = 0;
            if (target == null)
            {
                target = SceneHeroInfo;
            }

            RoleData targetData = null;
            bool collapse = false;
            if (target != null)
            {
                targetData = target.Data;
                // Flags the +2 penalty only when the negative trait is present and awake and the
                // role's sanity state is Full.
                if (TraitHelper.HaveTrait(target, GameConstants.NEGATIVE_TRAIT_ID) && TraitHelper.GetTraitData(target, GameConstants.NEGATIVE_TRAIT_ID).CurrentState == ETraitState.Wake && target.Data.SanState == ESanState.Full)
                {
                    collapse = true;
                }
            }
            
            if (targetData != null)
            {
                ESanState sanState = targetData.SanState;
                switch (sanState)
                {
                    // Collapse adds one penalty die.
                    case ESanState.Collapse:
                        punishCount++;
                        GameHelper.MyDebug($"角色为精神衰竭状态，添加1惩罚骰");
                        break;
                    case ESanState.Full:
                        // In the Full state, the HYSTERIC_BUFF_ID buff lowers the count by one, so
                        // the result can be negative. For example, Full with the buff and no awake
                        // negative trait gives -1.
                        if (BuffHelper.HaveBuff(target, GameConstants.HYSTERIC_BUFF_ID))
                        {
                            punishCount--;
                            GameHelper.MyDebug($"角色为精神衰竭状态，添加1惩罚骰");
                        }
                        break;
                }
            }
            
            if (collapse)
            {
                // The trait penalty adds to the state result. For example, Full with the buff and
                // the awake negative trait gives -1 + 2 = 1.
                punishCount += 2;
                GameHelper.MyDebug($"角色有苏醒的消极怠惰特质，添加2惩罚骰");
            }

            return punishCount;
        }

        #endregion
        #region 游戏内容获取

        /// <summary>
        /// 获取世界中记录的npc,战斗角色
        /// </summary>
        public static BattleRole GetTarNpcRole(string npcKey)
        {
            // Returns the first NPC whose RoleKey matches and whose Model is not null. A matching
            // NPC without a model is skipped, and null is returned when none qualifies.
            List<MOD_Entity_Npc> nodeAllNpc = MapContent.GetAllNpc(true);
            for (int i = 0; i < nodeAllNpc.Count; i++)
            {
                MOD_Data_Npc npcUnitData = nodeAllNpc[i].GetNpcUnitData();
                if (npcUnitData != null && npcUnitData.RoleKey == npcKey && nodeAllNpc[i].Model != null)
                {
                    return nodeAllNpc[i].BattleRole;
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike GetTarNpcRole, this does not require a model and returns the entity itself. A
        /// null MapContent returns null.
        /// </summary>
        public static MOD_Entity_Npc GetTarNpcModel(string npcKey)
        {
            if (MapContent == null) return null;
            List<MOD_Entity_Npc> nodeAllNpc = MapContent.GetAllNpc(true);
            for (int i = 0; i < nodeAllNpc.Count; i++)
            {
                MOD_Data_Npc npcUnitData = nodeAllNpc[i].GetNpcUnitData();
                if (npcUnitData != null && npcUnitData.RoleKey == npcKey)
                {
                    return nodeAllNpc[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Matches on the NPC's NpcData compared with roleData, skipping entries whose NpcData is
        /// null. The first match wins.
        /// </summary>
        public static MOD_Entity_Npc GetTarNpcModel(RoleData roleData)
        {
            if (MapContent == null) return null;
            List<MOD_Entity_Npc> nodeAllNpc = MapContent.GetAllNpc(true);
            for (int i = 0; i < nodeAllNpc.Count; i++)
            {
                MOD_Entity_Npc npcUnitData = nodeAllNpc[i];
                if (npcUnitData != null)
                {
                    if(npcUnitData.NpcData != null && npcUnitData.NpcData == roleData)
                    {
                        return nodeAllNpc[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Nodes are searched first. Only when no node's data key matches are the NPCs from
        /// GetAllNpc(false) searched by their data key.
        /// </summary>
        public static MOD_Entity_BaseUnit GetTarNode(string nodeKey)
        {
            //有节点就返回节点实体
            List<MOD_Entity_Node> nodeAllNpc = MapContent.GetAllNode();
            for (int i = 0; i < nodeAllNpc.Count; i++)
            {
                if (nodeAllNpc[i] != null && nodeAllNpc[i].Data.GetKey() == nodeKey)
                {
                    return nodeAllNpc[i];
                }
            }

            //无节点找所有npc
            List<MOD_Entity_Npc> allNpc = MapContent.GetAllNpc(false);
            for (int i = 0; i < allNpc.Count; i++)
            {
                if (allNpc[i] != null && allNpc[i].Data.GetKey() == nodeKey)
                {
                    return allNpc[i];
                }
            }

            return null;
        }
        
        /// <summary>
        /// Tries GetTarNode first, then GetTarNpcModel. The second search matches NPC RoleKey
        /// values from GetAllNpc(true) rather than data keys, so it can find entities the first
        /// search missed.
        /// </summary>
        public static MOD_Entity_BaseUnit GetNodeOrNpc(string key)
        {
            MOD_Entity_BaseUnit targetNode = GetTarNode(key);
            if (targetNode != null) return targetNode;
            
            MOD_Entity_Npc targetNpc = GetTarNpcModel(key);
            if (targetNpc != null) return targetNpc;
            return null;
        }

        public static MOD_Entity_BaseUnit GetUnit(string key)
        {
            // Gathers every unit of every room in WorldContent into one list. Find then returns
            // the first unit whose Key matches, in room order, or null.
            var result = new List< MOD_Entity_BaseUnit>();
            for (var i = 0; i < WorldContent.Rooms.Count; i++)
            {
                var all = WorldContent.Rooms[i].GetAll();
                result.AddRange(all);
            }

            return result.Find(o => o.Key == key);
        }
        
        /// <summary>
        /// 获取战斗房间锁对应的数据和实例
        /// </summary>
        public static MOD_Entity_BaseRoom GetTarRoom(string roomKey)
        {
            // Rooms with a null entity or config are skipped. The first room whose config RoomKey
            // matches is returned. A null or empty room list returns null.
            MOD_Entity_BaseRoom roomInstance = null;
            List<BattleRoom> battleRooms = WorldContent.Rooms;
            if (battleRooms == null || battleRooms.Count <= 0) return roomInstance;
            for (int i = 0; i < battleRooms.Count; i++)
            {
                var o = battleRooms[i];
                if (o == null || o.RoomEntity == null || o.RoomEntity.Config == null) continue;
                if (o.RoomEntity.Config.RoomKey == roomKey)
                {
                    roomInstance = o.RoomEntity;
                    break;
                }
            }
            return roomInstance;
        }
        
        /// <summary>
        /// 除去无效结点
        /// </summary>
        public static void FilterValidUnit(this List<MOD_Entity_BaseUnit> checkList)
        {
            // For each unit bound to a different NPC entity, that bound NPC is removed from the
            // list if it is present. Walking from the end keeps every unvisited element below the
            // cursor after a removal, so none is skipped.
            for (int i = checkList.Count - 1; i >= 0; i--)
            {
                MOD_Entity_Npc modEntityNpc = checkList[i].BindNpc;
                if (modEntityNpc != null && modEntityNpc != checkList[i])
                {
                    MOD_Entity_BaseUnit find = checkList.Find(o => o == modEntityNpc);
                    if (find != null)
                    {
                        // Remove deletes only the first occurrence, so a duplicate of the NPC in
                        // the list survives this pass.
                        checkList.Remove(find);
                    }
                }
            }
        }
        #endregion
        #region 状态相关

        /// <summary>
        /// Returns the name key for a life state. GetDesc below returns the matching description
        /// key. Unlisted states use their enum name in both.
        /// </summary>
        public static LocalizationKeyData GetName(this ELifeState state)
        {
            switch (state)
            {
                case ELifeState.Healthy:
                    return new LocalizationGlobalKeyData(){InputText = "健康"};
                case ELifeState.SevereWound:
                    return new LocalizationGlobalKeyData(){InputText = "重伤"};
                case ELifeState.Death:
                    return new LocalizationGlobalKeyData(){ InputText = "倒下" };
                default:
                    return new LocalizationGlobalKeyData(){InputText = state.ToString()};
            }
        }
        public static LocalizationKeyData GetDesc(this ELifeState state)
        {
            switch (state)
            {
                case ELifeState.Healthy:
                    return new LocalizationGlobalKeyData(){InputText = "健康状态提示"};
                case ELifeState.SevereWound:
                    return new LocalizationGlobalKeyData(){InputText = "重伤状态提示"};
                case ELifeState.Death:
                    return new LocalizationGlobalKeyData(){ InputText = "倒下状态提示" };
                default:
                    return new LocalizationGlobalKeyData(){InputText = state.ToString()};
            }
        }
        
        /// <summary>
        /// Returns the sanity state's name key. GetDesc returns the description key. Unlisted
        /// states fall back to their enum name.
        /// </summary>
        public static LocalizationKeyData GetName(this ESanState state)
        {
            switch (state)
            {
                case ESanState.Full:
                    return new LocalizationGlobalKeyData(){InputText = "充沛"};
                case ESanState.None:
                    return new LocalizationGlobalKeyData(){InputText = "正常"};
                case ESanState.Weak:
                    return new LocalizationGlobalKeyData(){InputText = "衰弱"};
                case ESanState.Collapse:
                    return new LocalizationGlobalKeyData(){InputText = "衰竭"};
                default:
                    return new LocalizationGlobalKeyData(){InputText = state.ToString()};
            }
        }
        public static LocalizationKeyData GetDesc(this ESanState state)
        {
            switch (state)
            {
                case ESanState.Full:
                    return new LocalizationGlobalKeyData(){InputText = "充沛描述"};
                case ESanState.None:
                    return new LocalizationGlobalKeyData(){InputText = "正常描述"};
                case ESanState.Weak:
                    return new LocalizationGlobalKeyData(){InputText = "衰弱描述"};
                case ESanState.Collapse:
                    return new LocalizationGlobalKeyData(){InputText = "衰竭描述"};
                default:
                    return new LocalizationGlobalKeyData(){InputText = state.ToString()};
            }
        }
        
        #endregion
               
        #region 目标选取相关
        /// <summary>
        /// Public wrapper that puts the private key string below into a global key data object.
        /// </summary>
        public static LocalizationKeyData GetLocalization(this ETargetSelect type)
        {
            return new LocalizationGlobalKeyData(){InputText = GetLocalizationKey(type)};
        }

        /// <summary>
        /// Unlike most mappers in this class, the default branch does not fall back to the enum
        /// name.
        /// </summary>
        private static string GetLocalizationKey(this ETargetSelect type)
        {
            switch (type)
            {
                case ETargetSelect.Self:
                    return "自己";
                case ETargetSelect.Enemy_Single:
                    return "目标单人";
                case ETargetSelect.Enemy_All:
                    return "目标全体";
                case ETargetSelect.Enemy_Random:
                    return "目标随机一人";
                case ETargetSelect.Self_All:
                    return "我方全体";
                case ETargetSelect.Self_Random:
                    return "我方随机一人";
                case ETargetSelect.Self_Single:
                    return "我方单人";
                case ETargetSelect.All_Single:
                    return "敌我单体";
                case ETargetSelect.All_Random:
                    return "敌我随机";
                case ETargetSelect.All:
                    return "敌我全体";
                case ETargetSelect.Fixed:
                    return "固定目标";
                case ETargetSelect.Ally_Single_ExceptSelf:
                    return "除自己外的友方";
                case ETargetSelect.All_Single_ExceptSelf:
                    return "除自己外的单人";
                default:
                    return "";
            }
        }
        #endregion
        #region 物品词条相关
        /// <summary>
        /// Wraps the private name-key lookup below.
        /// </summary>
        public static LocalizationKeyData GetName(this EItemAttr type)
        {
            return new LocalizationGlobalKeyData(){InputText = GetNameKey(type)};
        }
        /// <summary>
        /// Unlisted item attributes take the default branch rather than their enum name.
        /// </summary>
        private static string GetNameKey(this EItemAttr type)
        {
            switch (type)
            {
                case EItemAttr.Only:
                    return "唯一";
                case EItemAttr.StoryProp:
                    return "剧情道具";
                case EItemAttr.Mythical:
                    return "神话物品";
                case EItemAttr.Mystical:
                    return "神秘";
                case EItemAttr.CanThrow:
                    return "投掷";
                case EItemAttr.CannotSell:
                    return "不可出售";
                case EItemAttr.MagicItem:
                    return "魔法道具";
                default:
                    return "";
            }
        }
        /// <summary>
        /// Wraps the private description-key lookup below.
        /// </summary>
        public static LocalizationKeyData GetDesc(this EItemAttr type)
        {
            return new LocalizationGlobalKeyData(){InputText = GetDescKey(type)};
        }
        /// <summary>
        /// Only StoryProp and Mythical have description keys. Every other item attribute goes to
        /// the default branch.
        /// </summary>
        private static string GetDescKey(this EItemAttr type)
        {
            switch (type)
            {
                case EItemAttr.StoryProp:
                    return "剧情物品描述";
                case EItemAttr.Mythical:
                    return "神话物品描述";
                default:
                    return "";
            }
        }
        #endregion
        #region 战斗行动
        /// <summary>
        /// Despite its name, this returns wrapped key data, not a raw string. Unlisted action types
        /// use their enum name.
        /// </summary>
        public static LocalizationKeyData GetLocalizationKey(this EBattleActionType type)
        {
            switch (type)
            {
                case EBattleActionType.Attack:
                    return new LocalizationGlobalKeyData(){ InputText = "攻击" };
                case EBattleActionType.Skill:
                    return new LocalizationGlobalKeyData(){ InputText = "技艺" };
                case EBattleActionType.Magic:
                    return new LocalizationGlobalKeyData(){ InputText = "法术" };
                case EBattleActionType.Throw:
                    return new LocalizationGlobalKeyData(){ InputText = "投掷" };
                case EBattleActionType.Escape:
                    return new LocalizationGlobalKeyData(){ InputText = "逃跑" };
                default:
                    return new LocalizationGlobalKeyData(){ InputText = type.ToString() };
            }
        }
        #endregion
        #region 伤害属性
        /// <summary>
        /// Maps each damage attribute to its global key. Unlisted attributes use their enum name.
        /// </summary>
        public static LocalizationKeyData GetLocalization(this EDamageAttr type)
        {
            switch (type)
            {
                case EDamageAttr.FireSource:
                    return new LocalizationGlobalKeyData(){ InputText = "点火" };
                case EDamageAttr.Flammable:
                    return new LocalizationGlobalKeyData(){ InputText = "易燃" };
                case EDamageAttr.Explosive:
                    return new LocalizationGlobalKeyData(){ InputText = "易爆" };
                case EDamageAttr.Bleed:
                    return new LocalizationGlobalKeyData(){ InputText = "流血" };
                case EDamageAttr.Fracture:
                    return new LocalizationGlobalKeyData(){ InputText = "骨折" };
                case EDamageAttr.Poison:
                    return new LocalizationGlobalKeyData(){ InputText = "中毒" };
                case EDamageAttr.ArmorPiercing:
                    return new LocalizationGlobalKeyData(){ InputText = "破甲" };
                case EDamageAttr.ArmorDestory:
                    return new LocalizationGlobalKeyData(){ InputText = "毁甲" };
                case EDamageAttr.DouseFire:
                    return new LocalizationGlobalKeyData(){ InputText = "灭火" };
                case EDamageAttr.Electric:
                    return new LocalizationGlobalKeyData(){ InputText = "电击" };
                case EDamageAttr.Paralysis:
                    return new LocalizationGlobalKeyData(){ InputText = "麻痹" };
                case EDamageAttr.BreakAction:
                    return new LocalizationGlobalKeyData(){ InputText = "打断" };
                case EDamageAttr.LightFire:
                    return new LocalizationGlobalKeyData(){ InputText = "点燃" };
                case EDamageAttr.Perceive:
                    return new LocalizationGlobalKeyData(){ InputText = "洞察" };
                case EDamageAttr.Blunt:
                    return new LocalizationGlobalKeyData(){ InputText = "钝器" };
                default:
                    return new LocalizationGlobalKeyData(){ InputText = type.ToString() };
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Puts a localized tip into the battle message log; the caller does not wait for it.
        /// </summary>
        public static async void ShowFlowLogTip(string tip)
        {
            // The tip is treated as a global localization key and resolved to display text before
            // it reaches the battle panel.
            await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(Singleton<LocalizationHandler>.Instance.GetGlobalValue(tip));
        }
    }
