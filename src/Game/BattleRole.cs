/*
 * Holds one character's per-battle state on top of its saved RoleData: turn flags, dice-check
 * records, damage modifiers, grab and cover links, and the current action and defence data.
 * Install or Reload binds the behaviour, defence and dice objects to this role and subscribes to
 * round changes, and UnInstall recycles the model and unsubscribes. During a turn the battle flow
 * uses ActionSelect, ActionStart, ResultAction and ActionEnd, and incoming damage goes through
 * OnHit. OnHit either lowers HP or pays a blood-barrier MP/SAN cost, then runs attribute and buff
 * interactions, weapon add-on effects, buff and equipment triggers and logging. SetLiftState
 * handles every death, severe-wound and revive transition, including immunity, grab cleanup and
 * the fight-over check. The remaining members manage skills, spells, tags, items and fixed dice
 * results stored in Data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Sirenix.Serialization;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using GamePlayEvent;
using MOD;
using UnityEngine;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;

namespace Game
{
    /// <summary>
    /// 战斗中的角色
    /// </summary>
    public class BattleRole : MOD_ES3Data
    {
        /// <summary>
        /// 角色数据
        /// </summary>
        public RoleData Data;

        /// <summary>
        /// 角色模型
        /// </summary>
        [ES3NonSerializable]
        public RoleModel Model;

        /// <summary>
        /// 整理物品次数
        /// </summary>
        public int ReorganizeItemCount = 0;

        /// <summary>
        /// 行动选择是否完成
        /// </summary>
        [ES3NonSerializable]
        public bool IsActionSelectionFinish = false;

        /// <summary>
        /// 行动决策是否完成
        /// </summary>
        [ES3NonSerializable]
        public bool IsActionDecision = false;

        /// <summary>
        /// 主动逃跑
        /// </summary>
        [ES3NonSerializable]
        public bool IsActiveEscape = false;

        /// <summary>
        /// 是否为主角
        /// </summary>
        public bool IsHero;

        /// <summary>
        /// 关联角色key
        /// </summary>
        [Sirenix.OdinInspector.LabelText("关联角色key")]
        [ES3NonSerializable]
        public string LinkRoleKey;

        /// <summary>
        /// 跳过本回合行动选择
        /// </summary>
        public bool SkipBattleAction;

        /// <summary>
        /// 抓取数据
        /// </summary>
        [ES3NonSerializable]
        public GrabRoleData GrabData;

        /// <summary>
        /// 是否被抓取
        /// </summary>
        [ES3NonSerializable]
        public bool IsGrabbed;

        /// <summary>
        /// 被抓取后是否视为友方
        /// </summary>
        [ES3NonSerializable]
        public bool IsGrabRoleAlly;

        /// <summary>
        /// 掩护的角色
        /// </summary>
        [ES3NonSerializable]
        public BattleRole CoveredRole;

        /// <summary>
        /// Battle-only value marked ES3NonSerializable, so Easy Save leaves it out and it holds its
        /// default after a load; it carries an attribute, skill and extra-attribute choice (see
        /// OverridePassiveCheckData).
        /// </summary>
        [ES3NonSerializable]
        public OverridePassiveCheckData OverridePassiveCheckDataInBattle;

        [ES3NonSerializable]
        public int PassiveCheckPunishOrRewardDiceCount;

        [ES3NonSerializable]
        public bool IgnoreSanReduce;

        [ES3NonSerializable]
        public int PriorToSelfEnemyCount;

        /// <summary>
        /// 受伤修正
        /// </summary>
        [ES3NonSerializable]
        public HitModifier HitModifiers;

        /// <summary>
        /// 攻击修正
        /// </summary>
        [ES3NonSerializable]
        public AttackModifier AttackModifiers;

        [ES3NonSerializable]
        public bool EnableExtraCheck;

        /// <summary>
        /// 是否为召唤角色
        /// </summary>
        [ES3NonSerializable]
        public bool IsSummonRole;

        [ES3NonSerializable]
        public int SummonIndex;

        /// <summary>
        /// 战斗中法术是否变化
        /// </summary>
        [ES3NonSerializable]
        public bool MagicChangedInBattle;

        [ES3NonSerializable]
        public bool IgnoreMagicSanCost;

        [ES3NonSerializable]
        public bool IsMaxMagicDamage;

        /// <summary>
        /// Battle-only and not saved; like the other ES3NonSerializable fields it must be set again
        /// for each battle rather than restored from a save.
        /// </summary>
        [ES3NonSerializable]
        public int BattleActionOrder;

        /// <summary>
        /// Not saved; it holds a reference for the current session only, so it is empty after a
        /// reload until something assigns it again.
        /// </summary>
        [ES3NonSerializable]
        public HeroSkillRecord LastSkillRecord;

        /// <summary>
        /// 是否使用幸运攻击
        /// </summary>
        [ES3NonSerializable]
        public bool UseLuckAtk;

        /// <summary>
        /// 幸运攻击是否生效
        /// </summary>
        [ES3NonSerializable]
        public bool IsLuckAtkEffected;

        [ES3NonSerializable]
        public bool LuckAtkNoCost;

        /// <summary>
        /// Unlike CoveredRole, which holds the role object, this holds a key string; both are
        /// excluded from save data.
        /// </summary>
        [ES3NonSerializable]
        public string CoverRoleKey;

        [ES3NonSerializable]
        public bool UseSameSkillWithLast;

        /// <summary>
        /// 角色所受伤害计数
        /// </summary>
        [Sirenix.OdinInspector.LabelText("回合中受到的伤害类型")]
        [ES3NonSerializable]
        public List<Game.SkillData.EDamageType> HitTypes = new List<Game.SkillData.EDamageType>();

        /// <summary>
        /// 当前行动行为数据
        /// </summary>
        [ES3NonSerializable]
        public BattleActiveBehaviorData CurrentBehaviourData = new BattleActiveBehaviorData();

        /// <summary>
        /// 当前防御行为数据
        /// </summary>
        [ES3NonSerializable]
        public BattleDefenceData CurrentDefenceData = new BattleDefenceData();

        /// <summary>
        /// 本回合体质检定数据
        /// </summary>
        [ES3NonSerializable]
        public DiceResultData RollConDice = new DiceResultData();

        /// <summary>
        /// 本回合敏捷检定数据
        /// </summary>
        [ES3NonSerializable]
        public DiceResultData RollAgiDice = new DiceResultData();

        /// <summary>
        /// 本回合力量检定数据
        /// </summary>
        [ES3NonSerializable]
        public DiceResultData RollPowDice = new DiceResultData();

        /// <summary>
        /// 禁止使用的行动类型列表
        /// </summary>
        [Sirenix.OdinInspector.LabelText("禁止使用的行动类型")]
        [ES3NonSerializable]
        public List<EBattleActionType> OffActionTypes = new List<EBattleActionType>();

        /// <summary>
        /// 掩护次数
        /// </summary>
        [ES3NonSerializable]
        public int CoverCount = 1;

        /// <summary>
        /// 本场战斗可触发肾上腺素次数
        /// </summary>
        [ES3NonSerializable]
        public int AdrenalineEffectCount = 1;

        /// <summary>
        /// Initialised inline, and Install and Reload recreate it when it is null, so other code
        /// can add entries without checking for null first.
        /// </summary>
        [ES3NonSerializable]
        public List<SpecialTraitTriggerShowData> AdditionalTraitTriggerShowDatas = new List<SpecialTraitTriggerShowData>();


        /// <summary>
        /// 是否无法行动
        /// </summary>
        /// <returns></returns>
        public bool IsUnableAct
        {
            get
            {
                // With no Data there is nothing to check, so a role without data is treated as
                // able to act.
                if (Data == null)
                {
                    return false;
                }

                // Any one of three conditions blocks action: LifeState Death, the Coma abnormal
                // state, or carrying the buff whose id is GameConstants.DREAM_CONVERT_BUFF_ID;
                // ActionSelect uses this to clear the role's dice instead of waiting for a choice,
                // and CheckCloseSkillIcon uses it to hide the skill icon.
                if (Data.LifeState == ELifeState.Death || Data.AbnormalState == EAbnormalState.Coma ||
                    BuffHelper.HaveBuff(this, GameConstants.DREAM_CONVERT_BUFF_ID))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// 当前所有的物品
        /// </summary>
        /// <returns></returns>
        public List<MOD_Dynamic_Item> AllItem
        {
            get
            {
                // Builds a fresh list on every read, in the order weapons, bag items, equips, and
                // then drops null slots; Data and its three lists must be non-null. Because the
                // list is new, adding to or removing from it never changes the role's inventory.
                List<MOD_Dynamic_Item> allItem = new List<MOD_Dynamic_Item>();
                allItem.AddRange(Data.Weapons);
                allItem.AddRange(Data.BagItems);
                allItem.AddRange(Data.Equips);
                return allItem.Where(o => o != null).ToList();
            }
        }

        /// <summary>
        /// 是否死亡
        /// </summary>
        public bool IsDeath
        {
            get
            {
                // Unlike IsUnableAct this only looks at LifeState, so a comatose or severely
                // wounded role still reads as alive, and null Data reads as not dead.
                if (Data == null)
                {
                    return false;
                }

                return Data.LifeState == ELifeState.Death;
            }
        }

        /// <summary>
        /// 是否为玩家
        /// </summary>
        public bool IsAlly
        {
            get
            {
                // The role counts as an ally if any one of five sources says so: the IsHero flag,
                // being the FightContent hero, being listed in FightContent.Allies, being a scene
                // teammate while outside battle, or having been grabbed as an ally.
                bool isHeroRole = BattleHelper.IsInBattle && BattleHelper.FightContent.Hero == this;
                bool isAlly = BattleHelper.FightContent != null && BattleHelper.FightContent.Allies.Contains(this);
                bool teammate = false;
                // The teammate test only runs for non-hero roles outside battle; the NPC key comes
                // from the map model's unit data, and the scene hero's team list decides.
                if (!IsHero && !BattleHelper.IsInBattle)
                {
                    string npcKey = "";
                    // Without a model or map model the key stays empty and the teammate test is
                    // skipped, so such a role relies on the other four sources.
                    if (Model != null && Model.MapModel != null)
                    {
                        npcKey = Model.MapModel.Npc.GetNpcUnitData().RoleKey;
                    }

                    if (!string.IsNullOrEmpty(npcKey))
                    {
                        teammate = !BattleHelper.IsInBattle &&
                                   BattleHelper.SceneHeroData.HaveTeammate(npcKey); //不在战斗中时，Role不为玩家，则从场景数据中检测
                    }
                }

                bool isGrabRoleAlly = IsGrabRoleAlly;
                // IsAlly walks Allies with Contains on every read, so callers that read it
                // repeatedly inside loops pay that cost each time.
                return IsHero || isHeroRole || isAlly || teammate || isGrabRoleAlly;
            }
        }

        /// <summary>
        /// 是否逃跑
        /// </summary>
        public bool IsEscape
        {
            get
            {
                // Only the escape list for the role's own side is consulted: allies against
                // EscapeAllies, everyone else against EscapeEnemies; with no FightContent or no
                // list the role reads as not escaped.
                if (IsAlly && BattleHelper.FightContent != null && BattleHelper.FightContent.EscapeAllies != null)
                {
                    return BattleHelper.FightContent.EscapeAllies.Contains(this);
                }
                else if (!IsAlly && BattleHelper.FightContent != null &&
                         BattleHelper.FightContent.EscapeEnemies != null &&
                         BattleHelper.FightContent.EscapeEnemies.Contains(this))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// 是否被移除
        /// </summary>
        public bool IsRemoved
        {
            get
            {
                // Only the ally branch consults AllRemovedRoles, matching entries by their Role
                // reference; for a non-ally this property returns false whatever that list holds.
                if (IsAlly && BattleHelper.FightContent != null && BattleHelper.FightContent.AllRemovedRoles != null)
                {
                    var removeRole =
                        BattleHelper.FightContent.AllRemovedRoles.Find(o => o.Role == this);
                    if (removeRole != null)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// 触发转移幸运消耗buff
        /// </summary>
        public bool IsTransferLuckCost
        {
            // Evaluated on every read, so it reflects the buff list at that moment; true while the
            // role carries the buff with id GameConstants.TRANSFERLUCKCOST_BUFF_ID.
            get { return BuffHelper.HaveBuff(this, GameConstants.TRANSFERLUCKCOST_BUFF_ID); }
        }

        /// <summary>
        /// 战斗位置
        /// </summary>
        [ShowInInspector] public int PositionInBattle { get; private set; }

        /// <summary>
        /// 伤害计算过程中的额外修正
        /// </summary>
        /// <param name="info"></param>
        public delegate void AttackModifier(ref AttackInfo info);

        /// <summary>
        /// 受伤计算过程中的额外修正
        /// </summary>
        /// <param name="info"></param>
        public delegate void HitModifier(ref HitInfo info);

        /// <summary>
        /// 自动安装设置
        /// </summary>
        /// <param name="addListener"></param>
        public virtual async void Install(bool addListener = false)
        {
            // The behaviour and defence data are bound to this role first. Being async void,
            // Install returns to its caller at the first pending await, so the remaining steps
            // finish later and the caller cannot wait for them.
            await CurrentBehaviourData.Install(this);
            await CurrentDefenceData.Install(this);
            // The three dice records are recreated so each installation starts with empty check
            // results, and each is pointed back at this role so checks can read its attributes.
            RollConDice = new DiceResultData();
            RollAgiDice = new DiceResultData();
            RollPowDice = new DiceResultData();
            // HitTypes also starts empty; AddHitType fills it as damage types land and
            // ClearHitType empties it.
            HitTypes = new List<SkillData.EDamageType>();
            RollAgiDice.Role = this;
            RollConDice.Role = this;
            RollPowDice.Role = this;
            if (Data != null)
            {
                // A null buff list is replaced so TriggerBuffs and the buff helpers can iterate it
                // without null checks.
                if (Data.BuffList == null)
                {
                    Data.BuffList = new List<BuffData>();
                }

                // The model is taken from the role that Data points to; if Data.Role is null the
                // current Model is kept.
                if (Data.Role != null)
                {
                    Model = Data.Role.Model;
                }

                // Battle skills are refreshed last, after Model and BuffList are in place.
                await Data.FreshBattleSkill();
            }

            if (AdditionalTraitTriggerShowDatas == null)
            {
                AdditionalTraitTriggerShowDatas = new List<SpecialTraitTriggerShowData>();
            }

            // Subscribing is optional here, while Reload always re-subscribes and UnInstall always
            // unsubscribes, so the round-change regeneration is active from either call until
            // UnInstall.
            if (addListener)
            {
                Singleton<GameEventManager>.Instance
                    .AddListener<EGameEvent_Time>(EGameEvent_Time.RoundChange,
                        TriggerRoundStartEffectOnRoundChangeInMap);
            }
        }

        /// <summary>
        /// 重载
        /// </summary>
        public virtual async Task Reload()
        {
            // Used to restore a role from save data: Data is reloaded against this role first,
            // then Model is read from Data.Role, which has no null guard here unlike in Install.
            await Data.Reload(this);
            Model = Data.Role.Model;
            await CurrentBehaviourData.Install(this);
            await CurrentDefenceData.Install(this);
            // The dice records are not recreated as in Install; they are only re-linked to this
            // role.
            RollAgiDice.Role = this;
            RollConDice.Role = this;
            RollPowDice.Role = this;
            if (AdditionalTraitTriggerShowDatas == null)
            {
                AdditionalTraitTriggerShowDatas = new List<SpecialTraitTriggerShowData>();
            }

            // Removing before adding keeps one registration of the handler when Reload runs again
            // or follows Install(true).
            Singleton<GameEventManager>.Instance.RemoveListener(EGameEvent_Time.RoundChange,
                TriggerRoundStartEffectOnRoundChangeInMap);
            Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Time>(EGameEvent_Time.RoundChange,
                TriggerRoundStartEffectOnRoundChangeInMap);
        }

        /// <summary>
        /// 自动卸载设置
        /// </summary>
        public virtual async void UnInstall()
        {
            // The model is torn down, returned to the pool through GameHelper.Recycle and cleared;
            // hit types are reset on this path only, that is, only when a model existed.
            if (Model != null)
            {
                Model.UnInstall();
                GameHelper.Recycle(Model.transform);
                Model = null;
                ClearHitType();
            }

            // Data is unloaded after the model has been released.
            if (Data != null)
            {
                await Data.UnInstall();
            }

            // The round-change handler is removed even when Model or Data was null, so UnInstall
            // always ends the per-round regeneration.
            Singleton<GameEventManager>.Instance.RemoveListener(EGameEvent_Time.RoundChange,
                TriggerRoundStartEffectOnRoundChangeInMap);
        }

        /// <summary>
        /// Round-change event handler; the event id and parameters are ignored and the call only
        /// runs the HP/MP regeneration in OnRecoverConCheckOver.
        /// </summary>
        public async Task TriggerRoundStartEffectOnRoundChangeInMap(int eventId = 0, params object[] parms)
        {
            await OnRecoverConCheckOver();
        }

        /// <summary>
        /// 开始行动
        /// </summary>
        public async Task ActionStart()
        {
            // ActionStart buffs fire before the career focus skill effect, and both receive the
            // current behaviour data as context.
            await TriggerBuffs(EBuffTriggerType.ActionStart, CurrentBehaviourData);
            await CareerHelper.TriggerCareerFocusSkillEffect(this, MOD.ECareerEffectTrigger.OnActionBegin,
                CurrentBehaviourData);
        }

        /// <summary>
        /// 行动结束
        /// </summary>
        public async Task ActionEnd()
        {
            // Only buffs react to the end of an action; there is no career trigger here, unlike
            // ActionStart.
            await TriggerBuffs(EBuffTriggerType.ActionEnd, CurrentBehaviourData);
        }

        /// <summary>
        /// 战斗第一回合开始
        /// </summary>
        public virtual async Task OnBattleFirstRound()
        {
            // Clears any action and defence left over from before the battle, so the first round
            // starts with nothing queued.
            await CurrentBehaviourData.Clear();
            await CurrentDefenceData.Clear();
        }

        /// <summary>
        /// 安装体质检定
        /// </summary>
        public virtual async void InstallConCheck()
        {
            // Fills the constitution dice record that OnComaConCheckOver later reads: localisation
            // key, target value computed by BattleHelper from the CON attribute, icon, and check
            // type and id.
            RollConDice.CheckNameKey =
                BattleHelper.GetLocalizationKeyData(EHeroAttribute.CON);
            RollConDice.CheckValue =
                BattleHelper.GetDiceCheckValue(this, EExploreSkill.None, EHeroAttribute.CON,
                    ERoleExtraAttribute.None);
            GlobalRoleAttrData attrData = BattleHelper.GetAttrIcon(EHeroAttribute.CON);
            Sprite iconSpr = null;
            // The icon loads through a callback; because this method is async void, its caller
            // resumes before Icon, CheckType and CheckId are assigned.
            await ResourceLibraryHelper.GetResLoad(attrData.IconPathReference, loadSpr => iconSpr = loadSpr);
            RollConDice.Icon = iconSpr;
            RollConDice.CheckType = EDiceValueType.Attr;
            RollConDice.CheckId = 6;
        }

        /// <summary>
        /// 安装力量检定
        /// </summary>
        public virtual async void InstallPowCheck()
        {
            // Same steps as InstallConCheck, applied to the POW attribute and stored in
            // RollPowDice.
            RollPowDice.CheckNameKey =
                BattleHelper.GetLocalizationKeyData(EHeroAttribute.POW);
            RollPowDice.CheckValue =
                BattleHelper.GetDiceCheckValue(this, EExploreSkill.None, EHeroAttribute.POW,
                    ERoleExtraAttribute.None);
            GlobalRoleAttrData attrData = BattleHelper.GetAttrIcon(EHeroAttribute.POW);
            Sprite iconSpr = null;
            await ResourceLibraryHelper.GetResLoad(attrData.IconPathReference, loadSpr => iconSpr = loadSpr);
            RollPowDice.Icon = iconSpr;
            RollPowDice.CheckType = EDiceValueType.Attr;
            RollPowDice.CheckId = 4;
        }

        /// <summary>
        /// 体质检定完成
        /// </summary>
        public virtual async Task OnRecoverConCheckOver()
        {
            // Dead roles regenerate nothing. Data is read without a null check, so this must only
            // run while the role has data.
            if (Data.LifeState == ELifeState.Death)
            {
                return;
            }

            // HP regeneration runs only in battle, only with a positive HpRover value, and only
            // while current HP is below its maximum. Example: HpRover 2 with HP 5 of 10 heals 2
            // through RecoverSelf with animation; at HP 10 of 10 nothing happens.
            if (BattleHelper.IsInBattle && Data.GetRoleExtraAttrValue(ERoleExtraAttribute.HpRover) > 0 &&
                Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp) <
                Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp))
            {
                await RecoverSelf(Data.GetRoleExtraAttrValue(ERoleExtraAttribute.HpRover), true);
            }

            // MP regeneration works in and out of battle; the amount is MpRover plus the SAN-buff
            // magic recovery. Example: MpRover 1 and SAN-buff recovery 2 add 3 MP, but only while
            // current MP is below its maximum.
            if (Data.GetRoleExtraAttrValue(ERoleExtraAttribute.MpRover) > 0 || Data.GetSanBuffMagicRecover() > 0)
            {
                if (Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentMp) <
                    Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentMp))
                {
                    await RecoverMp(Data.GetRoleExtraAttrValue(ERoleExtraAttribute.MpRover) +
                                    Data.GetSanBuffMagicRecover());
                }
            }
        }

        /// <summary>
        /// 是否需要触发昏迷检定
        /// </summary>
        /// <returns></returns>
        public bool CheckComaNeedConCheck()
        {
            // A coma check is needed exactly when the abnormal state is Coma; every other state
            // returns false.
            if (Data.AbnormalState == EAbnormalState.Coma)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 昏迷检定完成
        /// </summary>
        public async void OnComaConCheckOver()
        {
            // Logs the check value, result and rolled value, then reads RollConDice.Result, which
            // must already hold this round's roll.
            GameHelper.MyDebug(Data.Name + ",昏迷检定" +
                               RollConDice.CheckValue
                               + "|" + RollConDice.Result +
                               "|" + RollConDice.ResultValue, 5);
            // Any of the three success grades clears the abnormal state, and SetAbnormalState then
            // removes the coma buff; every other result leaves the role comatose for another
            // check.
            switch (RollConDice.Result)
            {
                case EDiceResult.GreatSuccess:
                case EDiceResult.Success:
                case EDiceResult.DiffSuc:
                    await SetAbnormalState(EAbnormalState.None);
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// 设置行动
        /// </summary>
        public async Task ActionSelect(BattleRole role)
        {
            // Skipping is one-shot: the flag is reset and both dice lists are emptied so no stale
            // rolls carry into resolution.
            if (SkipBattleAction)
            {
                GameHelper.MyDebug("-----------------跳过选择行动阶段------------------", 5);
                SkipBattleAction = false;
                CurrentBehaviourData.RollDice.Clear();
                CurrentDefenceData.RollDice.Clear();
                return;
            }

            // The role argument, not this, decides between waiting for a choice and clearing the
            // dice; OnSelectBehavirAction receives the same role.
            if (!role.IsUnableAct)
            {
                await OnSelectBehavirAction(role);
            }
            else
            {
                // A role that cannot act (dead, comatose or dream-converted) gets empty action and
                // defence dice instead of a selection.
                CurrentBehaviourData.RollDice.Clear();
                CurrentDefenceData.RollDice.Clear();
            }
        }

        /// <summary>
        /// 结算行动
        /// </summary>
        public virtual async Task ResultAction()
        {
            // Resolution is delegated to the virtual OnResultAction, which does nothing in this
            // class, so subclasses supply the behaviour.
            await OnResultAction();
        }

        /// <summary>
        /// 安装敏捷检定
        /// </summary>
        public virtual async void InstallAgilityCheck()
        {
            // Unlike the CON and POW records, the DEX record is pre-filled as a success whose
            // result value equals its check value, so readers can use it without a roll.
            RollAgiDice.CheckNameKey =
                BattleHelper.GetLocalizationKeyData(EHeroAttribute.DEX);
            RollAgiDice.CheckValue =
                BattleHelper.GetDiceCheckValue(this, EExploreSkill.None, EHeroAttribute.DEX,
                    ERoleExtraAttribute.None);
            RollAgiDice.ResultValue = RollAgiDice.CheckValue;
            RollAgiDice.Result = EDiceResult.Success;
            GlobalRoleAttrData attrData = BattleHelper.GetAttrIcon(EHeroAttribute.DEX);
            Sprite iconSpr = null;
            await ResourceLibraryHelper.GetResLoad(attrData.IconPathReference, loadSpr => iconSpr = loadSpr);
            RollAgiDice.Icon = iconSpr;
            RollAgiDice.CheckType = EDiceValueType.Attr;
            RollAgiDice.CheckId = 2;
        }


        /// <summary>
        /// 自动安装敏捷检定
        /// </summary>
        public virtual void OnAgilityCheck()
        {
        }


        /// <summary>
        /// 选择行动
        /// </summary>
        public virtual async Task OnSelectBehavirAction(BattleRole role)
        {
            // Both flags are reset first, then the loop polls once per frame until
            // IsActionDecision is set elsewhere. It also stops when the GameWorld singleton no
            // longer exists, so the await cannot stay pending after the world is gone.
            IsActionSelectionFinish = false;
            IsActionDecision = false;
            while (!IsActionDecision)
            {
                if (!Singleton<GameWorld>.HasInstance)
                {
                    break;
                }

                // Each pass waits one frame before testing the flag again.
                await new WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// 结算结果
        /// </summary>
        public virtual async Task OnResultAction()
        {
        }

        /// <summary>
        /// 攻击
        /// </summary>
        /// <param name="damage"></param>
        /// <returns></returns>
        public async Task OnAttack(BattleRole target, int damage)
        {
            // The attack info is passed by reference through the AttackModifiers chain, so each
            // subscriber sees the changes made by the ones before it.
            AttackInfo info = new AttackInfo();
            info.AttackPoint = damage;
            info.target = target;
            AttackModifiers?.Invoke(ref info);
            if (Model != null)
            {
                // The attack animation plays only when the model has an attack sprite clip; the
                // method waits the returned duration before going back to idle, so callers that
                // await OnAttack wait for the whole swing.
                if (Model.CheckSpriteAnimExist("attack"))
                {
                    //播放角色精灵攻击动画
                    float animDuration = Model.PlaySpriteAnim("attack", 1);
                    await new WaitForSeconds(animDuration);
                    Model.PlayIdle(true);
                }
            }
        }

        /// <summary>
        /// 结算受击
        /// </summary>
        /// <param name="attacker">攻击方</param>
        /// <param name="damage">伤害</param>
        /// <param name="damageData">伤害数据</param>
        /// <param name="addData">附加数据</param>
        public async Task OnHit(BattleRole attacker, int damage, DamageData damageData, DamageAdditionalData addData,
            DamageSourceRecord sourceRecord, BattleSkillEffectLogData logData = null, UnityAction action = null)
        {
            // Without a model or data nothing is applied, but the completion callback still runs
            // so the caller's flow continues.
            if (Model == null || Data == null)
            {
                action?.Invoke();

                return;
            }

            bool isWeaponDamage = false;
            if (addData != null)
            {
                // Counts as weapon damage only if the flag is set and a weapon is attached; this
                // later gates the dice-level test and strips fire attributes from the collision
                // list.
                isWeaponDamage = addData.IsWeaponDamage && addData.Weapon != null;
            }

            // The dice result defaults to None without additional data and is only used by the
            // attribute-collision gate.
            EDiceResult result = EDiceResult.None;
            if (addData != null)
                result = addData.DiceResult;

            HitInfo info = new HitInfo()
            {
                Damage = damage,
                Attacker = attacker
            };
            // HitModifiers subscribers run in order, each seeing the HitInfo as left by the
            // previous one.
            HitModifiers?.Invoke(ref info);
            // isMax records whether HP was full before this hit; together with the overkill test
            // further down it decides whether fear spreads.
            bool isMax = Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp)
                         >= Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp);
            long wholeDamage = Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp);
            // Negative damage is clamped to 0 before the unsigned conversion, so Convert.ToUInt32
            // never receives a negative value. Example: damage -5 becomes 0.
            int reduceDamage = Mathf.Clamp(damage, 0, Int32.MaxValue);
            uint HitDamage = Convert.ToUInt32(reduceDamage);
            //播放角色受击动画
            Model.PlayHit("", ERolePointType.Center);
            // Weapon and equipment hit effects play on this role's model after the generic hit
            // animation.
            await PlayEquipsHitEffect();

            #region 护甲表现

            // The shield-hit effect plays when the model's role has armor above 0; it is only
            // visual, and no armor math happens here.
            if (Model.Role != null && Model.Role.Data != null &&
                Model.Role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Armor) > 0)
            {
                await Model.PlayFx("Effect/FX/Battle/ShieldHit/FX_shield_hit", false, ERolePointType.Front);
            }

            #endregion

            // Direct-death damage is forced to maximum HP plus one. Example: against a 20 HP
            // maximum the hit becomes 21, which also passes the overkill test below when HP was
            // full.
            if (damageData.IsDirectDeath)
            {
                HitDamage = Convert.ToUInt32(Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp) + 1);
            }

            // The blood barrier only absorbs Ordinary or Explosion damage; other damage types take
            // the normal HP path even when the buff is present.
            bool isBloodBarrier = BuffHelper.HaveBuff(this, GameConstants.BLOOD_BARRIER_BUFF_ID) &&
                                  (damageData.DamageType == SkillData.EDamageType.Ordinary ||
                                   damageData.DamageType == SkillData.EDamageType.Explosion);
            int changeMp = 0;
            int changeSan = 0;
            int battleSkillId = 0;
            bool isMonsterSkill = false;
            // The attacker's current battle skill id and monster flag are copied into the hit
            // record; with no skill they stay 0 and false.
            if (attacker != null && attacker.CurrentBehaviourData != null &&
                attacker.CurrentBehaviourData.BattleSkillData != null)
            {
                battleSkillId = attacker.CurrentBehaviourData.BattleSkillData.Id;
                isMonsterSkill = attacker.CurrentBehaviourData.BattleSkillData.IsMonsterSkill;
            }

            // The hit record is what the BeHit, BeDamage and attacker Damage triggers receive
            // later, so changes to its fields after this point are visible to them.
            RoleHitData data = new RoleHitData(damageData, addData, (int)HitDamage, battleSkillId, isMonsterSkill);
            data.Attacker = attacker;
            data.Target = this;
            // With the blood barrier, damage is paid from MP instead of HP, and zero damage costs
            // nothing on this path.
            if (isBloodBarrier && HitDamage > 0)
            {
                int curMp = Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentMp);
                int wholeMp = 0;
                // The MP cost is half the damage using unsigned integer division before the float
                // cast, with a minimum of 1. Example: 7 damage costs 3 MP; 1 damage costs 1.
                int reduceMp = Mathf.Max(Mathf.FloorToInt((float)(HitDamage / 2)), 1);
                // When MP is short, the whole MP pool is spent and each missing point costs 3 SAN,
                // capped at current SAN. Example: cost 3, MP 1, SAN 4 gives a shortfall of 2, so 6
                // SAN capped to 4; MP drops by 1 and SAN by 4.
                if (reduceMp > curMp)
                {
                    int curSan = Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan);
                    wholeMp = (reduceMp - curMp) * 3;
                    if (wholeMp > curSan)
                    {
                        wholeMp = curSan;
                    }

                    reduceMp = curMp;
                    // changeMp and changeSan are only set on this shortfall path, and the log
                    // block at the end reads them, so the value-change log entries appear only
                    // when MP ran short.
                    changeMp = reduceMp;
                    changeSan = wholeMp;
                }

                // Changes are passed to ChangeAttr as signed strings; a cost of 3 is sent as -3.
                await Data.ChangeAttr(true, new ChangeAttrData(ERoleExtraAttribute.CurrentMp, (-reduceMp).ToString()));
                if (wholeMp > 0)
                {
                    await Data.ChangeAttr(true,
                        new ChangeAttrData(ERoleExtraAttribute.CurrentSan, (-wholeMp).ToString()));
                }

                // GetHit fires on both paths, but the HP loss, the defeat traits and the fear
                // spread below only happen without the blood barrier.
                await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattleTrigger.GetHit, this);
            }
            else
            {
                GameHelper.MyDebug("--------------伤害检查----------------", 5);
                GameHelper.MyDebug("-----显示跳字伤害:" + HitDamage, 5);

                // SetDamage lowers HP and, for positive damage, fires BeDamage buffs, equipment
                // BeDamage effects and the GetDamage event; the LifeState checks that follow see
                // the state as left by those calls.
                await SetDamage(HitDamage, true, true, data);
                GameHelper.MyDebug("-----跳字伤害显示后血量" + Data.GetRoleExtraAttrValue(
                    ERoleExtraAttribute.CurrentHp), 5);
                await Singleton<GameEventManager>.Instance
                    .TriggerEvent(EGameEvent_BattleTrigger.GetHit, this);
                // If this hit left a role other than the scene hero dead in battle, the attacker
                // gets a concept-trait trigger for defeating a human or, for monsters and mythical
                // creatures, for defeating a monster.
                if (Data.LifeState == ELifeState.Death && BattleHelper.IsInBattle &&
                    this != BattleHelper.SceneHeroInfo && Data != null)
                {
                    if (Data.IsHuman)
                    {
                        await TraitHelper.TriggerConceptTrait(attacker,
                            MOD.EConceptTraitTrigger.DefeateHumanInBattle, 0, 0,
                            BattleHelper.FightContent.CreateInfo.IsRoleRelationTrigger);
                    }
                    else if (Data.RoleType == ERoleType.Monster || Data.RoleType == ERoleType.MythicalCreature)
                    {
                        await TraitHelper.TriggerConceptTrait(attacker,
                            MOD.EConceptTraitTrigger.DefeateMonsterInBattle, 0, 0,
                            BattleHelper.FightContent.CreateInfo.IsRoleRelationTrigger);
                    }
                }

                // Killing a role on one's own side (same IsAlly value, attacker not the victim)
                // fires the attacker's crazy trait for killing an ally.
                if (Data.LifeState == ELifeState.Death && BattleHelper.IsInBattle &&
                    attacker != null && this != attacker && attacker.IsAlly == IsAlly)
                {
                    await TraitHelper.TriggerCrazyTrait(attacker,
                        MOD.ECrazyTraitTrigger.KillAllyInBattle);
                }

                // Overkill fear needs full HP before the hit and final damage above maximum HP.
                // Example: maximum 20 at full HP, 21 damage qualifies while exactly 20 does not.
                if (isMax && (long)HitDamage > Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp))
                {
                    // Charm flips the side: an uncharmed ally or a charmed enemy scares the living
                    // Allies, while an uncharmed enemy or a charmed ally scares the current enemy
                    // wave.
                    if ((IsAlly && !HaveRoleTag(ERoleTag.BeCharmed)) ||
                        (!IsAlly && HaveRoleTag(ERoleTag.BeCharmed)))
                    {
                        for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                        {
                            BattleRole teamLeader = BattleHelper.FightContent.Allies[i];
                            // Dead members and the victim itself are skipped; only humans receive
                            // the scare buff, and the fear animation plays only when they have a
                            // model.
                            if (teamLeader.IsDeath || teamLeader == this)
                            {
                                continue;
                            }

                            if (teamLeader.Data.IsHuman)
                            {
                                await BuffHelper.AddBuff(teamLeader, teamLeader, GameConstants.SCARE_BUFF_ID);
                                if (teamLeader.Model != null)
                                {
                                    teamLeader.Model.PlayFear();
                                }
                            }

                            teamLeader = null;
                        }
                    }
                    else if ((!IsAlly && !HaveRoleTag(ERoleTag.BeCharmed)) ||
                             (IsAlly && HaveRoleTag(ERoleTag.BeCharmed)))
                    {
                        // Same rule as the ally loop, applied to the current wave of enemies.
                        for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                        {
                            BattleRole teamLeader = BattleHelper.FightContent.CurWaveEnemies[i];
                            if (teamLeader.IsDeath || teamLeader == this)
                            {
                                continue;
                            }

                            if (teamLeader.Data.IsHuman)
                            {
                                await BuffHelper.AddBuff(teamLeader, teamLeader, GameConstants.SCARE_BUFF_ID);
                                if (teamLeader.Model != null)
                                {
                                    teamLeader.Model.PlayFear();
                                }
                            }

                            teamLeader = null;
                        }
                    }
                }
            }

            // Life steal uses the clamped incoming damage, before any blood-barrier conversion,
            // times the absolute ratio, rounded down. Example: 7 damage at ratio 0.5 heals the
            // attacker 3, and a result of 0 heals nothing.
            if (attacker != null && damageData.WithSuckBlood && !Mathf.Approximately(damageData.SuckBloodRatio, 0))
            {
                //当前仅做吸血效果，吸CON
                float suckBloodRatio = Mathf.Abs(damageData.SuckBloodRatio);
                int suckValue = Mathf.FloorToInt(reduceDamage * suckBloodRatio);
                if (suckValue > 0)
                {
                    GameHelper.MyDebug("吸血效果生效,回复血量:" + suckValue, 5);
                    // RecoverSelf is not awaited here, so the heal proceeds alongside the rest of
                    // this method.
                    attacker.RecoverSelf(suckValue);
                }
            }

            #region 属性碰撞效果

            // damageAttrs collects each attribute that triggered an interaction, without
            // duplicates; the Gun and LightFire effects further down only re-trigger attributes
            // found in it.
            List<EDamageAttr> damageAttrs = new List<EDamageAttr>();
            if (damageData.AddAttrs != null && damageData.AddAttrs.Count > 0)
            {
                //属性碰撞需要延迟一下
                await new WaitForSeconds(0.2f);
                // In battle, weapon damage triggers attribute collisions only when its dice result
                // reaches at least the DiffSuc level by BattleHelper.GetLevel; non-weapon damage,
                // or any damage outside battle, always continues.
                bool isContinue = true;
                if (BattleHelper.IsInBattle && isWeaponDamage)
                {
                    isContinue = BattleHelper.GetLevel(result) >= BattleHelper.GetLevel(EDiceResult.DiffSuc);
                }

                if (isContinue)
                {
                    List<EDamageAttr> triggerAttrs = new List<EDamageAttr>();
                    triggerAttrs.AddRange(damageData.AddAttrs);
                    // Weapon hits drop FireSource and LightFire from the trigger list, so for
                    // weapon damage those two never enter damageAttrs.
                    if (isWeaponDamage)
                    {
                        //枪械不检测火源和易燃
                        if (triggerAttrs.Contains(EDamageAttr.FireSource))
                        {
                            triggerAttrs.Remove(EDamageAttr.FireSource);
                        }

                        if (triggerAttrs.Contains(EDamageAttr.LightFire))
                        {
                            triggerAttrs.Remove(EDamageAttr.LightFire);
                        }
                    }

                    // Each remaining attribute triggers its interaction in list order; a duplicate
                    // entry in AddAttrs triggers twice but is recorded once.
                    for (int i = 0; i < triggerAttrs.Count; i++)
                    {
                        EDamageAttr addAttr = triggerAttrs[i];
                        await BattleHelper.TriggerDamageAttrInteractionEffect(attacker, this,
                            new DamageAttrInteractionInfoElement()
                            {
                                InteractionType = EInteractionType.DamageAttr,
                                DamageAttr = addAttr
                            });

                        if (!damageAttrs.Contains(addAttr))
                        {
                            damageAttrs.Add(addAttr);
                        }
                    }
                }
            }

            GameHelper.MyDebug("-----属性碰撞检查后血量" + Data.GetRoleExtraAttrValue(
                ERoleExtraAttribute.CurrentHp), 5);

            // Every buff id in the global interaction list that this role carries fires a
            // buff-type interaction, in list order.
            List<int> buffIds = BattleHelper.GetBuffInteractionList();
            if (buffIds.Count > 0)
            {
                for (int i = 0; i < buffIds.Count; i++)
                {
                    int id = buffIds[i];
                    if (!BuffHelper.HaveBuff(this, id))
                    {
                        continue;
                    }

                    await BattleHelper.TriggerDamageAttrInteractionEffect(attacker, this,
                        new DamageAttrInteractionInfoElement()
                        {
                            InteractionType = EInteractionType.Buff,
                            BuffId = id
                        });
                }
            }

            GameHelper.MyDebug("-----buff碰撞检查后血量" + Data.GetRoleExtraAttrValue(
                ERoleExtraAttribute.CurrentHp), 5);

            #endregion

            #region 伤害类型附加的额外效果

            // The add-on effects only run when the damage argument is positive; the blood-barrier
            // path does not suppress them.
            if (damage > 0)
            {
                #region 锐器效果

                if (addData != null && addData.AddEffectTypes != null)
                {
                    if (addData.AddEffectTypes.Contains(EBattleAttackAddEffectType.Bleed))
                    {
                        // Each Bleed entry adds one bleed buff, so two Bleed entries in the list
                        // apply it twice.
                        List<EBattleAttackAddEffectType> lst =
                            addData.AddEffectTypes.FindAll(o => o == EBattleAttackAddEffectType.Bleed);
                        for (int i = 0; i < lst.Count; i++)
                        {
                            await BuffHelper.AddBuff(this, attacker, GameConstants.BLEED_BUFF_ID);
                        }

                        GameHelper.MyDebug("锐器效果生效，添加流血buff", 5);
                    }

                    #endregion

                    #region 钝器效果

                    if (addData.AddEffectTypes.Contains(EBattleAttackAddEffectType.Blunt))
                    {
                        // A blunt hit in battle before the target's action has finished rolls
                        // once: 0 fractures, any other value tries to cancel the target's action.
                        // Outside battle or after acting, blunt always fractures.
                        if (BattleHelper.IsInBattle && CurrentBehaviourData != null &&
                            !CurrentBehaviourData.ActionFinish)
                        {
                            int rndValue = BattleHelper.RandomRange(0, 2); //有50%几率使对方本回合无法行动
                            // When the attacker is the role this data belongs to, the roll is
                            // forced to 0, so fracture always applies.
                            if (Data.Role == attacker) //攻击对象如果是自己，必定添加buff
                            {
                                rndValue = 0;
                            }

                            if (rndValue == 0)
                            {
                                await BuffHelper.AddBuff(this, attacker, GameConstants.FRACTURE_BUFF_ID);
                                GameHelper.MyDebug("钝器效果生效，添加骨折buff", 5);
                            }
                            else
                            {
                                // Cancelling is allowed unless the queued battle skill, or failing
                                // that the queued spell, has CanBeCancelled false, or the action
                                // is already running.
                                bool canSkipSelect = true; //可以中断行动选择使无法直接添加行动状态
                                if (CurrentBehaviourData.BattleSkillData != null)
                                {
                                    canSkipSelect = CurrentBehaviourData.BattleSkillData.CanBeCancelled;
                                }
                                else if (CurrentBehaviourData.MagicData != null)
                                {
                                    canSkipSelect = CurrentBehaviourData.MagicData.CanBeCancelled;
                                }

                                if (!canSkipSelect || CurrentBehaviourData.IsRunning)
                                {
                                    //行动已经完成，无法中断
                                }
                                else
                                {
                                    // isEnemy is computed before Clear, so the attacker's
                                    // ClearEnemyActionSuccess buffs fire only when an opposing
                                    // role's action was cleared.
                                    bool isEnemy = IsAlly != attacker.IsAlly;
                                    await CurrentBehaviourData.Clear();
                                    if (isEnemy)
                                    {
                                        await attacker.TriggerBuffs(EBuffTriggerType.ClearEnemyActionSuccess, this);
                                    }
                                }

                                GameHelper.MyDebug("钝器效果生效，中断目标本回合行动", 5);
                            }
                        }
                        else
                        {
                            await BuffHelper.AddBuff(this, attacker, GameConstants.FRACTURE_BUFF_ID);
                            GameHelper.MyDebug("钝器效果生效，添加骨折buff", 5);
                        }
                    }

                    #endregion

                    #region 骨折效果

                    // Fracture entries add the fracture buff directly, with no roll and no
                    // battle-state condition.
                    if (addData.AddEffectTypes.Contains(EBattleAttackAddEffectType.Fracture))
                    {
                        await BuffHelper.AddBuff(this, attacker, GameConstants.FRACTURE_BUFF_ID);
                        GameHelper.MyDebug("骨折效果生效，添加骨折buff", 5);
                    }

                    #endregion

                    #region 枪支效果

                    if (addData.AddEffectTypes.Contains(EBattleAttackAddEffectType.Gun))
                    {
                        // The gun effect re-triggers FireSource only if FireSource already
                        // triggered earlier in this hit.
                        if (damageAttrs.Contains(EDamageAttr.FireSource))
                        {
                            await BattleHelper.TriggerDamageAttrInteractionEffect(attacker, this,
                                new DamageAttrInteractionInfoElement()
                                {
                                    InteractionType = EInteractionType.DamageAttr,
                                    DamageAttr = EDamageAttr.FireSource
                                });
                        }

                        GameHelper.MyDebug("枪支效果生效，检查能否触发碰撞效果", 5);
                    }

                    #endregion

                    #region 火焰效果

                    // LightFire re-triggers its interaction when it fired earlier, and the burn
                    // buff is added either way.
                    if (addData.AddEffectTypes.Contains(EBattleAttackAddEffectType.LightFire))
                    {
                        if (damageAttrs.Contains(EDamageAttr.LightFire))
                        {
                            await BattleHelper.TriggerDamageAttrInteractionEffect(attacker, this,
                                new DamageAttrInteractionInfoElement()
                                {
                                    InteractionType = EInteractionType.DamageAttr,
                                    DamageAttr = EDamageAttr.LightFire
                                });
                        }

                        await BuffHelper.AddBuff(this, attacker, GameConstants.BURN_BUFF_ID);
                        GameHelper.MyDebug("燃烧效果生效，添加燃烧buff", 5);
                    }

                    #endregion

                    #region 洞察效果

                    // Perceive, Poison and Paralysis each add one buff per hit regardless of how
                    // many times the type appears in the list, because they are tested with
                    // Contains.
                    if (addData.AddEffectTypes.Contains(EBattleAttackAddEffectType.Perceive))
                    {
                        await BuffHelper.AddBuff(this, attacker, GameConstants.WEAK_POINT_BUFF_ID);
                        GameHelper.MyDebug("洞察效果生效，添加弱点buff", 5);
                    }

                    #endregion

                    #region 淬毒效果

                    if (addData.AddEffectTypes.Contains(EBattleAttackAddEffectType.Poison))
                    {
                        await BuffHelper.AddBuff(this, attacker, GameConstants.POISON_BUFF_ID);
                        GameHelper.MyDebug("淬毒效果生效，添加中毒buff", 5);
                    }

                    #endregion

                    #region 麻痹效果

                    if (addData.AddEffectTypes.Contains(EBattleAttackAddEffectType.Paralysis))
                    {
                        await BuffHelper.AddBuff(this, attacker, GameConstants.COMA_BUFF_ID);
                        GameHelper.MyDebug("麻痹效果生效，添加眩晕buff", 5);
                    }

                    #endregion

                    #region 对目标造成一次绝对伤害，这次伤害会中断目标的行动

                    // BreakAction uses the same cancel rules as the blunt branch but applies
                    // regardless of battle state or ActionFinish; an action that cannot be
                    // cancelled shows a flow-log tip instead.
                    if (addData.AddEffectTypes.Contains(EBattleAttackAddEffectType.BreakAction))
                    {
                        bool canSkipSelect = true; //可以中断行动选择使无法直接添加行动状态
                        if (CurrentBehaviourData.BattleSkillData != null)
                        {
                            canSkipSelect = CurrentBehaviourData.BattleSkillData.CanBeCancelled;
                        }
                        else if (CurrentBehaviourData.MagicData != null)
                        {
                            canSkipSelect = CurrentBehaviourData.MagicData.CanBeCancelled;
                        }

                        if (!canSkipSelect || CurrentBehaviourData.IsRunning)
                        {
                            //行动已经完成，无法打断
                            BattleHelper.ShowFlowLogTip("已无法被打断");
                        }
                        else
                        {
                            bool isEnemy = IsAlly != attacker.IsAlly;
                            await CurrentBehaviourData.Clear();
                            if (isEnemy)
                            {
                                await attacker.TriggerBuffs(EBuffTriggerType.ClearEnemyActionSuccess, this);
                            }
                        }

                        GameHelper.MyDebug("打断效果生效，本回合效果生效", 5);
                    }

                    #endregion
                }

                #region 烈焰崇拜额外效果

                // With the fire-worship trait on the attacker, two independent weapon rules apply:
                // while the trait sleeps, a melee weapon sets the attacker on fire, and any plain
                // or dexterity melee weapon sets this target on fire.
                if (attacker != null && TraitHelper.HaveTrait(attacker, GameConstants.WORSHIP_FIRE_TRAIT_ID))
                {
                    if (addData.Weapon != null && addData.Weapon.Config != null &&
                        TraitHelper.GetTraitData(attacker, GameConstants.WORSHIP_FIRE_TRAIT_ID).CurrentState ==
                        ETraitState.Sleepy)
                    {
                        if (addData.Weapon.Config.Weapon.AttackType == SkillData.EAttackType.Melee)
                        {
                            //沉睡状态时，额外规则：自己对目标造成燃烧
                            await BuffHelper.AddBuff(attacker, attacker, GameConstants.BURN_BUFF_ID);
                            GameHelper.MyDebug("烈焰崇拜特质生效,处于沉睡状态,且为近战武器攻击,攻击方添加燃烧buff", 5);
                        }
                    }

                    if (addData.Weapon != null && addData.Weapon.Config != null)
                    {
                        if ((addData.Weapon.Config.Weapon.WeaponTypes.Contains(EWeaponType.None) ||
                             addData.Weapon.Config.Weapon.WeaponTypes.Contains(EWeaponType.Dexterity)) &&
                            addData.Weapon.Config.Weapon.AttackType == SkillData.EAttackType.Melee)
                        {
                            //额外规则：当对目标造成“普通”和“灵敏型”近身攻击伤害时，目标进入燃烧状态。
                            await BuffHelper.AddBuff(this, attacker, GameConstants.BURN_BUFF_ID);
                            GameHelper.MyDebug("烈焰崇拜特质生效,且为普通型或灵敏型近战攻击,受击方添加燃烧buff", 5);
                        }
                    }
                }

                #endregion
            }

            GameHelper.MyDebug("-----额外效果检查后血量" + Data.GetRoleExtraAttrValue(
                ERoleExtraAttribute.CurrentHp), 5);

            // Hit triggers fire only for survivors: BeHit buffs with the hit record, and equipment
            // BeHit effects only for Ordinary damage.
            if (!IsDeath)
            {
                await TriggerBuffs(EBuffTriggerType.BeHit, data);
                if (damageData.DamageType == SkillData.EDamageType.Ordinary)
                {
                    await TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.BeHit);
                }
            }

            #endregion

            GameHelper.MyDebug("-----触发受击方道具额外效果及buff后血量" + Data.GetRoleExtraAttrValue(
                ERoleExtraAttribute.CurrentHp), 5);
            if (attacker != null)
            {
                // Weapon-sourced hits let the attacker's equipment react with the specific weapon,
                // plus an EnemyDie trigger when this hit killed the target.
                if (sourceRecord != null && sourceRecord.SourceType == DamageSourceRecord.EDamageSourceType.Weapon)
                {
                    await attacker.TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.Damage, sourceRecord.Weapon);
                    if (IsDeath)
                    {
                        await attacker.TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.EnemyDie, sourceRecord.Weapon);
                    }
                }

                // Attacker Damage buffs and career focus effects fire for every hit that has an
                // attacker, including blood-barrier hits and zero damage.
                await attacker.TriggerBuffs(EBuffTriggerType.Damage, data);
                await CareerHelper.TriggerCareerFocusSkillEffect(attacker, MOD.ECareerEffectTrigger.Damage,
                    data);
            }

            GameHelper.MyDebug("-----触发攻击方道具额外效果及buff后血量" + Data.GetRoleExtraAttrValue(
                ERoleExtraAttribute.CurrentHp), 5);
            GameHelper.MyDebug("--------------伤害检查结束----------------", 5);
            // Logging needs log data, an active battle and a recorder; blood-barrier hits log MP
            // and SAN losses as value changes instead of HP damage.
            if (logData != null && BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
            {
                if (isBloodBarrier)
                {
                    if (changeMp > 0)
                    {
                        BattleSkillEffectLogData mpLogData = new BattleSkillEffectLogData()
                        {
                            LogType = EBattleLogType.BattleSkill,
                            EffectType = EBattleLogEffectType.ValueChange,
                        };
                        BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(mpLogData, this,
                            BattleHelper.GetLocalizationKeyData(ERoleExtraAttribute.CurrentMp), -changeMp);
                    }

                    if (changeSan > 0)
                    {
                        BattleSkillEffectLogData mpLogData = new BattleSkillEffectLogData()
                        {
                            LogType = EBattleLogType.BattleSkill,
                            EffectType = EBattleLogEffectType.ValueChange,
                        };
                        BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(mpLogData, this,
                            BattleHelper.GetLocalizationKeyData(ERoleExtraAttribute.CurrentSan), -changeSan);
                    }
                }
                else
                {
                    // The normal path logs the final unsigned damage cast back to int, together
                    // with the damage type.
                    BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(logData, this, (int)HitDamage,
                        damageData.DamageType);
                }
            }

            // The callback runs only after everything above has been awaited, and the damage type
            // is recorded in HitTypes after that.
            action?.Invoke();
            AddHitType(damageData.DamageType);
        }

        /// <summary>
        /// 设置伤害
        /// </summary>
        /// <param name="amount">伤害值</param>
        /// <param name="playAnim">是否播放动画</param>
        /// <returns></returns>
        public async Task SetDamage(uint damage, bool playAnim = true, bool showChangeTip = true,
            RoleHitData hitData = null)
        {
            int cur = Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
            // The attacker, when the hit record has one, is passed to ChangeAttr as the source of
            // the change.
            BattleRole from = null;
            if (hitData != null)
            {
                from = hitData.Attacker;
            }

            // The damage is sent as a negative string: 5 damage becomes -5 on current HP.
            await Data.ChangeAttr(true,
                new ChangeAttrData(ERoleExtraAttribute.CurrentHp, (-Mathf.Abs((int)damage)).ToString()), "",
                playAnim, showChangeTip, from);
            // Zero damage still goes through ChangeAttr but fires no BeDamage buffs, equipment
            // BeDamage effects or GetDamage event.
            if (damage > 0)
            {
                await TriggerBuffs(EBuffTriggerType.BeDamage, hitData);
                await TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.BeDamage);
                await Singleton<GameEventManager>.Instance
                    .TriggerEvent<EGameEvent_BattleTrigger>(EGameEvent_BattleTrigger.GetDamage, this);
            }
        }

        /// <summary>
        /// 添加禁止行动类型
        /// </summary>
        /// <param name="type"></param>
        public void AddOffAction(EBattleActionType type)
        {
            // Keeps OffActionTypes free of duplicates, so a single RemoveOffAction call lifts a
            // ban however many times it was added.
            if (!OffActionTypes.Contains(type))
            {
                OffActionTypes.Add(type);
            }
        }

        /// <summary>
        /// 移除禁止行动类型
        /// </summary>
        /// <param name="type"></param>
        public void RemoveOffAction(EBattleActionType type)
        {
            if (OffActionTypes.Contains(type))
            {
                OffActionTypes.Remove(type);
            }
        }

        /// <summary>
        /// 回复生命，跳字提示
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public async Task RecoverSelf(int value, bool playAnim = false, BattleRole source = null)
        {
            int cur = Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
            int wholeHp = Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp);

            // The heal is sent as a positive string with a change tip, and the animation only when
            // playAnim is true; nothing here caps the heal at maximum HP.
            await Data.ChangeAttr(true, new ChangeAttrData(ERoleExtraAttribute.CurrentHp, value.ToString()), "",
                playAnim, true, source);
        }

        /// <summary>
        /// 回复精神，跳字提示
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public async Task RecoverMp(int value)
        {
            // Adds value to current MP with animation and tip and no source role.
            await Data.ChangeAttr(true, new ChangeAttrData(ERoleExtraAttribute.CurrentMp, value.ToString()), "",
                true, true, null);
        }

        /// <summary>
        /// 降低精神，跳字提示
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public async Task ReduceMp(int value)
        {
            // Sends value as given, so the sign passed by the caller decides the direction of the
            // MP change.
            await Data.ChangeAttr(true, new ChangeAttrData(ERoleExtraAttribute.CurrentMp, value.ToString()), "",
                true, true, null);
        }

        /// <summary>
        /// 设置异常状态
        /// </summary>
        /// <returns></returns>
        public async Task SetAbnormalState(EAbnormalState state)
        {
            // Setting the current state again is a no-op, so the coma buff is never added or
            // removed twice for the same state.
            if (state == Data.AbnormalState)
            {
                return;
            }

            EAbnormalState preAbState = Data.AbnormalState;
            // Clearing stores None before removing the coma buff.
            if (state == EAbnormalState.None)
            {
                Data.AbnormalState = state;
                await BuffHelper.RemoveBuff(this, GameConstants.COMA_BUFF_ID, true);
            }
            else
            {
                // Coma is refused outside battle and the state stays unchanged; other states are
                // stored anywhere, and only Coma adds the coma buff, with the role as its own
                // source.
                if (state == EAbnormalState.Coma && !BattleHelper.IsInBattle)
                {
                    return;
                }

                Data.AbnormalState = state;

                if (state == EAbnormalState.Coma)
                {
                    await BuffHelper.AddBuff(this, this, GameConstants.COMA_BUFF_ID);
                }
            }
        }

        /// <summary>
        /// Grants a battle skill from the monster or character table under a source key, so several
        /// sources can grant the same skill; the skill stays until every source has removed it
        /// through RemoveBattleSkill.
        /// </summary>
        public async Task AddBattleSkill(int id, bool isMonsterSkill, string sourceKey)
        {
            if (Data == null)
            {
                return;
            }

            BattleSkillTableData battleSkillData;
            if (isMonsterSkill)
            {
                battleSkillData =
                    Singleton<ResManager>.Instance.MonsterBattleSkillData.Find(o => o.Id == id);
            }
            else
            {
                battleSkillData =
                    Singleton<ResManager>.Instance.CharacterBattleSkillData.Find(o => o.Id == id);
            }

            Game.SkillData.BattleSkillData roleBattleSkillData = null;
            // An existing entry is matched by id alone, so a second source only adds its key to
            // that entry.
            if (Data.BattleSkills != null)
            {
                roleBattleSkillData =
                    Data.BattleSkills.Find(o => o.Id == id);
            }

            // An id missing from the chosen table is ignored without a message.
            if (battleSkillData != null)
            {
                if (battleSkillData.BindingCharacter)
                {
                    if (battleSkillData.BindingCharacters && battleSkillData.BindingDataList != null)
                    {
                        bool IsBindingCharacterRight = false;
                        bool IsNowIsPartner = Data.RoleType == ERoleType.Partner;
                        // With a binding list the role must match one entry: partner entries match
                        // only partner roles whose ConfigId equals PartnerId, and character
                        // entries match only non-partners whose ConfigId equals CharacterId.
                        // Example: a partner with ConfigId 12 passes on an entry with IsPartner
                        // and PartnerId 12, while a non-partner skips that entry.
                        for (int i = 0; i < battleSkillData.BindingDataList.Count; i++)
                        {
                            BattleSkillBindingCharacterData battleBindingData = battleSkillData.BindingDataList[i];
                            if (battleBindingData.IsPartner && battleBindingData.PartnerId > 0)
                            {
                                if (IsNowIsPartner)
                                {
                                    if (battleBindingData.PartnerId == this.Data.ConfigId)
                                    {
                                        IsBindingCharacterRight = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }

                            if (battleBindingData.CharacterId <= 0)
                            {
                                continue;
                            }

                            if (IsNowIsPartner)
                            {
                                continue;
                            }

                            if (battleBindingData.CharacterId == this.Data.ConfigId)
                            {
                                IsBindingCharacterRight = true;
                                break;
                            }
                        }

                        if (IsBindingCharacterRight == false)
                        {
                            Debug.Log($"技能{id}不满足绑定条件");
                            return;
                        }
                    }
                    else
                    {
                        // Without a list, a single BindingCharacterId above 0 must equal ConfigId;
                        // 0 or less means no character restriction.
                        if (battleSkillData.BindingCharacterId > 0 &&
                            battleSkillData.BindingCharacterId != Data.ConfigId)
                        {
                            Debug.Log($"技能{id}绑定了角色：{battleSkillData.BindingCharacterId}");
                            return;
                        }
                    }

                    // The hero binding is checked after either character check, and non-hero roles
                    // are refused.
                    if (battleSkillData.BindingHero && !IsHero)
                    {
                        Debug.Log($"技能{id}绑定了玩家角色");
                        return;
                    }
                }

                // A new entry is installed from the table data and gets its first source key;
                // otherwise only the key is added to the existing entry. Data.BattleSkills must be
                // non-null when the skill is new.
                if (roleBattleSkillData == null)
                {
                    Game.SkillData.BattleSkillData skillData = new Game.SkillData.BattleSkillData();
                    skillData.Install(battleSkillData);
                    skillData.AddRecordKey(sourceKey);
                    Data.BattleSkills.Add(skillData);
                }
                else
                {
                    roleBattleSkillData.AddRecordKey(sourceKey);
                }
            }
        }

        public async Task RemoveBattleSkill(int id, bool isMonsterSkill, string sourceKey)
        {
            if (Data == null || Data.BattleSkills == null)
            {
                return;
            }

            // Only the first entry matching both id and monster flag is changed; it is removed
            // once it has no source keys left. Example: granted under keys A and B, removing A
            // keeps the skill and removing B then deletes it.
            for (int i = 0; i < Data.BattleSkills.Count; i++)
            {
                Game.SkillData.BattleSkillData skillData = Data.BattleSkills[i];
                if (skillData.Id == id && skillData.IsMonsterSkill == isMonsterSkill)
                {
                    skillData.RemoveRecordKey(sourceKey);
                    if (!skillData.HaveRecordKey())
                    {
                        Data.BattleSkills.RemoveAt(i);
                    }

                    break;
                }
            }
        }

        public async Task AddMagicSkill(int id, string sourceKey)
        {
            // Same source-key scheme as AddBattleSkill, using the magic table; Data and its
            // MagicSkills list must be non-null when the spell is new.
            MagicData magicData =
                Singleton<ResManager>.Instance.MagicSkillData.Find(o => o.Id == id);
            Game.SkillData.MagicSkillData roleMagicData = null;
            if (Data.MagicSkills != null)
            {
                roleMagicData =
                    Data.MagicSkills.Find(o => o.Id == id);
            }

            if (magicData != null)
            {
                // A bound spell must match ConfigId exactly and then pass the hero check; a
                // failure is logged as an error and nothing is added.
                if (magicData.BindingCharacter)
                {
                    if (magicData.BindingCharacterId != Data.ConfigId)
                    {
                        Debug.LogError($"法术{id}绑定了角色：{magicData.BindingCharacterId}");
                        return;
                    }

                    if (magicData.BindingHero && !IsHero)
                    {
                        Debug.LogError($"法术{id}绑定了玩家角色");
                        return;
                    }
                }

                if (roleMagicData == null)
                {
                    Game.SkillData.MagicSkillData skillData = new Game.SkillData.MagicSkillData();
                    skillData.Install(magicData);
                    skillData.AddRecordKey(sourceKey);
                    Data.MagicSkills.Add(skillData);

                    // New spells turn on the menu's magic tip for the hero and, for allies outside
                    // battle when tips are enabled, open the change-info panel and wait for it.
                    if (IsHero)
                    {
                        PrefabSingleton<UIModuleMenuPanel>.Instance.ActiveMagicTip(true);
                    }

                    if (IsAlly && BattleHelper.CanShowMagicChangeTip && !BattleHelper.IsInBattle)
                    {
                        //用于场景中buff添加法术
                        ChangeInfoData changeInfoData = new ChangeInfoData();
                        changeInfoData.CreatMagicGetData(id);
                        changeInfoData.SetDefaultTitleStr(EChangeType.MagicGet);
                        await PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.Open(changeInfoData, false, true);
                    }
                }
                else
                {
                    roleMagicData.AddRecordKey(sourceKey);
                }
            }
        }

        public async Task RemoveMagicSkill(int id, string sourceKey, bool deleteFromSource = false)
        {
            // Walks backwards so RemoveAt does not shift entries still to be visited. The first
            // entry with this id, counted from the end, drops the key and ends the loop; with
            // deleteFromSource set, entries visited before it that hold the source key also drop
            // it and are removed once keyless.
            for (int i = Data.MagicSkills.Count - 1; i >= 0; i--)
            {
                Game.SkillData.MagicSkillData skillData = Data.MagicSkills[i];
                if (skillData.Id == id)
                {
                    skillData.RemoveRecordKey(sourceKey);
                    if (!skillData.HaveRecordKey())
                    {
                        Data.MagicSkills.RemoveAt(i);
                    }

                    break;
                }

                if (deleteFromSource && skillData.SourceKeyRecord.Contains(sourceKey))
                {
                    skillData.RemoveRecordKey(sourceKey);
                    if (!skillData.HaveRecordKey())
                    {
                        Data.MagicSkills.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// 添加行动通关需求
        /// </summary>
        public void AddRelationPassKey(string key)
        {
            // Keys form a set on Data; a null Data ignores the call and a null list is created on
            // first use.
            if (Data == null)
            {
                return;
            }

            if (Data.RelationPassList == null)
            {
                Data.RelationPassList = new List<string>();
            }

            if (!Data.RelationPassList.Contains(key))
            {
                Data.RelationPassList.Add(key);
            }
        }

        /// <summary>
        /// 移除行动通关需求
        /// </summary>
        public void RemoveRelationPassKey(string key)
        {
            if (Data == null || Data.RelationPassList == null)
            {
                return;
            }

            if (Data.RelationPassList.Contains(key))
            {
                Data.RelationPassList.Remove(key);
            }
        }

        public bool IsRelationPass
        {
            get
            {
                // Passes when at least one relation key is recorded; null Data or a null list
                // count as not passed.
                if (Data == null)
                {
                    return false;
                }

                if (Data.RelationPassList == null)
                {
                    return false;
                }

                if (Data.RelationPassList.Count > 0)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Central life-state transition. Death is first offered to BeforeDeath buffs and fall
        /// immunity, then to the fight's death-immunity table, and only after that is the state
        /// recorded, animated and propagated.
        /// </summary>
        public async Task SetLiftState(ELifeState state, bool directFadeInBattle = false, bool enableFracture = true)
        {
            if (Data == null)
            {
                GameHelper.MyDebug("Data 为空");
                return;
            }

            if (state == Data.LifeState)
            {
                return;
            }

            // When a buff grants fall immunity, the death turns into a severe wound and ImmuDeath
            // buffs fire; the rest of the method then runs as a severe wound.
            if (state == ELifeState.Death)
            {
                await TriggerBuffs(EBuffTriggerType.BeforeDeath);
                if (BuffHelper.ImmuneFallCheck(this))
                {
                    state = ELifeState.SevereWound;
                    await TriggerBuffs(EBuffTriggerType.ImmuDeath);
                }
            }

            // A table entry consumes one immunity: HP is raised to 1 if it is 0 or lower,
            // ImmuDeath fires, and the method returns with LifeState unchanged.
            if (state == ELifeState.Death && BattleHelper.IsInBattle && BattleHelper.FightContent != null &&
                BattleHelper.FightContent.ImmuDeathTable.ContainsKey(this))
            {
                BattleHelper.FightContent.RemoveImmuDeathCount(this);
                if (Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp) <= 0)
                {
                    await Data.ChangeAttr(true,
                        new ChangeAttrData(ERoleExtraAttribute.CurrentHp, 1.ToString()), "", false, false, null);
                }

                await TriggerBuffs(EBuffTriggerType.ImmuDeath);
                return;
            }

            // The game record is written before any state change or side effect.
            Singleton<GameRecordManager>.Instance.AddGameRecord(IsHero, Data.ConfigId, state);
            ELifeState preState = Data.LifeState;
            // A severe wound never leaves HP at 0 or below; it is set to 1.
            if (state == ELifeState.SevereWound && Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp) <= 0)
            {
                await Data.ChangeAttr(true, new ChangeAttrData(ERoleExtraAttribute.CurrentHp, 1.ToString(), false), "",
                    false, false, null); //设置一点血量
            }

            // Death straight from Healthy also fractures humans when enableFracture is true; the
            // single & evaluates both operands but gives the same result as && here.
            if (state == ELifeState.Death)
            {
                //死亡
                if (preState == ELifeState.Healthy & enableFracture && Data.IsHuman)
                {
                    //从正常状态变为重伤,添加骨折buff
                    await BuffHelper.AddBuff(this, this, GameConstants.FRACTURE_BUFF_ID);
                }

                // Death clears any abnormal state, which removes the coma buff, before the death
                // animation plays.
                await SetAbnormalState(EAbnormalState.None);
                if (Model != null)
                {
                    await Model.PlayDeath(directFadeInBattle);
                }

                // Grab links are broken in both directions: a grabber's own grab data is cleared,
                // and a grabbed role's grabber has its grab data cleared.
                if (BattleHelper.IsInBattle)
                {
                    if (GrabData != null) //结束抢夺状态
                    {
                        await BattleHelper.FightContent.ClearGrabRoleData(this);
                    }

                    if (IsGrabbed)
                    {
                        BattleRole grabSource = BattleHelper.FightContent.GetGrabSource(this);
                        if (grabSource != null)
                        {
                            await BattleHelper.FightContent.ClearGrabRoleData(grabSource);
                        }
                    }
                }

                // The order is Death buffs, then the fight's enemy-death buff effects, then
                // post-death buff cleanup, then hero failure.
                await TriggerBuffs(EBuffTriggerType.Death);

                if (BattleHelper.IsInBattle)
                {
                    await BattleHelper.FightContent.TriggerEnemyDeathBuffEffect(this);
                }

                await BuffHelper.ClearBuffAfterDeath(this);

                // A dead hero ends the current challenge through HallWorld.ChallengeFailure.
                if (IsHero)
                {
                    Singleton<HallWorld>.Instance.ChallengeFailure();
                }
            }
            else if (state == ELifeState.SevereWound)
            {
                //从正常状态变为重伤,添加骨折buff
                if (preState == ELifeState.Healthy & enableFracture && Data.IsHuman)
                {
                    //从正常状态变为重伤,添加骨折buff
                    await BuffHelper.AddBuff(this, this, GameConstants.FRACTURE_BUFF_ID);
                }

                // Investigators and partners gain adrenaline on a severe wound in battle, limited
                // by AdrenalineEffectCount, which starts at 1 and is reset for each battle by
                // InitBattleTempDataOnEnterBattle.
                if (Data.RoleType == ERoleType.Investigator || Data.RoleType == ERoleType.Partner)
                {
                    if (BattleHelper.IsInBattle && AdrenalineEffectCount > 0)
                    {
                        //获得肾上腺素
                        await BuffHelper.AddBuff(this, this, GameConstants.ADRENALINE_BUFF_ID);
                        AdrenalineEffectCount--;
                    }
                }
            }

            // Any state other than death shows the HUD again.
            if (state != ELifeState.Death && Model != null && Model.Hud != null)
            {
                Model.Hud.gameObject.SetActive(true);
            }

            bool refreshPosBuff = false;
            // Position buffs are refreshed whenever the role enters or leaves death; a revive also
            // returns the model to idle.
            if (preState == ELifeState.Death && state != ELifeState.Death)
            {
                if (Model != null)
                {
                    Model.PlayIdle(false);
                    Model.PlayModelAnim("Idle");
                }

                refreshPosBuff = true;
            }

            if (preState != ELifeState.Death && state == ELifeState.Death)
            {
                refreshPosBuff = true;
            }

            // Revive buffs fire before LifeState is updated, while Data still says Death.
            if (Data.LifeState == ELifeState.Death && state != ELifeState.Death)
            {
                await TriggerBuffs(EBuffTriggerType.Revive);
            }

            // The state is stored only here, after all the transitions above, so the in-battle
            // fight-over check sees the new state.
            Data.LifeState = state;
            if (BattleHelper.IsInBattle)
            {
                await TriggerBuffs(EBuffTriggerType.LifeStateChangeBeforeFIghtOverCheck);
                await BattleHelper.FightContent.CheckFightOver(true, false);
            }

            if (state == ELifeState.Death)
            {
                await TriggerBuffs(EBuffTriggerType.AfterDeath);
            }

            // Human deaths notify every living ally and current enemy through HumanDeathInBattle,
            // with the dead role as the second argument; the death pose and hidden HUD apply to
            // humans only when DirectDeathInBattle is set, but always to non-humans.
            if (BattleHelper.IsInBattle && Data.LifeState == ELifeState.Death)
            {
                if (Data.IsHuman)
                {
                    if (BattleHelper.FightContent.DirectDeathInBattle)
                    {
                        //战中死亡直接显示占位
                        if (Model != null)
                        {
                            await Model.PlayDeathModelAnim();
                            if (Model.Hud != null)
                            {
                                Model.Hud.gameObject.SetActive(false);
                            }
                        }
                    }

                    //人类死亡好感低落（队友）
                    for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                    {
                        BattleRole battleRole = BattleHelper.FightContent.Allies[i];
                        if (!battleRole.IsDeath)
                        {
                            await Singleton<GameEventManager>.Instance.TriggerEvent(
                                EGameEvent_GamePlay.HumanDeathInBattle, battleRole, this);
                        }
                    }

                    for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                    {
                        BattleNpcRole enemy = BattleHelper.FightContent.CurWaveEnemies[i];
                        if (!enemy.IsDeath)
                        {
                            await Singleton<GameEventManager>.Instance.TriggerEvent(
                                EGameEvent_GamePlay.HumanDeathInBattle, enemy, this);
                        }
                    }
                }
                else
                {
                    if (Model != null)
                    {
                        await Model.PlayDeathModelAnim();
                        if (Model.Hud != null)
                        {
                            Model.Hud.gameObject.SetActive(false);
                        }
                    }
                }

                // A role that dies during the action stage is marked as having finished selection,
                // so anything waiting on IsActionSelectionFinish for it can move on.
                if (!IsActionSelectionFinish && BattleHelper.FightContent.CurrentPhase == EFightPhase.ActionStage)
                {
                    IsActionSelectionFinish = true;
                }
            }

            // The front and back position buffs are updated for the side the role is on.
            if (refreshPosBuff && BattleHelper.IsInBattle)
            {
                if (IsAlly)
                {
                    await BattleHelper.FightContent.UpdateFrontAndBackBuff(true);
                }
                else
                {
                    await BattleHelper.FightContent.UpdateFrontAndBackBuff(false);
                }
            }

            // LifeStateChange fires for every stored change, in or out of battle.
            await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.LifeStateChange, this, state);

            //召唤类角色，跟随KeyRole判定
            if (IsSummonRole)
            {
                // When a summoned role changes state, every member of its side (the current enemy
                // wave, or all allies) fires SummonRoleDie buffs whatever the new state is; this
                // reads FightContent, so it needs an active fight.
                List<BattleRole> teameats = new List<BattleRole>();
                if (!IsAlly)
                {
                    teameats.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                }
                else
                {
                    teameats.AddRange(BattleHelper.FightContent.AllAllies);
                }

                for (int i = 0; i < teameats.Count; i++)
                {
                    await teameats[i].TriggerBuffs(EBuffTriggerType.SummonRoleDie);
                }
            }
        }

        /// <summary>
        /// 获得当前所有道具
        /// </summary>
        /// <returns></returns>
        public List<MOD_Dynamic_Item> GetCurrentAllItem()
        {
            // Same result as AllItem: weapons, bag, then equips, with null slots dropped.
            List<MOD_Dynamic_Item> allItem = new List<MOD_Dynamic_Item>();
            allItem.AddRange(Data.Weapons);
            allItem.AddRange(Data.BagItems);
            allItem.AddRange(Data.Equips);
            return allItem.Where(o => o != null).ToList();
        }

        public int GetItemNumber(int id)
        {
            List<MOD_Dynamic_Item> allItem = new List<MOD_Dynamic_Item>();
            allItem.AddRange(Data.Weapons);
            allItem.AddRange(Data.BagItems);
            allItem.AddRange(Data.Equips);
            allItem = allItem.Where(o => o != null).ToList();
            // Counts matching entries across weapons, bag and equips, so each entry with the id
            // adds one.
            int count = 0;
            for (int i = 0; i < allItem.Count; i++)
            {
                if (allItem[i].Id == id)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// 获得所有道具
        /// </summary>
        /// <returns></returns>
        public async Task GetAllItem()
        {
            // Takes a snapshot first so RemoveItem can change the role's lists without disturbing
            // the loop; every item is removed and then shown together in the reward panel, which
            // is skipped when there were none.
            List<MOD_Dynamic_Item> tmpItems = GetCurrentAllItem();
            for (int i = 0; i < tmpItems.Count; i++)
            {
                await tmpItems[i].RemoveItem(this);
            }

            if (tmpItems.Count > 0)
            {
                await PrefabSingleton<UIRewardPanel>.Instance.ShowReward(tmpItems);
            }
        }

        /// <summary>
        /// 装备道具触发效果
        /// </summary>
        /// <param name="type"></param>
        public async Task TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType type, MOD_Dynamic_Item specItem = null,
            MOD_Dynamic_Item sourceItem = null)
        {
            if (Data != null)
            {
                // Forwards to RoleData with this role; specItem and sourceItem are passed through
                // unchanged.
                await Data.TriggerEquipItemEffect(type, this, specItem, sourceItem);
            }
        }

        /// <summary>
        /// 装备道具技能使用触发效果
        /// </summary>
        /// <param name="skillId"></param>
        public async Task TriggerEquipsSkillUsageEffect(int skillId)
        {
            if (Data != null)
            {
                for (int i = 0; i < Data.Equips.Count; i++)
                {
                    MOD_Dynamic_Item item = Data.Equips[i];
                    if (item == null)
                    {
                        continue;
                    }
                }

                for (int i = 0; i < Data.Weapons.Count; i++)
                {
                    MOD_Dynamic_Item item = Data.Weapons[i];
                    if (item == null)
                    {
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// 触发Buff
        /// </summary>
        /// <param name="trigger"></param>
        public async Task TriggerBuffs(EBuffTriggerType trigger, params object[] args)
        {
            if (Data != null && Data.BuffList != null)
            {
                // Works on a copy of the buff list, so buffs added or removed while triggering do
                // not disturb the loop; buffs without config are skipped.
                List<BuffData> allBuffs = new List<BuffData>();
                allBuffs.AddRange(Data.BuffList.Where(o => o.Config != null));
                // Sorted ascending by Priority and walked from the end, so the highest priority
                // fires first. Example: priorities 1, 5 and 3 fire in the order 5, 3, 1.
                allBuffs.Sort((x, y) => x.Config.Priority.CompareTo(y.Config.Priority));
                for (int i = allBuffs.Count - 1; i >= 0; i--)
                {
                    if (i >= allBuffs.Count)
                    {
                        continue;
                    }

                    await allBuffs[i].TriggerBuff(this, trigger, args);
                }
            }

            //控制角色多抓取buff的触发也需要触发
            if (GrabData != null && GrabData.Role != null)
            {
                // A role held through GrabData fires the same trigger with the same arguments
                // afterwards; nested grabs recurse down the chain.
                await GrabData.Role.TriggerBuffs(trigger, args);
            }
        }

        /// <summary>
        /// 仅触发特定buff
        /// </summary>
        /// <param name="trigger"></param>
        /// <param name="buffIds"></param>
        public async Task TriggerSpecificBuffs(EBuffTriggerType trigger, List<int> buffIds, params object[] args)
        {
            // A null or empty id list does nothing at all, not even for the grabbed role; use
            // TriggerBuffs to fire every buff.
            if (buffIds == null || buffIds.Count == 0)
            {
                return;
            }

            if (Data != null && Data.BuffList != null)
            {
                List<BuffData> allBuffs = new List<BuffData>();
                // Filters to the listed ids, then fires in the same priority order as
                // TriggerBuffs.
                allBuffs.AddRange(Data.BuffList.Where(o => o.Config != null && buffIds.Contains(o.Id)));
                allBuffs.Sort((x, y) => x.Config.Priority.CompareTo(y.Config.Priority));
                for (int i = allBuffs.Count - 1; i >= 0; i--)
                {
                    if (i >= allBuffs.Count)
                    {
                        continue;
                    }

                    await allBuffs[i].TriggerBuff(this, trigger, args);
                }
            }

            //控制角色多抓取buff的触发也需要触发
            if (GrabData != null && GrabData.Role != null)
            {
                await GrabData.Role.TriggerSpecificBuffs(trigger, buffIds, args);
            }
        }

        /// <summary>
        /// 触发Buff禁用效果
        /// </summary>
        /// <param name="trigger"></param>
        public async Task TriggerEquipSkillDisableBuffs(EBuffTriggerType trigger)
        {
            if (Data != null && Data.BuffList != null)
            {
                // Same copy, sort and reverse walk as TriggerBuffs, calling each buff's disable
                // handler; unlike TriggerBuffs, a grabbed role is not included.
                List<BuffData> allBuffs = new List<BuffData>();
                allBuffs.AddRange(Data.BuffList.Where(o => o.Config != null));
                allBuffs.Sort((x, y) => x.Config.Priority.CompareTo(y.Config.Priority));
                for (int i = allBuffs.Count - 1; i >= 0; i--)
                {
                    if (i >= allBuffs.Count)
                    {
                        continue;
                    }

                    await allBuffs[i].TriggerEquipSkillDisableBuff(this, trigger);
                }
            }
        }

        /// <summary>
        /// 在回合结束阶段判断状态
        /// </summary>
        public async Task CheckBuffDisableStateOnRoundEnd()
        {
            if (Data != null && Data.DisableBuffsData != null && Data.BuffList != null)
            {
                // Records which buffs are disabled before counting down the disable rounds; those
                // no longer disabled afterwards fire their enable effect, so re-enabling is
                // reported once, at the round end where it happens.
                List<BuffData> disableBuff = new List<BuffData>();
                for (int i = 0; i < Data.BuffList.Count; i++)
                {
                    BuffData buffData = Data.BuffList[i];
                    if (buffData.DisableBuff)
                    {
                        disableBuff.Add(buffData);
                    }
                }

                Data.DisableBuffsData.ReduceBuffDisableRound();
                for (int i = 0; i < disableBuff.Count; i++)
                {
                    BuffData buffData = disableBuff[i];
                    if (!buffData.DisableBuff)
                    {
                        await buffData.TriggerBuffEnableEffect();
                    }
                }
            }
        }

        /// <summary>
        /// 角色是否有某个道具
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool HaveItem(int id)
        {
            if (Data == null)
            {
                return false;
            }

            // Searches weapons, bag and equips through AllItem; null Data counts as not having the
            // item.
            return AllItem.Find(o => o.Id == id) != null ? true : false;
        }

        public List<MOD_Dynamic_Item> GetItems(int itemId)
        {
            // The order differs from AllItem: bag items, then weapons, then equips; null Data
            // gives an empty list.
            List<MOD_Dynamic_Item> lst = new List<MOD_Dynamic_Item>();
            if (Data != null)
            {
                List<MOD_Dynamic_Item> bagItems =
                    Data.BagItems.Where(o => o != null && o.Id == itemId).ToList();
                List<MOD_Dynamic_Item> weapons =
                    Data.Weapons.Where(o => o != null && o.Id == itemId).ToList();
                List<MOD_Dynamic_Item> equips =
                    Data.Equips.Where(o => o != null && o.Id == itemId).ToList();
                lst.AddRange(bagItems);
                lst.AddRange(weapons);
                lst.AddRange(equips);
            }

            return lst;
        }

        /// <summary>
        /// 是否有护甲
        /// </summary>
        /// <returns></returns>
        public bool HaveArmor()
        {
            // Armor counts only when its value is above 0; null Data means no armor.
            if (Data != null && Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Armor) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获得护甲值
        /// </summary>
        /// <returns></returns>
        public int GetArmorValue()
        {
            if (Data != null)
            {
                return Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Armor);
            }

            return 0;
        }

        /// <summary>
        /// 是否有固定的伤害类型
        /// </summary>
        /// <returns></returns>
        public bool HaveFixedDamageType()
        {
            // The role's own fixed type is checked first, then any equip, then any weapon, and any
            // one of them is enough; Data must be non-null.
            bool ret = false;
            if (Data.HaveFixedDamageType())
            {
                ret = true;
            }

            if (Data.Equips != null)
            {
                for (int i = 0; i < Data.Equips.Count; i++)
                {
                    MOD_Dynamic_Item equip = Data.Equips[i];
                    if (equip != null && equip.IsFixedDamageType)
                    {
                        ret = true;
                        break;
                    }
                }
            }

            if (Data.Weapons != null)
            {
                for (int i = 0; i < Data.Weapons.Count; i++)
                {
                    MOD_Dynamic_Item weapon = Data.Weapons[i];
                    if (weapon != null && weapon.IsFixedDamageType)
                    {
                        ret = true;
                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 获得固定伤害类型
        /// </summary>
        /// <returns></returns>
        public SkillData.EDamageType GetFixedDamageType()
        {
            // Same precedence as HaveFixedDamageType: role data first, then the first flagged
            // equip, then the first flagged weapon, falling back to Ordinary.
            if (Data.HaveFixedDamageType())
            {
                return Data.FixedDamageTypeData.DamageType;
            }

            if (Data.Equips != null)
            {
                for (int i = 0; i < Data.Equips.Count; i++)
                {
                    MOD_Dynamic_Item equip = Data.Equips[i];
                    if (equip != null && equip.IsFixedDamageType)
                    {
                        return equip.FixedDamageType;
                    }
                }
            }

            if (Data.Weapons != null)
            {
                for (int i = 0; i < Data.Weapons.Count; i++)
                {
                    MOD_Dynamic_Item weapon = Data.Weapons[i];
                    if (weapon != null && weapon.IsFixedDamageType)
                    {
                        return weapon.FixedDamageType;
                    }
                }
            }

            return SkillData.EDamageType.Ordinary;
        }

        /// <summary>
        /// 播放道具击中受击者的特效
        /// </summary>
        public async Task PlayEquipsHitEffect()
        {
            if (Data == null)
            {
                return;
            }

            // Weapon effects play first, then equipment effects, each awaited in turn; slots
            // missing a config, definition or model are skipped.
            if (Data.Weapons != null)
            {
                for (int i = 0; i < Data.Weapons.Count; i++)
                {
                    if (Data.Weapons[i] != null && Model != null && Data.Weapons[i].Config != null &&
                        Data.Weapons[i].Config.Weapon != null && Data.Weapons[i].Config.Weapon.Def != null)
                    {
                        await Model.PlayFx(Data.Weapons[i].Config.Weapon.Def.FxPath, false,
                            Data.Weapons[i].Config.Weapon.Def.PointType);
                    }
                }
            }

            if (Data.Equips != null)
            {
                for (int i = 0; i < Data.Equips.Count; i++)
                {
                    if (Data.Equips[i] != null && Model != null && Data.Equips[i].Config != null &&
                        Data.Equips[i].Config.Equip != null && Data.Equips[i].Config.Equip.Def != null)
                    {
                        await Model.PlayFx(Data.Equips[i].Config.Equip.Def.FxPath, false,
                            Data.Equips[i].Config.Equip.Def.PointType);
                    }
                }
            }
        }

        /// <summary>
        /// 是否拥有特定的角色标签
        /// </summary>
        public bool HaveRoleTag(ERoleTag tag)
        {
            // Null Data means no tags; RoleTags itself must be non-null.
            return Data != null && Data.RoleTags.Contains(tag);
        }

        /// <summary>
        /// 添加角色标签
        /// </summary>
        public void AddRoleTag(ERoleTag tag)
        {
            // Tags form a set: adding twice keeps one entry, so one RemoveRoleTag call clears it.
            if (Data != null && !Data.RoleTags.Contains(tag))
            {
                Data.RoleTags.Add(tag);
            }
        }

        /// <summary>
        /// 移除角色标签
        /// </summary>
        public void RemoveRoleTag(ERoleTag tag)
        {
            if (Data != null && Data.RoleTags.Contains(tag))
            {
                Data.RoleTags.Remove(tag);
            }
        }

        /// <summary>
        /// 是否关闭技能图标
        /// </summary>
        /// <returns></returns>
        public bool CheckCloseSkillIcon(bool beforeAction)
        {
            // The icon closes if the role cannot act, has no queued skill or spell, or has already
            // finished acting; a null behaviour data counts as both of the last two.
            bool isDeath = IsUnableAct;
            bool isNoActionData = CurrentBehaviourData == null || (CurrentBehaviourData.BattleSkillData == null
                                                                   && CurrentBehaviourData.MagicData == null);
            bool hadAction = CurrentBehaviourData == null || CurrentBehaviourData.ActionFinish;
            return isDeath || isNoActionData || hadAction;
        }

        /// <summary>
        /// 是否能被选择为目标
        /// </summary>
        /// <param name="attacker"></param>
        /// <returns></returns>
        public bool CheckCanBeSelectedAsTarget(BattleRole attacker, bool ignoreTeamCheck = false)
        {
            // With no attacker only the CannotSelect tag blocks selection.
            if (attacker == null)
            {
                return !HaveRoleTag(ERoleTag.CannotSelect);
            }

            // Same-side targets are always selectable unless ignoreTeamCheck is set, in which case
            // they go through the tag checks below.
            if (attacker.IsAlly == IsAlly && !ignoreTeamCheck)
            {
                //友军
                return true;
            }

            // An attacker tagged IgnoreCannotSelectLimit can pick any target.
            if (attacker.HaveRoleTag(ERoleTag.IgnoreCannotSelectLimit))
            {
                //攻击者拥有无选中者限制标签
                return true;
            }

            // Mythical creature and great-old-one attackers are also stopped by CannotSelectSp,
            // others only by CannotSelect. Example: a target tagged only CannotSelectSp can be
            // picked by an investigator but not by a mythical creature.
            if (attacker.Data.RoleType == ERoleType.MythicalCreature || attacker.Data.RoleType == ERoleType.GreatOldOnes)
            {
                //蔚兰神话生物无视所有禁止被选为目标的标记
                return !HaveRoleTag(ERoleTag.CannotSelect) && !HaveRoleTag(ERoleTag.CannotSelectSp);
            }

            return !HaveRoleTag(ERoleTag.CannotSelect);
        }

        /// <summary>
        /// 获得所有检测固定结果的数据
        /// </summary>
        /// <param name="attr"></param>
        /// <param name="skill"></param>
        /// <param name="extraAttr"></param>
        /// <returns></returns>
        public MOD.FixedDiceResultData.FixedResultElement GetFixedDiceElement(EHeroAttribute attr, EExploreSkill skill,
            ERoleExtraAttribute extraAttr, bool isCustomSkill = false)
        {
            if (Data == null)
            {
                return null;
            }

            if (Data.FixedDiceResults != null)
            {
                // Returns the first element that matches: one marked IsAll, one whose attribute,
                // skill or extra attribute equals a non-None argument, or one that includes custom
                // skills when isCustomSkill is set. A None argument never matches on its own
                // field.
                for (int i = 0; i < Data.FixedDiceResults.FixedResults.Count; i++)
                {
                    MOD.FixedDiceResultData.FixedResultElement resultElement = Data.FixedDiceResults.FixedResults[i];
                    bool isAttrCheck = attr != EHeroAttribute.None && resultElement.Attribute == attr;
                    bool isSkillCheck = skill != GamePlayEvent.EExploreSkill.None && resultElement.Skill == skill;
                    bool isExtraAttrCheck = extraAttr != ERoleExtraAttribute.None &&
                                            resultElement.ExtraAttr == extraAttr;
                    bool isCustomSkillCheck = isCustomSkill && resultElement.IncludeCustomSkill;
                    if (resultElement.IsAll || isAttrCheck || isSkillCheck || isExtraAttrCheck || isCustomSkillCheck)
                    {
                        return resultElement;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 添加角色所受伤害类型
        /// </summary>
        public void AddHitType(SkillData.EDamageType hitType)
        {
            // HitTypes keeps each damage type once until ClearHitType; UnInstall clears it when a
            // model existed, and Install recreates it.
            if (!HitTypes.Contains(hitType))
            {
                HitTypes.Add(hitType);
            }
        }

        /// <summary>
        /// 清空受伤类型
        /// </summary>
        public void ClearHitType()
        {
            HitTypes.Clear();
        }

        /// <summary>
        /// 设置战斗站位
        /// </summary>
        /// <param name="pos"></param>
        public void SetPositionInBattle(int pos)
        {
            PositionInBattle = pos;
        }

        /// <summary>
        /// 初始化进入战斗时的临时数据
        /// </summary>
        public void InitBattleTempDataOnEnterBattle()
        {
            // Resets the per-battle flags on entering a battle; the adrenaline budget goes back to
            // one severe-wound bonus (see SetLiftState).
            IsActiveEscape = false;
            //重置肾上腺素计数
            AdrenalineEffectCount = 1;
            MagicChangedInBattle = false;
        }

        /// <summary>
        /// 获得战斗技能的通关检定固定结果
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isMagic"></param>
        /// <param name="isMonsterSkill"></param>
        public EDiceResult GetBattleSkillFixedResult(int id, bool isMagic, bool isMonsterSkill)
        {
            EDiceResult res = EDiceResult.None;
            // The element must match id, magic flag and monster flag together; None means no fixed
            // result is set.
            if (Data != null && Data.BattleSkillFixedResultData != null)
            {
                BattleSkillFixedResultData.BattleSkillFixedResultElement element =
                    Data.BattleSkillFixedResultData.FixedResultElements.Find(o =>
                        o.Id == id && o.IsMagic == isMagic && o.IsMonsterSkill == isMonsterSkill);
                if (element != null)
                {
                    return element.FixedResult;
                }
            }

            return res;
        }

        /// <summary>
        /// 获得战斗技能固定检定结果的来源任务Key
        /// </summary>
        public string GetBattleSkillFixedResultDataSourceKey(int id, bool isMagic, bool isMonsterSkill)
        {
            if (Data != null && Data.BattleSkillFixedResultData != null)
            {
                // Looks up Records by the same three keys, skipping records without an element,
                // and returns an empty string when nothing matches.
                BattleSkillFixedResultData.BattleSkillFixedResultRecord record =
                    Data.BattleSkillFixedResultData.Records.Find(o => o.FixedResultElement != null &&
                                                                      o.FixedResultElement.Id == id &&
                                                                      o.FixedResultElement.IsMagic == isMagic &&
                                                                      o.FixedResultElement.IsMonsterSkill ==
                                                                      isMonsterSkill);
                if (record != null)
                {
                    return record.SourceKey;
                }
            }

            return "";
        }

        /// <summary>
        /// 添加战斗技能固定检定结果记录
        /// </summary>
        public void AddBattleSkillFixedResultRecord(string sourceKey, int id,
            bool isMagic, bool isMonsterSkill, EDiceResult fixedResult)
        {
            if (Data != null)
            {
                // The container is created on first use, so adding works on any role that has
                // Data; removal is by source key only.
                if (Data.BattleSkillFixedResultData == null)
                {
                    Data.BattleSkillFixedResultData = new BattleSkillFixedResultData();
                }

                Data.BattleSkillFixedResultData.Add(sourceKey, id, isMagic, isMonsterSkill, fixedResult);
            }
        }

        /// <summary>
        /// 移除战斗技能固定检定结果记录
        /// </summary>
        public void RemoveBattleSkillFixedResultRecord(string sourceKey)
        {
            if (Data != null && Data.BattleSkillFixedResultData != null)
            {
                Data.BattleSkillFixedResultData.Remove(sourceKey);
            }
        }

        /// <summary>
        /// 搜索战斗技能固定结果记录数据是否存在
        /// </summary>
        public bool HaveBattleSkillSkipDiceData(int id, bool isMagic, bool isMonsterSkill)
        {
            if (Data != null && Data.BattleSkillSkipDiceCheckData != null)
            {
                // Matching uses id, magic flag and monster flag together; the source key is not
                // part of the lookup.
                if (Data.BattleSkillSkipDiceCheckData.Records.Find(o =>
                        o.Id == id && o.IsMagic == isMagic && o.IsMonsterSkill == isMonsterSkill) != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 搜索战斗技能固定结果记录数据的来源任务Key
        /// </summary>
        public string GetBattleSkillSkipDiceDataSourceKey(int id, bool isMagic, bool isMonsterSkill)
        {
            if (Data != null && Data.BattleSkillSkipDiceCheckData != null)
            {
                BattleSkillSkipDiceCheckData.BattleSkillSkipDiceCheckRecord record =
                    Data.BattleSkillSkipDiceCheckData.Records.Find(o =>
                        o.Id == id && o.IsMagic == isMagic && o.IsMonsterSkill == isMonsterSkill);
                if (record != null)
                {
                    return record.SourceKey;
                }
            }

            return "";
        }

        /// <summary>
        /// 添加战斗技能固定结果记录数据
        /// </summary>
        public void AddBattleSkillSkipDiceRecord(string sourceKey, int id, bool isMagic, bool isMonsterSkill)
        {
            if (Data != null)
            {
                if (Data.BattleSkillSkipDiceCheckData == null)
                {
                    Data.BattleSkillSkipDiceCheckData = new BattleSkillSkipDiceCheckData();
                }

                Data.BattleSkillSkipDiceCheckData.Add(sourceKey, id, isMagic, isMonsterSkill);
            }
        }

        /// <summary>
        /// 移除战斗技能固定结果记录数据
        /// </summary>
        public void RemoveBattleSkillSkipDiceRecord(string sourceKey)
        {
            if (Data != null && Data.BattleSkillSkipDiceCheckData != null)
            {
                Data.BattleSkillSkipDiceCheckData.Remove(sourceKey);
            }
        }

        /// <summary>
        /// 获得探索技能的通关检定固定结果
        /// </summary>
        /// <param name="relationId"></param>
        public EDiceResult GetExploreSkillFixedResult(int relationId)
        {
            EDiceResult res = EDiceResult.None;
            if (Data != null && Data.ExploreSkillFixedResultData != null)
            {
                // Explore-skill results are keyed only by relation id, and the first matching
                // element wins.
                ExploreSkillFixedResultData.ExploreSkillFixedResultElement element =
                    Data.ExploreSkillFixedResultData.FixedResultElements.Find(o => o.RelationId == relationId);
                if (element != null)
                {
                    return element.FixedResult;
                }
            }

            return res;
        }

        /// <summary>
        /// 添加探索技能固定检定结果记录
        /// </summary>
        public void AddExploreSkillFixedResultRecord(string sourceKey, int relationId, EDiceResult fixedResult)
        {
            if (Data != null)
            {
                if (Data.ExploreSkillFixedResultData == null)
                {
                    Data.ExploreSkillFixedResultData = new ExploreSkillFixedResultData();
                }

                Data.ExploreSkillFixedResultData.Add(sourceKey, relationId, fixedResult);
            }
        }

        /// <summary>
        /// 移除探索技能固定检定结果记录
        /// </summary>
        public void RemoveExploreSkillFixedResultRecord(string sourceKey)
        {
            if (Data != null && Data.ExploreSkillFixedResultData != null)
            {
                Data.ExploreSkillFixedResultData.Remove(sourceKey);
            }
        }

        /// <summary>
        /// 初始化幸运攻击状态
        /// </summary>
        public void InitLuckAtkState()
        {
            // Resets both luck-attack flags; LuckAtkNoCost keeps its value.
            UseLuckAtk = false;
            IsLuckAtkEffected = false;
        }

        #region 投掷物

        /// <summary>
        /// 是否拥有投掷物
        /// </summary>
        /// <returns></returns>
        public bool HaveThrownItemInBattle()
        {
            // Outside battle nothing counts as a thrown item whatever the bag holds; only bag
            // items are searched, not weapons or equips.
            if (!BattleHelper.IsInBattle)
            {
                return false;
            }

            if (Data != null && Data.BagItems != null)
            {
                return Data.BagItems.Find(o => o.IsThrown) != null;
            }

            return false;
        }

        /// <summary>
        /// 获得角色所有的投掷物
        /// </summary>
        /// <returns></returns>
        public List<MOD_Dynamic_Item> GetAllThrownItemsInBattle()
        {
            List<MOD_Dynamic_Item> lst = new List<MOD_Dynamic_Item>();
            if (BattleHelper.IsInBattle && Data != null && Data.BagItems != null)
            {
                // Keeps bag order and returns an empty list outside battle or without data.
                for (int i = 0; i < Data.BagItems.Count; i++)
                {
                    MOD_Dynamic_Item item = Data.BagItems[i];
                    if (item.IsThrown)
                    {
                        lst.Add(item);
                    }
                }
            }

            return lst;
        }

        #endregion
    }
}
