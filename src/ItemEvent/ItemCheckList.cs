/*
 * Holds item-use conditions, each a BaseItemCheck subclass whose IsReach(itemData, source) answers
 * true or false from live game state. They read the battle through the static BattleHelper, the
 * acting role's CurrentBehaviourData, buffs and traits through helper classes, and explore rolls
 * through the two PrefabSingleton dice panels. The classes share no fields with one another.
 * Item_FilterCheck keeps its own SceneAddFilter list, and the role, item and trait filter objects
 * keep their FilterResult between calls. The Odin attributes only shape the editor, and ShowIf
 * hides options that would conflict with the choice already made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

namespace ItemEvent
{
    /// <summary>
    /// Counts the enemies of the current wave that are still alive and compares that number with
    /// EnemyCount. Outside battle, or with no item data, it fails.
    /// </summary>
    [Sirenix.OdinInspector.LabelText("敌方数量检测")]
    public class TargetCountCheck : BaseItemCheck
    {
        [Sirenix.OdinInspector.LabelText("敌方数量")]
        public int EnemyCount;
        [Sirenix.OdinInspector.LabelText("对比方式")]
        public ECompareType CompareType;
        public override bool IsReach(MOD_Dynamic_Item itemData, BattleRole source)
        {
            if (itemData == null)
                return false;
            if (!BattleHelper.IsInBattle)
                return false;
            // Dead enemies are dropped before counting. For example, a wave of three with one dead
            // gives a count of 2.
            var list  = BattleHelper.FightContent.CurWaveEnemies.Where(o => !o.IsDeath).ToList();
            if (list == null)
                return false;
            // The configured count goes in before the live count. The other checks that use
            // CheckCompareResult keep this same order.
            return BattleHelper.CheckCompareResult(CompareType, EnemyCount, list.Count);
        }
    }
    /// <summary>
    /// Passes when the source's current action is a magic cast, either any magic or the one whose
    /// Id equals MagicId.
    /// </summary>
    [Sirenix.OdinInspector.LabelText("战斗使用魔法检测")]
    public class UseMagicCheck : BaseItemCheck
    {
        [Sirenix.OdinInspector.LabelText("任意魔法检定")]
        public bool IsAllMagic = true;
        /// <summary>
        /// The editor shows this only when IsAllMagic is off, and the code reads it only in that
        /// case.
        /// </summary>
        [Sirenix.OdinInspector.ShowIf("@IsAllMagic == false")]
        [Sirenix.OdinInspector.LabelText("目标法术")]
        public int MagicId;
        public override bool IsReach(MOD_Dynamic_Item itemData, BattleRole source)
        {
            var data = source.CurrentBehaviourData;
            // All three links must exist. An action with no magic config fails even when
            // IsAllMagic is on.
            if (data != null && data.MagicData != null && data.MagicData.Config != null)
            {
                if (IsAllMagic)
                    return true;
                if (data.MagicData.Id == MagicId)
                    return true;
            }   
            return false;
        }
    }
    /// <summary>
    /// Passes when the current action's battle skill Id equals SkillId. There is no "any skill"
    /// option here, unlike UseMagicCheck.
    /// </summary>
    [Sirenix.OdinInspector.LabelText("战斗技能使用检测")]
    public class UseBattleSkillCheck : BaseItemCheck
    {
        public int SkillId;
        public override bool IsReach(MOD_Dynamic_Item itemData, BattleRole source)
        {
            var data = source.CurrentBehaviourData;
            // A missing behaviour, skill or skill config makes the check fail.
            if (data != null && data.BattleSkillData != null && data.BattleSkillData.Config != null)
            {
                if (data.BattleSkillData.Id == SkillId)
                    return true;
            }   
            return false;
        }   
    }
    /// <summary>
    /// Reads one number from the source's role data and compares it with TargetValue, using the
    /// comparison chosen in Type.
    /// </summary>
    [Sirenix.OdinInspector.LabelText("人物属性检测")]
    public class RoleAttrCheck : BaseItemCheck
    {
        public enum EType
        {
            [Sirenix.OdinInspector.LabelText("小于")]
            Less,
            [Sirenix.OdinInspector.LabelText("小于等于")]
            LessEqual,
            [Sirenix.OdinInspector.LabelText("等于")]
            Equal,
            [Sirenix.OdinInspector.LabelText("大于")]
            Greater,
            [Sirenix.OdinInspector.LabelText("大于等于")]
            GreaterEqual,
        }

        /// <summary>
        /// Each of the three selectors is shown only while the other two are None. In the editor
        /// this normally leaves exactly one source picked.
        /// </summary>
        [Sirenix.OdinInspector.ShowIf("@EheroType== EHeroAttribute.None&&EskillType== EExploreSkill.None")]
        [Sirenix.OdinInspector.LabelText("人物属性")]
        public ERoleExtraAttribute EattrType;

        [Sirenix.OdinInspector.ShowIf("@EattrType== ERoleExtraAttribute.None&&EskillType== EExploreSkill.None")]
        [Sirenix.OdinInspector.LabelText("基础属性")]
        public EHeroAttribute EheroType;

        [Sirenix.OdinInspector.ShowIf("@EattrType== ERoleExtraAttribute.None&&EheroType== EHeroAttribute.None")]
        [Sirenix.OdinInspector.LabelText("技能属性")]
        public GamePlayEvent.EExploreSkill EskillType;


        public EType Type;

        public int TargetValue;
        public override bool IsReach(MOD_Dynamic_Item itemData, BattleRole source)
        {
            // Stays 0 when all three selectors are None, so the comparison then runs against 0.
            int targetValue = 0;
            if (EattrType != ERoleExtraAttribute.None)
            {
                targetValue = source.Data.GetRoleExtraAttrValue(EattrType);
            }

            if (EheroType != EHeroAttribute.None)
            {
                targetValue = source.Data.GetAttributeValue(EheroType);
            }

            // The three ifs run in order, so if several selectors were set the last non-None one
            // wins: skill value over base attribute over extra attribute.
            if (EskillType != GamePlayEvent.EExploreSkill.None)
            {
                targetValue = source.Data.GetSkillValue(EskillType);
            }

            // The role's value is on the left and TargetValue on the right. For example, a base
            // attribute of 12 with GreaterEqual and TargetValue 10 gives true. A case not listed
            // falls through to false.
            switch (Type)
            {
                case EType.Less:
                    if (targetValue < TargetValue)
                        return true;
                    break;
                case EType.LessEqual:
                    if (targetValue <= TargetValue)
                        return true;
                    break;
                case EType.Equal:
                    if (targetValue == TargetValue)
                        return true;
                    break;
                case EType.Greater:
                    if (targetValue > TargetValue)
                        return true;
                    break;
                case EType.GreaterEqual:
                    if (targetValue >= TargetValue)
                        return true;
                    break;
            }

            return false;
        }
    }
    /// <summary>
    /// Passes during an explore roll when the open dice panel matches the chosen skill or attribute
    /// and, if enabled, the rolled value meets a threshold.
    /// </summary>
    [Sirenix.OdinInspector.LabelText("探索时Roll成功检测")]
    public class ExploreSucCheck : BaseItemCheck
    {
        public enum EType
        {
            [Sirenix.OdinInspector.LabelText("小于")]
            Less,
            [Sirenix.OdinInspector.LabelText("小于等于")]
            LessEqual,
            [Sirenix.OdinInspector.LabelText("等于")]
            Equal,
            [Sirenix.OdinInspector.LabelText("大于")]
            Greater,
            [Sirenix.OdinInspector.LabelText("大于等于")]
            GreaterEqual,
        }

        /// <summary>
        /// When on, the skill or attribute match is skipped and only the threshold step decides.
        /// The editor also hides the three selectors.
        /// </summary>
        [Sirenix.OdinInspector.LabelText("任意探索投点检测")]
        public bool AnyDiceCheck;

        /// <summary>
        /// When off, the threshold step always passes, so only the panel and skill match matter.
        /// </summary>
        [Sirenix.OdinInspector.LabelText("是否检定阈值")]
        public bool CheckIsValue = false;

        [Sirenix.OdinInspector.LabelText("检定阈值")]
        [Sirenix.OdinInspector.ShowIf("@CheckIsValue == true")]
        public int CheckValue = 0;

        [Sirenix.OdinInspector.ShowIf("@CheckIsValue == true")]
        public EType TarType;

        [Sirenix.OdinInspector.ShowIf("@CheckSkillId == EExploreSkill.None && CheckExtraId == ERoleExtraAttribute.None && AnyDiceCheck == false")]
        [Sirenix.OdinInspector.LabelText("属性点检测")]
        public EHeroAttribute CheckAttr;

        [Sirenix.OdinInspector.ShowIf("@CheckAttr == EHeroAttribute.None && CheckExtraId == ERoleExtraAttribute.None && AnyDiceCheck == false")]
        [Sirenix.OdinInspector.LabelText("技能检测Id")]
        public GamePlayEvent.EExploreSkill CheckSkillId;

        [Sirenix.OdinInspector.ShowIf("@CheckAttr == EHeroAttribute.None && CheckSkillId == EExploreSkill.None && AnyDiceCheck == false")]
        [Sirenix.OdinInspector.LabelText("额外属性")]
        public ERoleExtraAttribute CheckExtraId;

        public override bool IsReach(MOD_Dynamic_Item itemData, BattleRole source)
        {
            // The single-dice panel is tested first. When it is open, the multiple-dice panel is
            // never consulted.
            if (PrefabSingleton<UIDicePanel>.Instance.IsOpen)
            {
                if (AnyDiceCheck)
                {
                    return _CheckAnyDicePanel();
                }
                // The && stops early, so the rolled value is read only after the skill or
                // attribute matches.
                return PrefabSingleton<UIDicePanel>.Instance.CheckDataSkill(CheckSkillId, CheckAttr, CheckExtraId) && _CheckAnyDicePanel();
            }
            if (PrefabSingleton<UIMultipleDicePanel>.Instance.IsOpen)
            {
                if (AnyDiceCheck)
                {
                    return _CheckAnyMultiplePanel(source);
                }
                // The multiple-dice panel takes the source role, because its skill data and rolled
                // value are looked up per role.
                return PrefabSingleton<UIMultipleDicePanel>.Instance.CheckDataSkill(source, CheckSkillId, CheckAttr, CheckExtraId) && _CheckAnyMultiplePanel(source);
            }
            // With neither panel open the check fails.
            return false;
        }

        /// <summary>
        /// Compares the rolled value (left) with the threshold (right). For example, a roll of 15
        /// against CheckValue 12 with Greater gives true. An unlisted type leaves the result false.
        /// </summary>
        private bool _CheckValueType(int checkValue, int tarValue, EType TarCheckType)
        {            
            bool result = false;
            switch (TarCheckType)
            {
                case EType.Less:
                    if (checkValue < tarValue)
                        result = true;
                    break;
                case EType.LessEqual:
                    if (checkValue <= tarValue)
                        result = true;
                    break;
                case EType.Equal:
                    if (checkValue == tarValue)
                        result = true;
                    break;
                case EType.Greater:
                    if (checkValue > tarValue)
                        result = true;
                    break;
                case EType.GreaterEqual:
                    if (checkValue >= tarValue)
                        result = true;
                    break;
            }

            return result;
        }

        private bool _CheckAnyDicePanel()
        {
            if (CheckIsValue)
            {
                var checkValue = PrefabSingleton<UIDicePanel>.Instance.GetCheckValue();
                return _CheckValueType(checkValue, CheckValue, TarType);
            }
            return true;
        }

        private bool _CheckAnyMultiplePanel(BattleRole role)
        {
            if (CheckIsValue)
            {
                var checkValue = PrefabSingleton<UIMultipleDicePanel>.Instance.GetRollCheckValue(role);
                // A negative value from the multiple panel is treated as "no roll for this role"
                // and fails. Without this, -1 with Less 5 would pass.
                if (checkValue < 0)
                    return false;
                return _CheckValueType(checkValue, CheckValue, TarType);
            }
            return true;
        }
    }
    
    /// <summary>
    /// Passes when the open dice panel's roll uses the chosen skill, base attribute or extra
    /// attribute. It has no threshold step.
    /// </summary>
    [Sirenix.OdinInspector.LabelText("探索时Roll点技能检测")]
    public class ExploreRollCheck:BaseItemCheck
    {
        [Sirenix.OdinInspector.ShowIf("@CheckSkillId == EExploreSkill.None && CheckExtraId == ERoleExtraAttribute.None && AnyDiceCheck == false")]
        [Sirenix.OdinInspector.LabelText("属性点检测")]
        public EHeroAttribute CheckAttr;
    
        [Sirenix.OdinInspector.ShowIf("@CheckAttr == EHeroAttribute.None && CheckExtraId == ERoleExtraAttribute.None && AnyDiceCheck == false")]
        [Sirenix.OdinInspector.LabelText("技能检测Id")]
        public GamePlayEvent.EExploreSkill CheckSkillId;

        [Sirenix.OdinInspector.ShowIf("@CheckAttr == EHeroAttribute.None && CheckSkillId == EExploreSkill.None && AnyDiceCheck == false")]
        [Sirenix.OdinInspector.LabelText("额外属性")]
        public ERoleExtraAttribute CheckExtraId;

        public override bool IsReach(MOD_Dynamic_Item itemData, BattleRole source)
        {
            if (PrefabSingleton<UIDicePanel>.Instance.IsOpen)
            {
                // The single-dice panel is tested first. When it is open its result decides, and
                // the multiple-dice panel is not looked at.
                return PrefabSingleton<UIDicePanel>.Instance.CheckDataSkill(CheckSkillId, CheckAttr, CheckExtraId);
            }
            if (PrefabSingleton<UIMultipleDicePanel>.Instance.IsOpen)
            {
                return PrefabSingleton<UIMultipleDicePanel>.Instance.CheckDataSkill(source, CheckSkillId, CheckAttr, CheckExtraId);
            }
            return false;
        }
    }
    /// <summary>
    /// Compares a clue total with Count. The total is the recorded clues plus every active
    /// rule-module clue that is switched on.
    /// </summary>
    [Sirenix.OdinInspector.LabelText("线索数量检测")]
    public class ClueNumCheck:BaseItemCheck
    {
        public enum EType
        {
            [Sirenix.OdinInspector.LabelText("小于")]
            Less,
            [Sirenix.OdinInspector.LabelText("小于等于")]
            LessEqual,
            [Sirenix.OdinInspector.LabelText("等于")]
            Equal,
            [Sirenix.OdinInspector.LabelText("大于")]
            Greater,
            [Sirenix.OdinInspector.LabelText("大于等于")]
            GreaterEqual,
        }

        public int Count;

        public EType TarType;

        public override bool IsReach(MOD_Dynamic_Item itemData, BattleRole source)
        {
            if (source == null) 
                return false;
            // For a non-ally, the role's own data is used only if it is HeroRoleData. Any other
            // kind becomes null and the check fails.
            HeroRoleData data = source.Data as HeroRoleData;
            // For an ally, the scene hero's data replaces the role's own data.
            if (source.IsAlly)
            {
                data = BattleHelper.SceneHeroData;
            }
            if (data == null)
                return false;
            var curCount = data.Info.ClueRecords.Count;
            

            //规则模块检定
            if (BattleHelper.SceneHeroData != null&&BattleHelper.SceneHeroData.Info != null)
            {
                if (BattleHelper.SceneHeroData.Info.RuleModuleClueDatas != null)
                {
                    var datas = BattleHelper.SceneHeroData.Info.RuleModuleClueDatas;
                    for (int j = 0; j <datas.Count ; j++)
                    {
                        var info=datas[j];

                        // Null entries, inactive entries and entries in any other state add
                        // nothing.
                        if (info != null && info.Active && info.State == EModuleProgressEventState.On)
                        {
                            curCount += 1;
                        }

                    }
                }
            }
            
            bool isReach = false;
            // curCount is on the left. For example, 6 clues with Greater and Count 5 gives true.
            switch (TarType)
            {
                case EType.Less:
                    if (curCount < Count)
                        isReach = true;
                    break;
                case EType.LessEqual:
                    if (curCount <= Count)
                        isReach = true;
                    break;
                case EType.Equal:
                    if (curCount == Count)
                        isReach = true;
                    break;
                case EType.Greater:
                    if (curCount > Count)
                        isReach = true;
                    break;
                case EType.GreaterEqual:
                    if (curCount >= Count)
                        isReach = true;
                    break;
            }

            return isReach;
        }
    }
    /// <summary>
    /// Checks the attack type of the weapon used by the current battle skill, taken from the main
    /// hand or the off hand.
    /// </summary>
    [Sirenix.OdinInspector.LabelText("主手武器类型检测")]
    public class MainWeaponCheck : BaseItemCheck
    {
        [Sirenix.OdinInspector.LabelText("是否主手武器")]
        public bool IsMasterHandWeapon = true;
        [Sirenix.OdinInspector.LabelText("武器类型")]
        public Game.SkillData.EAttackType AttackType;


        public override bool IsReach(MOD_Dynamic_Item itemData, BattleRole source)
        {
            if (source.CurrentBehaviourData != null&&source.CurrentBehaviourData.BattleSkillData!=null)
            {
                MOD_Dynamic_Item weapon = null;
                // Clearing IsMasterHandWeapon switches the check to the off-hand weapon.
                if (!IsMasterHandWeapon)
                {
                    weapon = source.CurrentBehaviourData.BattleSkillData.OffHandWeapon;
                }
                else
                {
                    weapon = source.CurrentBehaviourData.BattleSkillData.MasterHandWeapon;
                }
                // An empty chosen hand fails, whatever AttackType is set.
                if (weapon == null)
                    return false;
                return weapon.Config.Weapon.AttackType== AttackType;
            }
            return false;
        }
    }
    /// <summary>
    /// With IsExit on, passes when the source has the buff Id. With it off, passes when the source
    /// lacks it.
    /// </summary>
    public class BuffCheck : BaseItemCheck
    {
        public bool IsExit = true;
        [Sirenix.OdinInspector.ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public int Id;
        public override bool IsReach(MOD_Dynamic_Item itemData, BattleRole source)
        {
            if (!IsExit)
            {
                return !BuffHelper.HaveBuff(source, Id);
            }

            return BuffHelper.HaveBuff(source, Id);
        }
    }
    /// <summary>
    /// Looks up the trait by Id.Id on the source. IsExit chooses whether its presence or its
    /// absence passes.
    /// </summary>
    [Sirenix.OdinInspector.LabelText("特质检测")]
    public class ItemTraitCheck : BaseItemCheck
    {
        [Sirenix.OdinInspector.LabelText("特质")]
        public NameToId Id = new NameToId() { Type = ESheetType.Trait };

        [Sirenix.OdinInspector.LabelText("是否存在")]
        public bool IsExit;
        public override bool IsReach(MOD_Dynamic_Item itemData, BattleRole source)
        {
            MOD_Dynamic_Trait data = TraitHelper.GetTraitData(source, Id.Id);
            if (IsExit)
            {
                if (data != null)
                    return true;
            }
            else
            {
                if(data==null)
                    return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Tests the death state of the current action's targets. It works per target, or for all
    /// targets when IsAllDeath is set, and Not reverses the result.
    /// </summary>
    [Sirenix.OdinInspector.LabelText("攻击目标死亡检测")]
    public class EnemyDeathCheck : BaseItemCheck
    {
        [HideInInspector]
        public int Id;

        [Sirenix.OdinInspector.LabelText("需要所有目标全部死亡")]
        public bool IsAllDeath;

        [Sirenix.OdinInspector.LabelText("取反")]
        public bool Not;

        public override bool IsReach(MOD_Dynamic_Item itemData, BattleRole source)
        {
            // Null targets are skipped. An empty target list leaves this true, so IsAllDeath
            // without Not passes.
            bool AllDeath = true;
            if (source.CurrentBehaviourData != null)
            {
                for (int i = 0; i < source.CurrentBehaviourData.Targets.Count; i++)
                {
                    var role = source.CurrentBehaviourData.Targets[i];
                    if (role != null)
                    {
                        if (!role.IsDeath)
                        {
                            AllDeath = false;
                        }
                        // In per-target mode the first dead target passes, or with Not the first
                        // living one. If no target matches, the method falls through to false.
                        if (!IsAllDeath)
                        {
                            if (role.IsDeath&&!Not)
                            {
                                return true;
                            }
                            if (!role.IsDeath && Not)
                            {
                                return true;
                            }
                        }
                        
                    }
                }
            }
            else
            {
                // With no current action, IsAllDeath fails, but IsAllDeath with Not passes.
                AllDeath = false;
            }
            // Example: targets [dead, alive]. IsAllDeath gives false, and adding Not gives true.
            // Per-target mode without Not returns true at the first target.
            if (IsAllDeath)
            {
                if (Not)
                    return !AllDeath;
                return AllDeath;
            }

            return false;
        }
    }
    /// <summary>
    /// Compares the current action's ExtraAttackCount with CompareCount. Outside battle, or without
    /// a source or action, it fails.
    /// </summary>
    [Sirenix.OdinInspector.LabelText("额外攻击次数检测")]
    public class ExtraAttackCountCheck : BaseItemCheck
    {
        [Sirenix.OdinInspector.LabelText("对比方式")]
        public ECompareType CompareType;
        [Sirenix.OdinInspector.LabelText("对比次数")]
        public int CompareCount;

        public override bool IsReach(MOD_Dynamic_Item itemData, BattleRole source)
        {
            if (!BattleHelper.IsInBattle || source == null || source.CurrentBehaviourData == null)
                return false;
            return BattleHelper.CheckCompareResult(CompareType, CompareCount, source.CurrentBehaviourData.ExtraAttackCount);
        }   
    }   
    [Sirenix.OdinInspector.LabelText("检查是否在战斗中")]
    public class InBattleCheck : BaseItemCheck
    {
        [Sirenix.OdinInspector.LabelText("取反")]
        public bool Not;

        /// <summary>
        /// Not reverses the in-battle flag, so the check can require being out of battle.
        /// </summary>
        public override bool IsReach(MOD_Dynamic_Item itemData, BattleRole source)
        {
            if (Not)
                return !(BattleHelper.IsInBattle);
            return BattleHelper.IsInBattle;
        }   
    }
    [Sirenix.OdinInspector.LabelText("检查使用者是否为友方")]
    public class IsAllyCheck : BaseItemCheck
    {
        [Sirenix.OdinInspector.LabelText("取反")]
        public bool Not;

        /// <summary>
        /// A null source fails even when Not is set.
        /// </summary>
        public override bool IsReach(MOD_Dynamic_Item itemData, BattleRole source)
        {
            if (source == null)
                return false;   
            if (Not)
                return !source.IsAlly;
            return source.IsAlly;
        }   
    }   
    [Sirenix.OdinInspector.LabelText("检查角色id")]
    public class SelfCharacterIdCheck : BaseItemCheck
    {
        [Sirenix.OdinInspector.ValueDropdown("@MODHelper.EditorConfigCharacterList")]
        [Sirenix.OdinInspector.LabelText("角色id")]
        public int CharacterId;
        [Sirenix.OdinInspector.LabelText("取反")]
        public bool Not;

        /// <summary>
        /// Compares the role data's ConfigId with CharacterId. A null source or role data fails
        /// even when Not is set.
        /// </summary>
        public override bool IsReach(MOD_Dynamic_Item itemData, BattleRole source)
        {
            if (source != null && source.Data != null)
            {
                if (Not)
                    return !(source.Data.ConfigId == CharacterId);
                return source.Data.ConfigId == CharacterId;
            }
            return false;
        }   
    }
    /// <summary>
    /// Runs an explore-branch condition against the source's map model. A missing condition,
    /// source, model or map model fails.
    /// </summary>
    [Sirenix.OdinInspector.LabelText("转化为探索中的配置检测")]
    public class Item_ConvertToGameBranchCheck : BaseItemCheck
    {
        public BaseBranchCheck Check;
        public override bool IsReach(MOD_Dynamic_Item itemData, BattleRole source)
        {
            if (Check != null && source != null && source.Model != null && source.Model.MapModel != null)
            {
                return Check.IsReach(source.Model.MapModel);
            }
            return false;
        }   
    }   
    /// <summary>
    /// Builds a candidate list for the chosen filter type, runs the filter, and compares the number
    /// of results with CompareValue. With None the count stays 0.
    /// </summary>
    [Sirenix.OdinInspector.LabelText("筛选器检查")]
    public class Item_FilterCheck : BaseItemCheck
    {   
        public enum EFilterType
        {
            None,
            [Sirenix.OdinInspector.LabelText("角色筛选器")]
            RoleFilter,
            [Sirenix.OdinInspector.LabelText("自身道具筛选器")]
            SelfItemFilter,
            [Sirenix.OdinInspector.LabelText("自身特质筛选器")]
            SelfTraitFilter,
        }
        [Sirenix.OdinInspector.LabelText("筛选器类型")]
        public EFilterType FilterType;
        [Sirenix.OdinInspector.ShowIf("@FilterType == EFilterType.RoleFilter")]
        [Sirenix.OdinInspector.LabelText("角色筛选器")]
        public BattleSkillEvent.BattleRoleFilter RoleFilter = new BattleSkillEvent.BattleRoleFilter();
        [Sirenix.OdinInspector.ShowIf("@FilterType == EFilterType.SelfItemFilter")]
        [Sirenix.OdinInspector.LabelText("自身道具筛选器")]
        public BattleSkillEvent.BattleItemFilter SelfItemFilter =new BattleSkillEvent.BattleItemFilter();
        [Sirenix.OdinInspector.ShowIf("@FilterType == EFilterType.SelfTraitFilter")]
        [Sirenix.OdinInspector.LabelText("自身特质筛选器")]
        public BattleSkillEvent.BattleTraitFilter SelfTraitFilter = new BattleSkillEvent.BattleTraitFilter();

        [Sirenix.OdinInspector.LabelText("对比类型")]
        public ECompareType CompareType;

        [Sirenix.OdinInspector.LabelText("对比数量")]
        public int CompareValue;

        /// <summary>
        /// Extra roles for the role filter, appended only outside battle after the main and backup
        /// hero teams.
        /// </summary>
        [HideInInspector]
        public List<BattleRole> SceneAddFilter = new List<BattleRole>();

        public override bool IsReach(MOD_Dynamic_Item itemData, BattleRole source)
        {
            if (source == null)
                return false;
            int count = 0;
            switch (FilterType)
            {
                case EFilterType.RoleFilter:
                    if (RoleFilter != null)
                    {
                        // A new list is built on each call, so candidates do not pile up across
                        // calls.
                        List<BattleRole> addFilter = new List<BattleRole>();
                        // In battle the candidates are all allies and the whole current wave. Dead
                        // roles are not removed here.
                        if (BattleHelper.IsInBattle)
                        {
                            addFilter.AddRange(BattleHelper.FightContent.Allies);
                            addFilter.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                        }
                        else
                        {
                           addFilter.AddRange(BattleHelper.GetHeroTeamRoleList()); 
                           addFilter.AddRange(BattleHelper.GetHeroBackupTeamRoleList());
                           
                            if (SceneAddFilter != null)
                            {
                                addFilter.AddRange(SceneAddFilter);   
                            }
                            
                        }
                        
                        // The count is read from FilterResult after Filter runs, so the result
                        // must be filled in by this call before it is read.
                        RoleFilter.Filter(source,addFilter);
                        count = RoleFilter.FilterResult.Count;
                    }
                    break;
                case EFilterType.SelfItemFilter:
                    if (SelfItemFilter != null)
                    {
                        List<MOD_Dynamic_Item> addFilter = new List<MOD_Dynamic_Item>();
                        // Candidates are all items the source holds.
                        addFilter.AddRange(source.AllItem);
                        SelfItemFilter.Filter(source, addFilter);
                        count= SelfItemFilter.FilterResult.Count;
                    }
                    break;
                case EFilterType.SelfTraitFilter:
                    if (SelfTraitFilter != null)
                    {
                        List<MOD_Dynamic_Trait> addFilter = new List<MOD_Dynamic_Trait>();
                        // Missing role data or traits leave the candidate list empty, so the
                        // filter runs on nothing.
                        if (source.Data != null&&source.Data.Traits!=null)
                        {
                            addFilter.AddRange(source.Data.Traits);
                        }

                        SelfTraitFilter.Filter(source, addFilter);
                        count = SelfTraitFilter.FilterResult.Count;
                    }
                    break;
            }
            // The live count goes last, after the configured CompareValue, matching the other
            // CheckCompareResult callers.
            return BattleHelper.CheckCompareResult(CompareType, CompareValue, count);
        }   
    }   
   
}
