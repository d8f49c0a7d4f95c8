/*
 * Defines configurable buff effects for the inspector, one per class, each deriving from
 * BaseBuffOption and overriding OnAction to apply its effect to a role. Some classes also override
 * OnRemove, OnEnable or OnDisable to undo or reapply that effect. Several options resolve their
 * affected roles through the inherited GetTargets, using a target type and extra target data. Dice
 * modifiers, immunity entries and cost-switch entries are stored on the role under buff.SourceKey,
 * so removal finds and strips exactly what the same buff added. The coma option keeps per-role
 * snapshots of a chosen battle action between OnAction and OnRemove so the action can be restored
 * when the coma ends.
 */
using Battlehub.Utils;
using Game;
using LitJson;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using GamePlayEvent;
using Game.SkillData;

namespace MOD
{
    /// <summary>
    /// Deletes a record stored under RecordKey for the running buff; an empty key or a null buff
    /// makes the action do nothing.
    /// </summary>
    [LabelText("移除buff记录")]
    public class Buff_RemoveRecordOption : BaseBuffOption
    {
        [LabelText("记录Key")]
        public string RecordKey;

        /// <summary>
        /// The record is loaded first so DeleteRecord is called only when one exists; target and
        /// paramArgs play no part here.
        /// </summary>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (string.IsNullOrEmpty(RecordKey))
            {
                return;
            }
            if (buff == null)
            {
                return;
            }
            if (RecordHelper.LoadRecord(RecordKey, buff) != null)
            {
                RecordHelper.DeleteRecord(RecordKey, buff);
            }
        }
    }
    /// <summary>
    /// Adds or removes buff BuffId on every role resolved from TargetType and TargetAddData, and
    /// writes a battle log entry per role when a log recorder is available.
    /// </summary>
    [LabelText("buff 变化")]
    public class Buff_BuffChangeOption : BaseBuffOption
    {
        [LabelText("变化类型")]
        public EAddChangeMode ChangeType;
        /// <summary>
        /// Hidden in the inspector when IsSelf is set, yet OnAction still passes BuffId to
        /// RemoveBuff in that case, together with the running buff instance.
        /// </summary>
        [ShowIf("@IsSelf == false")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [LabelText("buff id")]
        public int BuffId;
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        /// <summary>
        /// Only shown for Remove mode; in Add mode OnAction never reads it.
        /// </summary>
        [ShowIf("@ChangeType==EAddChangeMode.Remove")]
        [LabelText("移除自身")]
        public bool IsSelf;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            // Reset by whichever branch runs for each target and later passed to the log as the
            // add/remove flag; it stays false if ChangeType is neither Add nor Remove.
            bool isAdd = false;
            // The role that holds this buff is passed in as target and also becomes the second
            // argument of AddBuff below.
            List<BattleRole> targets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int i = 0; i < targets.Count; i++)
            {
                BattleRole curTarget = targets[i];
                switch (ChangeType)
                {
                    case EAddChangeMode.Add:
                        {
                            isAdd = true;
                            // Each add is awaited before the next target is handled, so targets
                            // change one after another.
                            await BuffHelper.AddBuff(curTarget, target, BuffId);
                        }
                        break;
                    case EAddChangeMode.Remove:
                        {
                            isAdd = false;
                            // removeBuff stays null unless IsSelf is set, in which case the
                            // running buff instance is handed to RemoveBuff along with BuffId.
                            BuffData removeBuff = null;
                            if (IsSelf)
                            {
                                removeBuff = buff;
                            }
                            await BuffHelper.RemoveBuff(curTarget, BuffId, true, removeBuff);
                        }
                        break;
                }
                // Logging is skipped outside battle or when FightContent has no LogRecorder; the
                // buff change itself has already happened by this point.
                if (BattleHelper.IsInBattle
                    && BattleHelper.FightContent.LogRecorder != null)
                {
                    //在战斗中记录buff的变化；
                    LocalizationKeyData buffName = new LocalizationKeyData();
                    bool isShowUI = true;
                    // Name and visibility come from the config for BuffId; with no config the name
                    // stays a fresh empty LocalizationKeyData and isShowUI stays true.
                    BuffTableData buffConfig = Singleton<ResManager>.Instance.BuffFactory.GetConfig(BuffId);
                    if (buffConfig != null)
                    {
                        buffName = buffConfig.Name;
                        isShowUI = buffConfig.IsShowUI;
                    }
                    // A config whose Name is null falls back to the raw id as text, so BuffId 1203
                    // would appear in the log as "1203".
                    if (buffName == null)
                    {
                        buffName = new LocalizationGlobalKeyData() { InputText = BuffId.ToString() };
                    }
                    // Buffs whose config sets IsShowUI to false are still added or removed, only
                    // the log entry is left out.
                    if (isShowUI)
                    {
                        BattleSkillEffectLogData effectLogData = new BattleSkillEffectLogData();
                        effectLogData.LogType = EBattleLogType.Buff;
                        effectLogData.EffectType = EBattleLogEffectType.BuffChange;
                        // The entry's BuffId is the id of the buff running this option, while the
                        // displayed name is looked up from BuffId.
                        effectLogData.BuffId = buff.Id;
                        BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(effectLogData, curTarget, isAdd, buffName);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Adds or removes extra reward or penalty dice on resolved targets, with AddType choosing
    /// which dice pools are affected; every entry is keyed by buff.SourceKey so OnRemove can take
    /// it back.
    /// </summary>
    [LabelText("奖励惩罚骰修改")]
    public class Buff_RewardAndPunishDiceOption : BaseBuffOption
    {
        /// <summary>
        /// Reward and Punish decide the sign of the count; the Temp variants pass isTemp as true to
        /// the dice calls.
        /// </summary>
        public enum EDiceType
        {
            [LabelText("奖励骰")]
            Reward,
            [LabelText("惩罚骰")]
            Punish,
            [LabelText("临时奖励骰")]
            TempReward,
            [LabelText("临时惩罚骰")]
            TempPunish,
        }
        /// <summary>
        /// Scope of the change: generic pools, all attributes, all skills, listed attributes,
        /// listed skills, listed extra attributes, or the custom pool only.
        /// </summary>
        public enum EDiceAddType
        {
            [LabelText("通用奖惩骰")]
            All,
            [LabelText("所有属性奖惩骰")]
            AllAttr,
            [LabelText("所有技能奖惩骰")]
            AllSkill,
            [LabelText("指定属性奖惩骰")]
            SpecificAttr,
            [LabelText("指定技能奖惩骰")]
            SpecificSkill,
            [LabelText("指定额外属性奖惩骰")]
            SpecificExtraAttr,
            [LabelText("自定义技能的奖惩骰")]
            CustomSkill,
        }
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        [LabelText("变化类型")]
        public EAddChangeMode ChangeType;
        [LabelText("骰子类型")]
        public EDiceType DiceType;
        /// <summary>
        /// Hidden when GetByNotActionEnemy is set, because the count then comes from the battle
        /// state instead.
        /// </summary>
        [ShowIf("@GetByNotActionEnemy == false")]
        [LabelText("变化数量")]
        //一定要配全配，不能为0。
        public int DiceCount;//按绝对值使用，惩罚骰时自动取负值
        /// <summary>
        /// When set and a battle is running, the count becomes the number of opposing roles in the
        /// action sequence that still hold a chosen skill or magic; outside battle DiceCount is
        /// used.
        /// </summary>
        [LabelText("依据尚未进行行动的敌人数量确定")]
        public bool GetByNotActionEnemy;
        [LabelText("奖惩骰限制")]
        public EDiceAddType AddType;
        [ShowIf("@AddType == EDiceAddType.SpecificAttr")]
        [LabelText("基础属性")]
        public List<EHeroAttribute> Attributes = new List<EHeroAttribute>();
        [ShowIf("@AddType == EDiceAddType.SpecificSkill")]
        [LabelText("技能")]
        public List<EExploreSkill> Skills = new List<EExploreSkill>();
        [ShowIf("@AddType == EDiceAddType.SpecificExtraAttr")]
        [LabelText("额外属性")]
        public List<ERoleExtraAttribute> ExtraAttrs = new List<ERoleExtraAttribute>();
        /// <summary>
        /// Works in three steps: compute a signed count, return early if it is zero, then apply the
        /// add or remove to each target for the chosen AddType.
        /// </summary>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (buff == null)
            {
                return;
            }
            // TempReward gives isTemp true and isPunish false; TempPunish gives both true; Punish
            // gives only isPunish.
            bool isTemp = DiceType == EDiceType.TempPunish || DiceType == EDiceType.TempReward;
            bool isPunish = DiceType == EDiceType.Punish || DiceType == EDiceType.TempPunish;
            int count = DiceCount;
            if (GetByNotActionEnemy && BattleHelper.IsInBattle)
            {
                int notActionCount = 0;
                for (int i = 0; i < BattleHelper.FightContent.SequenceList.Count; i++)
                {
                    BattleRole battleRole = BattleHelper.FightContent.SequenceList[i];
                    // A role counts when its IsAlly differs from the buff holder's and its current
                    // behaviour has a battle skill or magic selected; for example three enemies,
                    // two with a chosen skill and one idle, give a count of 2.
                    if (battleRole.IsAlly != target.IsAlly
                        && battleRole.CurrentBehaviourData != null)
                    {
                        if (battleRole.CurrentBehaviourData.BattleSkillData != null
                            || battleRole.CurrentBehaviourData.MagicData != null)
                        {
                            notActionCount++;
                        }
                    }
                }
                count = notActionCount;
            }
            // The sign comes only from DiceType: DiceCount -2 with Reward becomes +2, and
            // DiceCount 3 with TempPunish becomes -3.
            if (isPunish)
            {
                count = -Mathf.Abs(count);
            }
            else
            {
                count = Mathf.Abs(count);
            }
            // A zero count returns before any target is touched, which also skips the Remove
            // branches below, since they sit after this check.
            if (count == 0)
            {
                return;
            }
            // SourceKey tags each dice entry so the Remove branches here and OnRemove delete only
            // the entries this buff added.
            string dataKey = buff.SourceKey;
            List<BattleRole> targets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int k = 0; k < targets.Count; k++)
            {
                BattleRole sceneTarget = targets[k];
                switch (AddType)
                {
                    // All covers the Attr, Skill and Custom pools plus the CurrentSan and Dodge
                    // extra-attribute dice; the Remove branch clears the same five by key.
                    case EDiceAddType.All:
                        {
                            if (ChangeType == EAddChangeMode.Add)
                            {
                                sceneTarget.Data.AddExDice(EDiceValueType.Attr, count, isTemp, dataKey);
                                sceneTarget.Data.AddExDice(EDiceValueType.Skill, count, isTemp, dataKey);
                                sceneTarget.Data.AddExDice(EDiceValueType.Custom, count, isTemp, dataKey);
                                sceneTarget.Data.AddExtraAttrExDice(ERoleExtraAttribute.CurrentSan, count, isTemp, dataKey);
                                sceneTarget.Data.AddExtraAttrExDice(ERoleExtraAttribute.Dodge, count, isTemp, dataKey);
                            }
                            else if (ChangeType == EAddChangeMode.Remove)
                            {
                                sceneTarget.Data.RemoveExDice(EDiceValueType.Attr, dataKey);
                                sceneTarget.Data.RemoveExDice(EDiceValueType.Skill, dataKey);
                                sceneTarget.Data.RemoveExDice(EDiceValueType.Custom, dataKey);
                                sceneTarget.Data.RemoveExtraAttrExDice(ERoleExtraAttribute.CurrentSan, dataKey);
                                sceneTarget.Data.RemoveExtraAttrExDice(ERoleExtraAttribute.Dodge, dataKey);
                            }
                        }
                        break;
                    case EDiceAddType.AllAttr:
                        {
                            if (ChangeType == EAddChangeMode.Add)
                            {
                                sceneTarget.Data.AddExDice(EDiceValueType.Attr, count, isTemp, dataKey);
                            }
                            else if (ChangeType == EAddChangeMode.Remove)
                            {
                                sceneTarget.Data.RemoveExDice(EDiceValueType.Attr, dataKey);
                            }
                        }
                        break;
                    case EDiceAddType.AllSkill:
                        {
                            if (ChangeType == EAddChangeMode.Add)
                            {
                                sceneTarget.Data.AddExDice(EDiceValueType.Skill, count, isTemp, dataKey);
                            }
                            else if (ChangeType == EAddChangeMode.Remove)
                            {
                                sceneTarget.Data.RemoveExDice(EDiceValueType.Skill, dataKey);
                            }
                        }
                        break;
                    // Entries equal to None are skipped; every other listed attribute is read from
                    // the target's AttrDict and changed there directly.
                    case EDiceAddType.SpecificAttr:
                        for (int i = 0; i < Attributes.Count; i++)
                        {
                            EHeroAttribute o = Attributes[i];
                            if (o is EHeroAttribute.None)
                            {
                                continue;
                            }
                            DiceVariableData s = sceneTarget.Data.Attribute.AttrDict[o];
                            if (ChangeType == EAddChangeMode.Add)
                            {
                                // The per-value AddDice takes isTemp first and the count second,
                                // the reverse order of AddExDice on the role data.
                                s.AddDice(isTemp, count, dataKey);
                            }
                            else if (ChangeType == EAddChangeMode.Remove)
                            {
                                s.RemoveDice(dataKey);
                            }
                        }
                        break;
                    // Each listed skill is looked up in the target's RoleSkills by SkillType; a
                    // role without that skill is skipped rather than given new dice.
                    case EDiceAddType.SpecificSkill:
                        for (int i = 0; i < Skills.Count; i++)
                        {
                            if (Skills[i] is EExploreSkill.None)
                            {
                                continue;
                            }
                            RoleSkill exploreSkill = sceneTarget.Data.RoleSkills.Find(o => o.SkillType == Skills[i]);
                            if (exploreSkill == null)
                            {
                                continue;
                            }
                            DiceVariableData skillData = exploreSkill.SkillValue;
                            if (ChangeType == EAddChangeMode.Add)
                            {
                                skillData.AddDice(isTemp, count, dataKey);
                            }
                            else if (ChangeType == EAddChangeMode.Remove)
                            {
                                skillData.RemoveDice(dataKey);
                            }
                        }
                        break;
                    // Listed extra attributes go through the role-level extra-attribute dice
                    // calls, with None entries skipped.
                    case EDiceAddType.SpecificExtraAttr:
                        for (int i = 0; i < ExtraAttrs.Count; i++)
                        {
                            if (ExtraAttrs[i] is ERoleExtraAttribute.None)
                            {
                                continue;
                            }
                            if (ChangeType == EAddChangeMode.Add)
                            {
                                sceneTarget.Data.AddExtraAttrExDice(ExtraAttrs[i], count, isTemp, dataKey);
                            }
                            else if (ChangeType == EAddChangeMode.Remove)
                            {
                                sceneTarget.Data.RemoveExtraAttrExDice(ExtraAttrs[i], dataKey);
                            }
                        }
                        break;
                    // CustomSkill touches only the Custom pool, which the All case also covers.
                    case EDiceAddType.CustomSkill:
                        {
                            if (ChangeType == EAddChangeMode.Add)
                            {
                                sceneTarget.Data.AddExDice(EDiceValueType.Custom, count, isTemp, dataKey);
                            }
                            else if (ChangeType == EAddChangeMode.Remove)
                            {
                                sceneTarget.Data.RemoveExDice(EDiceValueType.Custom, dataKey);
                            }
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Mirrors the Remove branches for the configured AddType whatever ChangeType and DiceType
        /// are, stripping every entry keyed by SourceKey; targets are resolved again at removal
        /// time through GetTargets.
        /// </summary>
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if (buff == null)
            {
                return;
            }
            string dataKey = buff.SourceKey;
            List<BattleRole> targets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int k = 0; k < targets.Count; k++)
            {
                BattleRole sceneTarget = targets[k];
                switch (AddType)
                {
                    case EDiceAddType.All:
                        {
                            sceneTarget.Data.RemoveExDice(EDiceValueType.Attr, dataKey);
                            sceneTarget.Data.RemoveExDice(EDiceValueType.Skill, dataKey);
                            sceneTarget.Data.RemoveExDice(EDiceValueType.Custom, dataKey);
                            sceneTarget.Data.RemoveExtraAttrExDice(ERoleExtraAttribute.CurrentSan, dataKey);
                            sceneTarget.Data.RemoveExtraAttrExDice(ERoleExtraAttribute.Dodge, dataKey);
                        }
                        break;
                    case EDiceAddType.AllAttr:
                        {
                            sceneTarget.Data.RemoveExDice(EDiceValueType.Attr, dataKey);
                        }
                        break;
                    case EDiceAddType.AllSkill:
                        {
                            sceneTarget.Data.RemoveExDice(EDiceValueType.Skill, dataKey);
                        }
                        break;
                    // The attribute and skill lists are walked again with the same None filter and
                    // skill lookup that OnAction uses, so the same values are cleared.
                    case EDiceAddType.SpecificAttr:
                        for (int i = 0; i < Attributes.Count; i++)
                        {
                            if (Attributes[i] is EHeroAttribute.None)
                            {
                                continue;
                            }
                            DiceVariableData s = sceneTarget.Data.Attribute.AttrDict[Attributes[i]];
                            s.RemoveDice(dataKey);
                        }
                        break;
                    case EDiceAddType.SpecificSkill:
                        for (int i = 0; i < Skills.Count; i++)
                        {
                            if (Skills[i] is EExploreSkill.None)
                            {
                                continue;
                            }
                            RoleSkill exploreSkill = sceneTarget.Data.RoleSkills.Find(o => o.SkillType == Skills[i]);
                            if (exploreSkill == null)
                            {
                                continue;
                            }
                            DiceVariableData skillData = exploreSkill.SkillValue;
                            skillData.RemoveDice(dataKey);
                        }
                        break;
                    case EDiceAddType.SpecificExtraAttr:
                        for (int i = 0; i < ExtraAttrs.Count; i++)
                        {
                            if (ExtraAttrs[i] is ERoleExtraAttribute.None)
                            {
                                continue;
                            }
                            sceneTarget.Data.RemoveExtraAttrExDice(ExtraAttrs[i], dataKey);
                        }
                        break;
                    case EDiceAddType.CustomSkill:
                        {
                            sceneTarget.Data.RemoveExDice(EDiceValueType.Custom, dataKey);
                        }
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Registers the configured buff immunity on the holder under SourceKey while the buff is
    /// active, and deletes that key from the role's ImmuneBuffData on removal.
    /// </summary>
    [LabelText("免疫Buff效果")]
    public class Buff_ImmuneBuffOption : BaseBuffOption
    {
        public ImmunBuffData Data = new ImmunBuffData();

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            // buff.SourceKey is read with no null check, so a buff instance is required here.
            await BuffHelper.ActiveImmunizationBuff(target, buff.SourceKey, Data);
        }
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            target.Data.ImmuneBuffData.Remove(buff.SourceKey);
        }
    }
    /// <summary>
    /// Registers a damage-type immunity under SourceKey; OnEnable and OnDisable forward to OnAction
    /// and OnRemove, so the entry exists only while the buff is both present and enabled.
    /// </summary>
    [LabelText("免疫伤害类型效果")]
    public class Buff_ImmuneDamageOption : BaseBuffOption
    {
        public ImmunDamageData Data = new ImmunDamageData();

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            // ActiveImmunizationDamageType is called without await, so this method adds no wait of
            // its own.
            BuffHelper.ActiveImmunizationDamageType(target, buff.SourceKey, Data);
        }
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            target.Data.ImmuneDamageData.Remove(buff.SourceKey);
        }

        /// <summary>
        /// Re-running OnAction on enable writes the entry back under the same SourceKey after
        /// OnDisable removed it.
        /// </summary>
        public override async Task OnEnable(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            await OnAction(buff, target, paramArgs);
        }

        public override async Task OnDisable(BuffData buff, BattleRole target)
        {
            await OnRemove(buff, target);
        }
    }
    /// <summary>
    /// Registers a spell cost conversion on the holder under SourceKey, and removes that key from
    /// the role's SwitchCostData on removal.
    /// </summary>
    [LabelText("法术消耗转换")]
    public class Buff_MagicCostChangeOption : BaseBuffOption
    {
        public SwitchCostData Data = new SwitchCostData();

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            BuffHelper.ActiveSwitchCost(target, buff.SourceKey, Data);
        }
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            target.Data.SwitchCostData.Remove(buff.SourceKey);
        }
    }
    /// <summary>
    /// Changes the layer count of either the running buff or buff BuffId on resolved targets, by a
    /// relative amount or to a fixed layer.
    /// </summary>
    [LabelText("修改Buff层数")]
    public class Buff_BuffLayerOption : BaseBuffOption
    {
        [LabelText("修改当前buff")]
        public bool IsSelf;
        /// <summary>
        /// Target settings are hidden when IsSelf is set, because only the running buff on its
        /// holder is then changed.
        /// </summary>
        [ShowIf("@IsSelf == false")]
        [LabelText("生效目标")]
        public EBuffOptionTargetType TargetType;
        [ShowIf("@IsSelf == false")]
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        [ShowIf("@IsSelf == false")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public int BuffId;
        /// <summary>
        /// Gives the relative change via GetValue; hidden when ChangeToSpecLayer is set, since a
        /// fixed layer is used instead.
        /// </summary>
        [ShowIf("@ChangeToSpecLayer == false")]
        [LabelText("层数变化配置")]
        public MODValue LayerCount = new MODValue();
        [LabelText("变化到指定层数")]
        public bool ChangeToSpecLayer;
        [ShowIf("@ChangeToSpecLayer == true")]
        [LabelText("指定层数")]
        public int SpecLayer;
        /// <summary>
        /// Passed straight through as the last argument of ChangeLayer in every branch.
        /// </summary>
        [LabelText("添加buff的第一个回合不生效")]
        public bool IgnoreLayerChangeOnFirstRound;
        /// <summary>
        /// Both the self and target branches turn a fixed layer into a delta, because ChangeLayer
        /// takes a change amount rather than an absolute layer.
        /// </summary>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (IsSelf)
            {
                if (ChangeToSpecLayer)
                {
                    // SpecLayer of zero or less changes nothing; otherwise a buff at layer 5 with
                    // SpecLayer 2 receives ChangeLayer(-3).
                    if (SpecLayer > 0)
                    {
                        int curLayer = buff.CurLayer;
                        int layerChange = SpecLayer - curLayer;
                        await buff.ChangeLayer(target, layerChange, false, IgnoreLayerChangeOnFirstRound);
                    }
                }
                else
                {
                    await buff.ChangeLayer(target, LayerCount.GetValue(), false, IgnoreLayerChangeOnFirstRound);
                }
            }
            else
            {
                // For each resolved target the buff with BuffId is looked up, and roles that lack
                // it are skipped.
                List<BattleRole> targets = GetTargets(buff, target, TargetType, TargetAddData);
                for (int i = 0; i < targets.Count; i++)
                {
                    BattleRole curTarget = targets[i];
                    BuffData addBuff = BuffHelper.GetBuff(curTarget, BuffId);
                    if (addBuff != null)
                    {
                        if (ChangeToSpecLayer)
                        {
                            if (SpecLayer > 0)
                            {
                                int curLayer = addBuff.CurLayer;
                                int layerChange = SpecLayer - curLayer;
                                await addBuff.ChangeLayer(curTarget, layerChange, false, IgnoreLayerChangeOnFirstRound);
                            }
                        }
                        else
                        {
                            // LayerCount.GetValue is called once per target here, so every target
                            // gets its own evaluation of the value.
                            await addBuff.ChangeLayer(curTarget, LayerCount.GetValue(), false, IgnoreLayerChangeOnFirstRound);
                        }
                    }
                }

            }
        }
    }
    /// <summary>
    /// Shows the configured number on the holder's HUD at its model transform, passing IsHit
    /// through unchanged.
    /// </summary>
    public class Buff_ShowHUDAttValueOption : BaseBuffOption
    {
        [LabelText("显示的数字")]
        public int Value;
        public bool IsHit;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            target.Model.Hud.ShowHudNum(Value, target.Model.transform, IsHit);
        }
    }
    [LabelText("昏迷")]
    public class Buff_ComaBuff : BaseBuffOption
    {
        //记录自己被眩晕前的数据；
        [ES3NonSerializable]
        private List<ComaRecordData> _comaRecordList = new List<ComaRecordData>();
        /// <summary>
        /// Copies of the behaviour, battle skill and magic a role had selected; SourceRole comes
        /// from the base record type and identifies the role.
        /// </summary>
        [ES3NonSerializable]
        public class ComaRecordData : BuffOptionRecordBaseData
        {
            public BattleActiveBehaviorData OldBehaviourData;
            public BattleSkillData OldBattleSkillData;
            public MagicSkillData OldMagicSkillData;
        }
        /// <summary>
        /// Acts only on a role with no abnormal state: it always sets Coma, and during the battle's
        /// action stage, while the panel is not in ActionPerform, it also cancels the role's chosen
        /// action.
        /// </summary>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (target.Data.AbnormalState == EAbnormalState.None)
            {
                target.Data.AbnormalState = EAbnormalState.Coma;
                if (BattleHelper.IsInBattle)
                {
                    if (BattleHelper.FightContent.CurrentPhase == EFightPhase.ActionStage)
                    {
                        if (PrefabSingleton<UIBattlePanel>.Instance.ShowType != UIBattlePanel.EShowType.ActionPerform)
                        {
                            // A snapshot is taken only for a role that is not the scene hero, not
                            // a partner, not an ally with CanControlAI set, and that has a skill
                            // or magic selected.
                            if (BattleHelper.SceneHeroInfo != target
                            && target.Data.RoleType != ERoleType.Partner
                            && !(target.Data.CanControlAI && target.IsAlly)
                            && target.CurrentBehaviourData != null
                            && (target.CurrentBehaviourData.BattleSkillData != null
                            || target.CurrentBehaviourData.MagicData != null))
                            {
                                // One record is kept per role, and a later coma on the same role
                                // overwrites the existing record's fields.
                                ComaRecordData data = _comaRecordList.Find(o => o.SourceRole == target);
                                if (data == null)
                                {
                                    ComaRecordData createData = new ComaRecordData();
                                    createData.SourceRole = target;
                                    _comaRecordList.Add(createData);
                                    data = createData;
                                }
                                // Copies are taken before the Clear call below, which acts on the
                                // live CurrentBehaviourData.
                                data.OldBehaviourData = BattleHelper.CopyBattleBehaviorData(target.CurrentBehaviourData);
                                if (target.CurrentBehaviourData.BattleSkillData != null)
                                {
                                    data.OldBattleSkillData = BattleHelper.CopyBattleSkillData(target.CurrentBehaviourData.BattleSkillData);
                                }
                                if (target.CurrentBehaviourData.MagicData != null)
                                {
                                    data.OldMagicSkillData = BattleHelper.CopyMagicSkillData(target.CurrentBehaviourData.MagicData);
                                }
                            }
                            // For every role that reaches this point, snapshot or not, the action
                            // is cleared, the skill icons and action order refresh, and selection
                            // is marked finished.
                            if (target.CurrentBehaviourData != null)
                            {
                                await target.CurrentBehaviourData.Clear();
                            }
                            await PrefabSingleton<UIBattlePanel>.Instance.UpdateSkillIconAndActionOrder();
                            target.IsActionSelectionFinish = true;
                            await PrefabSingleton<UIBattlePanel>.Instance.UpdateRoleActionOnComaEffect(target);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// AbnormalState is reset only if it is still Coma, so a different abnormal state set later
        /// is left alone.
        /// </summary>
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if (target.Data.AbnormalState == EAbnormalState.Coma)
            {
                target.Data.AbnormalState = EAbnormalState.None;
            }
            if (BattleHelper.IsInBattle)
            {
                if (BattleHelper.FightContent.CurrentPhase == EFightPhase.ActionStage)
                {
                    if (PrefabSingleton<UIBattlePanel>.Instance.ShowType != UIBattlePanel.EShowType.ActionPerform)
                    {
                        // For the same roles that can be snapshotted, any stored action is rebuilt
                        // and the record removed; the scene hero, partners and controllable allies
                        // instead get IsActionSelectionFinish set false.
                        if (BattleHelper.SceneHeroInfo != target && target.Data.RoleType != ERoleType.Partner
                            && !(target.Data.CanControlAI && target.IsAlly))
                        {
                            ComaRecordData record = _comaRecordList.Find(o => o.SourceRole == target);
                            if (record != null)
                            {
                                if (record.OldBehaviourData != null)
                                {
                                    // A fresh copy of the snapshot becomes the live behaviour, so
                                    // the stored record itself is never handed out or changed.
                                    target.CurrentBehaviourData = BattleHelper.CopyBattleBehaviorData(record.OldBehaviourData);
                                    if (record.OldBattleSkillData != null)
                                    {
                                        await target.CurrentBehaviourData.EquipSkill(record.OldBattleSkillData);
                                    }
                                    if (record.OldMagicSkillData != null)
                                    {
                                        await target.CurrentBehaviourData.EquipMagic(record.OldMagicSkillData);
                                    }
                                    // The old target list is appended after the skill and magic
                                    // are equipped again.
                                    target.CurrentBehaviourData.Targets.AddRange(record.OldBehaviourData.Targets);
                                }
                                // The record is dropped even when it held no behaviour, so the
                                // next coma on this role starts a new snapshot.
                                _comaRecordList.Remove(record);
                            }
                            target.IsActionSelectionFinish = true;
                            await PrefabSingleton<UIBattlePanel>.Instance.UpdateSkillIconAndActionOrder();
                        }
                        else
                        {
                            target.IsActionSelectionFinish = false;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Puts one penalty die on every attribute and skill not listed as an exception, plus the
    /// Custom pool and the CurrentSan and Dodge extra attributes, all keyed by buff.SourceKey.
    /// </summary>
    [LabelText("骨折")]
    public class Buff_FractureBuff : BaseBuffOption
    {
        [LabelText("不受影响的属性")]
        public List<EHeroAttribute> ExceptAttrs = new List<EHeroAttribute>();
        [LabelText("不受影响的技能")]
        public List<EExploreSkill> ExceptSkills = new List<EExploreSkill>();
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (target == null)
            {
                return;
            }
            if (target.Data == null)
            {
                return;
            }
            if (target.Data.Attribute != null)
            {
                foreach (var item in target.Data.Attribute.AttrDict)
                {
                    // A null exception list counts as no exceptions.
                    if (ExceptAttrs == null || !ExceptAttrs.Contains(item.Key))
                    {
                        item.Value.AddDice(false, -1, buff.SourceKey);
                    }
                }
            }
            // Skills use the same rule as attributes: anything not in ExceptSkills receives the
            // penalty.
            for (int i = 0; i < target.Data.RoleSkills.Count; i++)
            {
                RoleSkill item = target.Data.RoleSkills[i];
                if (ExceptSkills == null || !ExceptSkills.Contains(item.SkillType))
                {
                    item.SkillValue.AddDice(false, -1, buff.SourceKey);
                }
            }
            // The Custom pool and the CurrentSan and Dodge dice take the penalty whatever the
            // exception lists hold.
            target.Data.AddExDice(EDiceValueType.Custom, -1, false, buff.SourceKey);
            target.Data.AddExtraAttrExDice(ERoleExtraAttribute.CurrentSan, -1, false, buff.SourceKey);
            target.Data.AddExtraAttrExDice(ERoleExtraAttribute.Dodge, -1, false, buff.SourceKey);
        }
        /// <summary>
        /// A null target returns silently; a target whose Data is null logs an error first;
        /// otherwise every dice entry under SourceKey is removed from the generic pools and the
        /// CurrentSan and Dodge extra attributes.
        /// </summary>
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if (target != null && target.Data == null)
            {
                Debug.LogError("人物数据丢失");
                return;
            }
            if (target == null)
            {
                return;
            }
            target.Data.RemoveExDice(EDiceValueType.Attr, buff.SourceKey);
            target.Data.RemoveExDice(EDiceValueType.Skill, buff.SourceKey);
            target.Data.RemoveExDice(EDiceValueType.Custom, buff.SourceKey);
            target.Data.RemoveExtraAttrExDice(ERoleExtraAttribute.CurrentSan, buff.SourceKey);
            target.Data.RemoveExtraAttrExDice(ERoleExtraAttribute.Dodge, buff.SourceKey);
            target.Data.RemoveExDice(EDiceValueType.Custom, buff.SourceKey);
        }
        /// <summary>
        /// Same steps as OnAction, but the size of the penalty can scale with the buff's layer.
        /// </summary>
        public override async Task OnEnable(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (target != null && target.Data == null)
            {
                Debug.LogError("人物数据丢失");
                return;
            }
            if (target == null)
            {
                return;
            }
            // Only when this buff's Id equals GameConstants.FRACTURE_BUFF_ID does the penalty
            // equal CurLayer, so a three-layer fracture gives -3 on each value; any other buff
            // uses 1.
            int penalty = 1;
            if (buff != null && buff.Id == GameConstants.FRACTURE_BUFF_ID)
            {
                penalty = buff.CurLayer;
            }
            if (target.Data.Attribute != null)
            {
                foreach (var item in target.Data.Attribute.AttrDict)
                {
                    if (ExceptAttrs == null || !ExceptAttrs.Contains(item.Key))
                    {
                        item.Value.AddDice(false, -penalty, buff.SourceKey);
                    }
                }
            }
            for (int i = 0; i < target.Data.RoleSkills.Count; i++)
            {
                RoleSkill item = target.Data.RoleSkills[i];
                if (ExceptSkills == null || !ExceptSkills.Contains(item.SkillType))
                {
                    item.SkillValue.AddDice(false, -penalty, buff.SourceKey);
                }
            }
            target.Data.AddExDice(EDiceValueType.Custom, -penalty, false, buff.SourceKey);
            target.Data.AddExtraAttrExDice(ERoleExtraAttribute.CurrentSan, -penalty, false, buff.SourceKey);
            target.Data.AddExtraAttrExDice(ERoleExtraAttribute.Dodge, -penalty, false, buff.SourceKey);
        }

        /// <summary>
        /// Delegates to OnRemove, so disabling clears all entries under the key and a later
        /// OnEnable builds them again from the current layer.
        /// </summary>
        public override async Task OnDisable(BuffData buff, BattleRole target)
        {
            await OnRemove(buff, target);
        }
    }
}
