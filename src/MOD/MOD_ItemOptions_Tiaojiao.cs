/*
 * Defines item-effect options used by the training content. Each class extends ItemBaseOption and
 * overrides Run (or Enter) to apply one effect when an item fires: changing life state and HP,
 * registering or removing modifiers under the item's SourceKey, rewriting the outcome of whichever
 * dice panel is open, buffs, revival, extra attacks, growth rolls, effect playback, cancelling
 * actions, unequipping, raising max values, branching and buff layers. Modifiers stored under
 * item.SourceKey can be taken off by a matching option with the remove flag set. Item_GrowUpCheck
 * and Item_CheckOption hold nested ItemBaseOption instances and call their Enter, so options can
 * be composed into trees.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using Game;
using UnityEngine;
using MOD;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using Random = UnityEngine.Random;


/// <summary>
/// 调教内容专用道具效果
/// </summary>
namespace MOD
{
    /// <summary>
    /// 改变生命状态
    /// </summary>
    [LabelText("改变生命状态")]
    public class Item_ChangeLifeState : ItemBaseOption
    {
        /// <summary>
        /// 生命状态
        /// </summary>
        [LabelText("生命状态")]
        public ELifeState LifeState;
        /// <summary>
        /// 重伤或死亡时是否添加骨折
        /// </summary>
        [LabelText("重伤或死亡时是否添加骨折")]
        public bool EnableFracture = true;
        /// <summary>
        /// Does nothing when there is no target or the target is already in the requested state.
        /// Otherwise it applies the new state through SetLiftState, passing EnableFracture, and
        /// then adjusts HP for two transitions: Death to SevereWound, and any non-Healthy state to
        /// Healthy.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if (target != null)
            {
                // The old state must be read before SetLiftState runs, because both HP branches
                // below depend on the old-to-new transition and not only on the new state.
                ELifeState preState = target.Data.LifeState;
                // Because of this early return, a Healthy target set to Healthy again gets no HP
                // top-up.
                if (preState == LifeState)
                {
                    return;
                }
                await target.SetLiftState(LifeState, false, EnableFracture);
                if (preState == ELifeState.Death && LifeState == ELifeState.SevereWound)
                {
                    // 死亡状态恢复到重伤则将HP归1
                    await target.Data.ChangeAttr(true, new ChangeAttrData(ERoleExtraAttribute.CurrentHp, "1"));
                }
                if (preState != ELifeState.Healthy && LifeState == ELifeState.Healthy)
                {
                    // 状态回到健康则恢复HP到满
                    int curHp = target.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
                    int maxHp = target.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp);
                    // Missing HP is topped up as a change equal to the deficit, e.g. max 40 and
                    // current 12 gives 28.
                    int hp = maxHp - curHp;
                    // Skips the change when HP is already at or above max, so no zero or negative
                    // change and no animation is sent.
                    if (hp > 0)
                        await target.Data.ChangeAttr(true, new ChangeAttrData(ERoleExtraAttribute.CurrentHp, hp + ""), playAnim: true, source: source);
                }

            }
        }
    }
    /// <summary>
    /// 修改道具的连续攻击次数
    /// </summary>
    [LabelText("修改道具的连续攻击次数")]
    public class Item_ChangeAttackCount : ItemBaseOption
    {
        /// <summary>
        /// Only shown in the inspector, and only read, when adding.
        /// </summary>
        [ShowIf("@IsRemove == false")]
        [LabelText("次数")]
        public int Count;
        /// <summary>
        /// 是否移除
        /// </summary>
        [LabelText("是否移除")]
        public bool IsRemove;
        /// <summary>
        /// Each item contributes one entry to the item's ExtraContinuousAttackCount, keyed by its
        /// own SourceKey, so a second instance of this option with IsRemove set takes off exactly
        /// that entry. A null item makes the option do nothing.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if (item != null)
            {
                if (IsRemove)
                {
                    item.ExtraContinuousAttackCount.Remove(item.SourceKey);
                }
                else
                    item.ExtraContinuousAttackCount.Add(item.SourceKey, Count);
            }
        }
    }
    /// <summary>
    /// 改变战斗Roll点结果
    /// </summary>
    [LabelText("改变战斗Roll点结果")]
    public class Item_ChangeBattleDiceResult : ItemBaseOption
    {
        /// <summary>
        /// 改变类型（添加或移除）
        /// </summary>
        [LabelText("改变方式")]
        public EAddChangeMode ChangeType;
        /// <summary>
        /// 是否允许同一道具同时添加多个
        /// </summary>
        [LabelText("是否重复添加")]
        public bool IsRepeat;
        /// <summary>
        /// 固定roll点结果设置
        /// </summary>
        [LabelText("固定结果设置")]
        public List<FixedDiceResultData.FixedResultElement> Elements = new List<FixedDiceResultData.FixedResultElement>();
        /// <summary>
        /// Acts on the item user (source), not on the target. In Add mode the configured Elements
        /// are registered under the item's SourceKey. In Remove mode the entry with that key is
        /// taken off.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if (source != null && source != null)
            {
                switch (ChangeType)
                {
                    case EAddChangeMode.Add:
                        {
                            // When IsRepeat is true, canAdd stays true and the add is
                            // unconditional.
                            bool canAdd = true;
                            if (!IsRepeat)
                            {
                                // When repeats are not allowed, the add is blocked if
                                // FixedDiceResults or its Records are null, because canAdd is only
                                // reset to true once both exist.
                                canAdd = false;
                                var data = source.Data.FixedDiceResults;
                                if (data != null && data.Records != null)
                                {
                                    canAdd = true;
                                    // Linear scan. For example, with records keyed A and B and
                                    // this item keyed B, the scan stops at the second record and
                                    // nothing is added.
                                    for (int i = 0; i < data.Records.Count; i++)
                                    {
                                        if (data.Records[i].SourceKey == item.SourceKey)
                                        {
                                            canAdd = false;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (canAdd)
                            {
                                source.Data.FixedDiceResults.Add(item.SourceKey, Elements);
                            }
                            break;
                        }
                    case EAddChangeMode.Remove:
                        {
                            source.Data.FixedDiceResults.Remove(item.SourceKey);
                            break;
                        }
                }
            }
        }
    }
    /// <summary>
    /// 改变探索时Roll点结果
    /// </summary>
    [LabelText("修改探索时Roll点结果")]
    public class Item_ChangeExploreDiceResult : ItemBaseOption
    {
        /// <summary>
        /// roll点结果
        /// </summary>
        [LabelText("目标结果")]
        public EDiceResult ChangeReult;
        /// <summary>
        /// 是否针对固定结果技能生效
        /// </summary>
        [LabelText("是否针对固定技能生效")]
        public bool IsSetTarSkill;
        /// <summary>
        /// 是否同时修改目标对抗结果
        /// </summary>
        [ShowIf("@IsSetTarSkill == true")]
        [LabelText("是否同时修改对应目标的对抗结果")]
        public bool SaveToCombat;
        /// <summary>
        /// 设置对抗结果
        /// </summary>
        [ShowIf("@SaveToCombat == true")]
        [LabelText("设置技能对抗结果")]
        public bool SetTarSkillReult;
        /// <summary>
        /// 检测的属性
        /// </summary>
        [ShowIf("@CheckSkillId == EExploreSkill.None && CheckExtraId == ERoleExtraAttribute.None && IsSetTarSkill")]
        [LabelText("属性点检测")]
        public EHeroAttribute CheckAttr;
        /// <summary>
        /// 检测的技能
        /// </summary>
        [ShowIf("@CheckAttr == EHeroAttribute.None && CheckExtraId == ERoleExtraAttribute.None && IsSetTarSkill")]
        [LabelText("技能检测Id")]
        public GamePlayEvent.EExploreSkill CheckSkillId;
        /// <summary>
        /// 额外属性
        /// </summary>
        [ShowIf("@CheckAttr == EHeroAttribute.None && CheckSkillId == EExploreSkill.None && IsSetTarSkill")]
        [LabelText("额外属性")]
        public ERoleExtraAttribute CheckExtraId;
        /// <summary>
        /// Without IsSetTarSkill, rewrites the result of whichever dice panel is open: the single
        /// panel through SetDicePanelReult, or the source's row on the multiple panel. With
        /// IsSetTarSkill, it first requires the pending roll to match the configured skill,
        /// attribute or extra attribute. The single panel is checked first, so if both panels
        /// report open, only the single panel is changed. If neither is open, nothing happens.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if (!IsSetTarSkill)
            {
                if (PrefabSingleton<UIDicePanel>.Instance.IsOpen)
                {
                    SetDicePanelReult();
                }
                else if (PrefabSingleton<UIMultipleDicePanel>.Instance.IsOpen)
                {
                    PrefabSingleton<UIMultipleDicePanel>.Instance.ChangeRoleResult(source, ChangeReult);
                }
            }
            else
            {
                if (PrefabSingleton<UIDicePanel>.Instance.IsOpen)
                {
                    // Leaves the roll untouched when the panel's current check is not the
                    // configured one.
                    if (!PrefabSingleton<UIDicePanel>.Instance.CheckDataSkill(CheckSkillId, CheckAttr, CheckExtraId))
                        return;
                    // The opposed-check outcome is set only when the panel is a skill panel and
                    // SaveToCombat is on. In every other case the plain result is rewritten
                    // instead.
                    if (PrefabSingleton<UIDicePanel>.Instance.CheckIsSkillPanel() && SaveToCombat)
                    {
                        PrefabSingleton<UIDicePanel>.Instance.SetSkillRollValue(SetTarSkillReult);
                        GameHelper.MyDebug("道具修改对抗结果: " + SetTarSkillReult.ToString());
                    }
                    else
                    {
                        SetDicePanelReult();
                    }
                }
                else if (PrefabSingleton<UIMultipleDicePanel>.Instance.IsOpen)
                {
                    // Passes source so that the match is tested against this role's roll on the
                    // multiple panel.
                    if (PrefabSingleton<UIMultipleDicePanel>.Instance.CheckDataSkill(source, CheckSkillId, CheckAttr, CheckExtraId))
                    {
                        PrefabSingleton<UIMultipleDicePanel>.Instance.ChangeRoleResult(source, ChangeReult);
                    }
                }
            }
            
        }

        /// <summary>
        /// Sets the panel's result enum and then moves RollResultValue into a range consistent with
        /// it, treating lower rolls as better. GreatSuccess forces 1 and GreatFail forces 100.
        /// Success and Fail only move a roll that falls on the wrong side of the check value and
        /// keep any roll that already fits.
        /// </summary>
        private void SetDicePanelReult()
        {
            PrefabSingleton<UIDicePanel>.Instance.CurrentResult = ChangeReult;
            int checkValue = PrefabSingleton<UIDicePanel>.Instance.GetCheckValue();
            switch (ChangeReult)
            {
                case EDiceResult.GreatSuccess:
                {
                    PrefabSingleton<UIDicePanel>.Instance.RollResultValue = 1;
                    break;
                }
                case EDiceResult.Success:
                {
                    // Example: check value 60 and roll 75 gives 59 for Success. A roll of 40 is
                    // kept.
                    if (PrefabSingleton<UIDicePanel>.Instance.RollResultValue > checkValue - 1)
                    {
                        PrefabSingleton<UIDicePanel>.Instance.RollResultValue = checkValue - 1;
                    }

                    break;
                }
                case EDiceResult.Fail:
                {
                    // Example: check value 60 and roll 30 gives 61 for Fail. A roll of 80 is kept.
                    if (PrefabSingleton<UIDicePanel>.Instance.RollResultValue < checkValue + 1)
                    {
                        PrefabSingleton<UIDicePanel>.Instance.RollResultValue = checkValue + 1;
                    }

                    break;
                }
                case EDiceResult.GreatFail:
                {
                    PrefabSingleton<UIDicePanel>.Instance.RollResultValue = 100;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// 给附近随机敌人添加Buff
    /// </summary>
    [LabelText("给随机敌人添加Buff")]
    public class Item_RandomEnemyBuff : ItemBaseOption
    {
        public int BuffId;
        /// <summary>
        /// Outside battle it returns at once. Otherwise it picks one enemy of the current wave at
        /// random and applies BuffId, with that enemy as both the buff's source and its holder.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if (!BattleHelper.IsInBattle)
                return;
            var list = Singleton<GameWorld>.Instance.FightContent.CurWaveEnemies;
            // The integer overload of Random.Range excludes the upper bound. With 3 enemies the
            // index is 0, 1 or 2.
            var rate = Random.Range(0, list.Count);
            // The empty-wave guard comes before the list is indexed.
            if (list.Count == 0)
                return;
            BuffHelper.AddBuff(list[rate], list[rate], BuffId);
        }
    } 
    /// <summary>
    /// 反击额外检测开关
    /// </summary>
    [LabelText("反击额外检测开关")]
    public class Item_EnableExtraStrick : ItemBaseOption
    {
        /// <summary>
        /// 设置
        /// </summary>
        public bool CheckEnable;
        /// <summary>
        /// The flag stays on the source role until another option sets it again.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if (source != null)
            {
                source.EnableExtraCheck = CheckEnable;
            }
        }
    }
    /// <summary>
    /// 设置近战武器额外伤害
    /// </summary>
    [LabelText("设置近战武器额外伤害")]
    public class Item_AddItemExtraDamage : ItemBaseOption
    {
        /// <summary>
        /// 使用固定值
        /// </summary>
        [LabelText("使用固定伤害")]
        public bool UseFixed;
        /// <summary>
        /// 固定值
        /// </summary>
        [ShowIf("@UseFixed == true")]
        public int FixedValue;
        /// <summary>
        /// 骰子值
        /// </summary>
        [ShowIf("@UseFixed == false")]
        public string DiceValue;
        /// <summary>
        /// Overwrites, not adds to, ExtraItemAddDamage on the source's current behaviour data. The
        /// value is either FixedValue or a fresh roll of the DiceValue expression.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if (source != null)
            {
                if (UseFixed)
                {
                    source.CurrentBehaviourData.ExtraItemAddDamage = FixedValue;
                }
                else
                {
                    int value = 0;
                    var diceValue = new DiceValueData();
                    // When DiceValue is empty, the DiceValueData is evaluated without being filled
                    // from any expression.
                    if (!string.IsNullOrEmpty(DiceValue))
                    {
                        diceValue.FreshDiceValue(DiceValue);
                    }
                    value = diceValue.GetValue();
                    source.CurrentBehaviourData.ExtraItemAddDamage = value;
                }
            }
        }
    }
    /// <summary>
    /// 复活
    /// </summary>
    [LabelText("复活")]
    public class Item_Bringback : ItemBaseOption
    {
        /// <summary>
        /// Only dead targets are revived. HP is added up to the max value under an empty key, the
        /// state is set to Healthy with the fracture flag on, and then the model is put back into
        /// its idle animation.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if (target != null && target.Data.LifeState == ELifeState.Death)
            {
                target.Data.Hp.Add("", target.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp));
                await target.SetLiftState(ELifeState.Healthy, false, true);
                target.Model.PlayIdle();
            }
            
        }
    }
    /// <summary>
    /// 追加伤害（如果本次攻击剩余次数不为0）
    /// </summary>
    [LabelText("追加伤害")]
    public class Item_PursueAttack : ItemBaseOption
    {
        /// <summary>
        /// Each run consumes one of the current action's extra attacks to apply its effect again.
        /// The result is forced to Success and the same targets and AOE flag are reused. Example:
        /// with ExtraAttackCount 2, two runs re-apply the effect and a third does nothing.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if(source.CurrentBehaviourData == null)
                return;
            if (source.CurrentBehaviourData.ExtraAttackCount > 0)
            {
                // 追加效果
                await source.CurrentBehaviourData.ActionEffectProcess(EDiceResult.Success, source.CurrentBehaviourData.Targets, false, source.CurrentBehaviourData.IsAOEAction);
                // The count is decremented only after the repeated effect has completed.
                source.CurrentBehaviourData.ExtraAttackCount--;
            }
        }
    }
    
    /// <summary>
    /// Rolls for growth of a skill or an extra attribute of the target. On success it reports the
    /// gain, applies it, and runs the Opt callback.
    /// </summary>
    public class Item_GrowUpCheck : ItemBaseOption
    {
        /// <summary>
        /// None uses the configured SkillType or RoleExtra. SkillRandom and ExaAttrRandom draw one
        /// at random at run time.
        /// </summary>
        public EItemUpState State;
        [ShowIf("@RoleExtra == ERoleExtraAttribute.None&&State==EItemUpState.None")]
        public GamePlayEvent.EExploreSkill SkillType;
        [ShowIf("@SkillType == EExploreSkill.None&&State==EItemUpState.None")]
        public ERoleExtraAttribute RoleExtra;
        /// <summary>
        /// Dice expression for the growth amount. It is rolled once per run and reused by both
        /// branches.
        /// </summary>
        public string GrowUpStr;
        /// <summary>
        /// 检测成功后回调
        /// </summary>
        [LabelText("成功后回调")]
        public ItemBaseOption Opt = new ItemBaseOption();
        /// <summary>
        /// When off, the random skill pool excludes the target's GoodAtSkills.
        /// </summary>
        [LabelText("包含职业技能")]
        [ShowIf("@State==EItemUpState.SkillRandom")]
        public bool IsIncludeGoodAtSkill;
        /// <summary>
        /// Both branches run independently, so one call can roll twice when both a skill and an
        /// extra attribute end up set. For example, SkillRandom only replaces the skill and leaves
        /// RoleExtra as configured.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            int growValue = 0;
            var valueData = new DiceValueData();
            valueData.FreshDiceValue(GrowUpStr);
            growValue = valueData.GetValue();
            var skill = SkillType;
            var extra = RoleExtra;
            switch (State)
            {
                case EItemUpState.SkillRandom:
                    skill = GetRandomSkill(target);
                    break;
                case EItemUpState.ExaAttrRandom:
                    extra = GetRandomExAttr();
                    break;
            }
            if (skill != GamePlayEvent.EExploreSkill.None)
            {
                // The check threshold is the room left below 100. Example: skill value 70 gives
                // 30, so the roll must succeed against 30. At 100 or above, no roll is made.
                int extraValue = 100 - target.Data.GetSkillValue(skill);
                if (extraValue > 0)
                {
                    CheckDiceData data = new CheckDiceData(target, extraValue, string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能成长提示"), BattleHelper.GetLocalizationKeyData(skill).GetValue()));
                    // IsSuccess is read only after the awaited roll finishes, so the panel holds
                    // this roll's outcome.
                    await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.None, data);
                    
                    
                    if (!PrefabSingleton<UIDicePanel>.Instance.IsSuccess)
                    {
                        await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能成长失败提示"), BattleHelper.GetLocalizationKeyData(skill).GetValue()));
                    }
                    else
                    {
                        await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能成长成功提示"), BattleHelper.GetLocalizationKeyData(skill).GetValue(), growValue));
                        await target.Data.ChangeAttr(true, new ChangeAttrData(skill, growValue + ""), source: source);
                        // The callback runs only on success. It receives the grown role as its
                        // only target and no info data.
                        await Opt.Enter(item, null, source, new List<BattleRole>() { target }, null);
                    }
                }
            }

            if (extra != ERoleExtraAttribute.None)
            {
                int extraValue = 100 - target.Data.GetRoleExtraAttrValue(extra);
                // The threshold is clamped to at least 1, so a maxed attribute still gets a roll.
                // Example: Luck at 100 gives 0, which becomes 1.
                if (extraValue <= 0)
                {
                    extraValue = 1;
                }
                if (extraValue > 0)
                {
                    CheckDiceData data = new CheckDiceData(target, extraValue, string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能成长提示"), BattleHelper.GetLocalization(extra).GetValue()));
                    await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.NotBigAll, data);
                    if (!PrefabSingleton<UIDicePanel>.Instance.IsSuccess)
                    {
                        await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能成长失败提示"), BattleHelper.GetLocalization(extra).GetValue()));
                    }
                    else
                    {
                        // Only Luck actually gains growValue. For any other extra attribute, a
                        // success only runs the Opt callback.
                        if (extra == ERoleExtraAttribute.Luck)
                        {
                            await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能成长成功提示"), BattleHelper.GetLocalization(extra).GetValue(), growValue));
                            await target.Data.ChangeAttr(true, new ChangeAttrData(ERoleExtraAttribute.Luck, growValue + ""), source: source);
                        }
                        await Opt.Enter(item, null, source, new List<BattleRole>() { target }, null);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the pool from every EExploreSkill value except None. Unless IsIncludeGoodAtSkill
        /// is set, it removes the target's GoodAtSkills, then picks one entry uniformly.
        /// </summary>
        public GamePlayEvent.EExploreSkill GetRandomSkill(BattleRole target)
        {
            List<GamePlayEvent.EExploreSkill> skills = new List<GamePlayEvent.EExploreSkill>(Array.FindAll(
                                                 (GamePlayEvent.EExploreSkill[])Enum.GetValues(typeof(GamePlayEvent.EExploreSkill)),
                                                 value => value != GamePlayEvent.EExploreSkill.None));
            if (!IsIncludeGoodAtSkill)
            {
                List<int> goodAtSkill = target.Data.GoodAtSkills;
                // The loop walks backwards so that removing an entry does not shift unvisited
                // indices.
                for (int i = skills.Count-1; i >= 0; i--)
                {
                    // GoodAtSkills stores integers, so the enum is cast to int before the lookup.
                    int active = (int)skills[i];
                    // 如果是当前角色的擅长技能则移除
                    if (goodAtSkill.Contains(active))
                    {
                        skills.Remove(skills[i]);
                    }
                }
            }
            int rad = Random.Range(0, skills.Count);
            return skills[rad];
        }

        /// <summary>
        /// Picks uniformly from every ERoleExtraAttribute value except None, without regard to the
        /// target.
        /// </summary>
        public ERoleExtraAttribute GetRandomExAttr()
        {
            ERoleExtraAttribute[] Attrs = Array.FindAll(
                (ERoleExtraAttribute[]) Enum.GetValues(typeof(ERoleExtraAttribute)),
                value => value != ERoleExtraAttribute.None);
            int rad = Random.Range(0, Attrs.Length);
            return Attrs[rad];
        }
    }
    /// <summary>
    /// 播放表现效果
    /// </summary>
    [LabelText("播放表现效果")]
    public class Item_PlayEffectShowOption : ItemBaseOption
    {
        /// <summary>
        /// 表现效果
        /// </summary>
        [ShowIf("@UseCommonEffect == false")]
        [LabelText("表演序列")]
        public EffectShowData EffectShow = new EffectShowData();
        /// <summary>
        /// 是否使用通用
        /// </summary>
        [LabelText("使用通用效果")]
        public bool UseCommonEffect;
        /// <summary>
        /// 效果id
        /// </summary>
        [ShowIf("@UseCommonEffect == true")]
        [LabelText("效果id")]
        [ValueDropdown("@MODHelper.EditorCommonBattleEffectShowList")]
        public int CommonEffectId;
        /// <summary>
        /// 不阻塞线程
        /// </summary>
        [LabelText("不阻塞线程")]
        public bool UnblockThread;
        /// <summary>
        /// Overrides Enter instead of Run, so the effect receives the whole target list at once. A
        /// common effect is looked up by CommonEffectId in ResManager. If that id is not found, or
        /// the entry has no EffectShow, nothing is played.
        /// </summary>
        public override async Task Enter(MOD_Dynamic_Item item, ItemInfoData infoData, BattleRole source, List<BattleRole> targets, MOD_Dynamic_Item sourceItem = null)
        {
            EffectShowData effect = null;
            if (UseCommonEffect)
            {
                var find = Singleton<ResManager>.Instance.CommonBattleEffectShowList.Find(o => o.Id == CommonEffectId);
                if (find != null && find.EffectShow != null)
                {
                    effect = find.EffectShow;
                }
            }
            else if (EffectShow != null)
            {
                effect = EffectShow;
            }
            // With UnblockThread the Play task is started but not awaited, so the rest of the
            // option chain continues while the effect plays.
            if(effect != null)
                if(UnblockThread)
                    effect.Play(source, targets);
                else
                    await effect.Play(source, targets);
        }
    }
    
    
    /// <summary>
    /// 清理当前行动
    /// </summary>
    [LabelText("清理当前行动")]
    public class Item_ClearBattleActionOption : ItemBaseOption
    {
        /// <summary>
        /// Cancels the target's pending action during battle. Skill data's CanBeCancelled is
        /// consulted first, then magic data's. When neither exists, the action counts as
        /// cancellable. Actions already running are left alone.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target,
            MOD_Dynamic_Item sourceItem = null)
        {
            if (target != null && target.CurrentBehaviourData != null && BattleHelper.IsInBattle)
            {
                bool enable = true;
                if (target.CurrentBehaviourData.BattleSkillData != null)
                {
                    enable = target.CurrentBehaviourData.BattleSkillData.CanBeCancelled;
                }
                else if (target.CurrentBehaviourData.MagicData != null)
                {
                    enable = target.CurrentBehaviourData.MagicData.CanBeCancelled;
                }
                // 如果可以被取消并且不在行动中
                if (enable && !target.CurrentBehaviourData.IsRunning)
                {
                    // Roles on opposite sides count as enemies. Only then does the source fire its
                    // ClearEnemyActionSuccess buffs, after the clear has completed.
                    bool triggerBuff = source.IsAlly != target.IsAlly;
                    // 清理效果
                    if(triggerBuff)
                    {
                        await target.CurrentBehaviourData.Clear();
                        // 触发Buff
                        await source.TriggerBuffs(EBuffTriggerType.ClearEnemyActionSuccess, target);
                        
                    }
                    else
                    {
                        await target.CurrentBehaviourData.Clear();
                    }
                    
                    // 刷新行动图标
                    await PrefabSingleton<UIBattlePanel>.Instance.UpdateSkillIconAndActionOrder();
                }
            }
        }
    }
    /// <summary>
    /// 允许将Option逻辑接入游戏Option逻辑
    /// </summary>
    [LabelText("转接通用option功能")]
    public class Item_ConvertToGameOption : ItemBaseOption
    {
        /// <summary>
        /// 模组标识
        /// </summary>
        [LabelText("模组标识")]
        [ValueDropdown("@MODHelper.Modules")]
        public string ModuleKey;
        /// <summary>
        /// Game-level options run against the target's map model, not its battle role.
        /// </summary>
        public List<GamePlayEvent.BaseOption> Opts = new List<GamePlayEvent.BaseOption>();

        /// <summary>
        /// Runs only when the target has a model with a map model. ModuleKey is not read here.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if (target != null && target.Model != null && target.Model.MapModel!=null)
            {
                await Opts.TriggerOpts(target.Model.MapModel);
            }
        }
    }
    /// <summary>
    /// 移除（卸下）道具
    /// </summary>
    [LabelText("卸载道具")]
    public class Item_UnEquipItemOption : ItemBaseOption
    {
        /// <summary>
        /// item id
        /// </summary>
        [HideInInspector]
        public int Id;
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            // Unequips this option's own item from the source role.
            await item.UnEquipItem(source);
        }
    }
    /// <summary>
    /// 修改属性或技能的上限值
    /// </summary>
    [LabelText("提高属性或技能的上限")]
    public class Item_AddAttrMaxValueOption : ItemBaseOption
    {
        /// <summary>
        /// 基础属性
        /// </summary>
        [ShowIf("@Skill == EExploreSkill.None && ExtraAttr == ERoleExtraAttribute.None")]
        [LabelText("基础属性")]
        public EHeroAttribute Attribute;
        /// <summary>
        /// 技能
        /// </summary>
        [ShowIf("@Attribute == EHeroAttribute.None && ExtraAttr == ERoleExtraAttribute.None")]
        [LabelText("技能")]
        public GamePlayEvent.EExploreSkill Skill;
        /// <summary>
        /// 二级属性类型
        /// </summary>
        [ShowIf("@Skill == EExploreSkill.None && Attribute == EHeroAttribute.None")]
        [LabelText("二级属性")]
        public ERoleExtraAttribute ExtraAttr;
        /// <summary>
        /// 添加的值
        /// </summary>
        [LabelText("变化值")]
        public string AddValue;
        /// <summary>
        /// 是否移除
        /// </summary>
        [LabelText("是否移除")]
        public bool IsRemove;
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target,
            MOD_Dynamic_Item sourceItem = null)
        {
            // 如果没有UI来源
            if(item == null || target == null)
                return;
            // The first argument is true when adding and false when removing. The change is
            // registered under the item's SourceKey, so a removal takes off this item's
            // contribution.
            await target.Data.ChangeMaxValue(!IsRemove, AddValue, item.SourceKey,
                Attribute, Skill, ExtraAttr);
        }
        
        
        /// <summary>
        /// Builds a single preview entry for the item UI. Attribute takes priority, then ExtraAttr,
        /// then Skill. The first one with a non-blank localized name is returned. Removal options,
        /// and cases where no name is found, fall back to the base data.
        /// </summary>
        public override List<UIItemManagementNumDetailElementData> GetNumChangeData()
        {
            // 如果是移除则不起作用
            if(IsRemove)
                return base.GetNumChangeData();
            List<UIItemManagementNumDetailElementData> list = new List<UIItemManagementNumDetailElementData>();
            if (Attribute != EHeroAttribute.None)
            {
                UIItemManagementNumDetailElementData tData = new UIItemManagementNumDetailElementData();
                tData.eElementDataType = EUIItemManagementNumDetailElementDataType.Value;
                tData.isMax = true;
                tData.eHeroAttribute = Attribute;
                // int.TryParse leaves 0 when AddValue is not a plain integer. For example, "5"
                // yields 5 and a dice expression yields 0.
                int.TryParse(AddValue, out tData.changeMaxValue);
                tData.name = BattleHelper.GetLocalization(Attribute, false).GetValue();
                if (!string.IsNullOrWhiteSpace(tData.name))
                {
                    list.Add(tData);
                    return list;
                }
            }

            if (ExtraAttr != ERoleExtraAttribute.None)
            {
                UIItemManagementNumDetailElementData tData = new UIItemManagementNumDetailElementData();
                tData.eElementDataType = EUIItemManagementNumDetailElementDataType.Value;
                tData.isMax = true;
                tData.eRoleExtraAttribute = ExtraAttr;
                int.TryParse(AddValue, out tData.changeMaxValue);
                tData.name = BattleHelper.GetLocalizationKeyData(ExtraAttr).GetValue();
                if (!string.IsNullOrWhiteSpace(tData.name))
                {
                    list.Add(tData);
                    return list;
                }
            }

            if (Skill != GamePlayEvent.EExploreSkill.None)
            {
                UIItemManagementNumDetailElementData tData = new UIItemManagementNumDetailElementData();
                tData.eElementDataType = EUIItemManagementNumDetailElementDataType.Value;
                tData.isMax = true;
                tData.eExploreSkill = Skill;
                int.TryParse(AddValue, out tData.changeMaxValue);
                tData.name = BattleHelper.GetLocalizationKeyData(Skill).GetValue();
                if (!string.IsNullOrWhiteSpace(tData.name))
                {
                    list.Add(tData);
                    return list;
                }
            }
            return base.GetNumChangeData();
        }
    }
    /// <summary>
    /// 判断并触发选项
    /// </summary>
    public class Item_CheckOption : ItemBaseOption
    {
        /// <summary>
        /// 检测器
        /// </summary>
        [LabelText("检测条件")]
        public List<ItemEvent.BaseItemCheck> Checks = new List<ItemEvent.BaseItemCheck>();
        /// <summary>
        /// 成功选项事件
        /// </summary>
        [LabelText("成功效果")]
        public List<ItemBaseOption> SuccessOpts = new List<ItemBaseOption>();

        /// <summary>
        /// 失败选项事件
        /// </summary>
        [LabelText("失败效果")]
        public List<ItemBaseOption> FailOpts = new List<ItemBaseOption>();

        /// <summary>
        /// Every check must pass, and the loop stops at the first failure. A null or empty check
        /// list counts as success. The chosen branch's options run one at a time in list order,
        /// each awaited, each with a fresh one-element target list and this option's InfoData.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            bool success = true;
            if (Checks != null && Checks.Count > 0)
            {
                
                for (int i = 0; i < Checks.Count; i++)
                {
                    // 任意一个检测没通过即为失败
                    if (!Checks[i].IsReach(item, source))
                    {
                        success = false;
                        break;
                    }
                }
            }
            // 如果检测成功
            if (success)
            {
                // 分歧成功的效果
                if ((SuccessOpts != null))
                {
                    for (int i = 0; i < SuccessOpts.Count; i++)
                    {
                        // Checks see only the item and source, but branch options also receive the
                        // target.
                        await SuccessOpts[i].Enter(item, InfoData, source, new List<BattleRole>() { target });
                    }
                }
            }
            else
            {
                // 分歧失败的效果
                if ((FailOpts != null))
                {
                    for (int i = 0; i < FailOpts.Count; i++)
                    {
                        await FailOpts[i].Enter(item, InfoData, source, new List<BattleRole>() { target });
                    }
                }
            }
        }
    }
    /// <summary>
    /// 修改Buff层数
    /// </summary>
    [LabelText("修改Buff层数")]
    public class Item_ChangeBuffLayerOption : ItemBaseOption
    {
        /// <summary>
        /// Buff id
        /// </summary>
        [LabelText("Buff id")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public int BuffId;
        /// <summary>
        /// 添加目标
        /// </summary>
        [LabelText("添加到玩家角色")]
        [ShowIf("@AddToSource == false")]
        public bool AddToHero;
        /// <summary>
        /// 添加目标
        /// </summary>
        [LabelText("添加到道具使用者")]
        [ShowIf("@AddToHero == false")]
        public bool AddToSource;
        /// <summary>
        /// 变化数
        /// </summary>
        [LabelText("变化数")]
        public int ChangeCount;
        /// <summary>
        /// 忽略添加buff的第一个回合
        /// </summary>
        [LabelText("添加buff的第一个回合不生效")]
        public bool IgnoreLayerChangeOnFirstRound;
        /// <summary>
        /// Chooses the role to change: the scene hero, then the source, then the target. AddToHero
        /// wins if both flags are set.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            BattleRole targetRole = null;
            BuffData buffData = null;
            if (AddToHero)
            {
                targetRole = BattleHelper.SceneHeroInfo;
            }
            else if (AddToSource)
            {
                targetRole = source;
            }
            else
            {
                targetRole = target;
            }
            if (targetRole != null)
            {
                // Nothing happens when the role does not already hold a buff with BuffId.
                buffData = BuffHelper.GetBuff(targetRole, BuffId);
                if (buffData != null && buffData.Config != null)
                {
                    // Layer changes apply only to buffs whose overlay type is OverlyLayer or
                    // Multiple. Buffs with any other overlay type are left unchanged.
                    if (buffData.Config.OverlayType == EBuffOverlyingType.OverlyLayer || buffData.Config.OverlayType == EBuffOverlyingType.Multiple)
                    {
                        await buffData.ChangeLayer(targetRole, ChangeCount, false, IgnoreLayerChangeOnFirstRound);
                    }
                }
            }
        }
    }
}
