/*
 * Holds one use-effect configuration of an item and runs it: Use settles a dice result, then
 * Trigger passes that result, together with the result-to-options map, to
 * BattleHelper.ResultAction. The options are edited through ConfigResultFuncs. ED_ResultFuncsInit
 * fills ConfigResultFuncs once from the serialized ResultFuncs dictionary, and N_ResultFuncs
 * rebuilds that dictionary from ConfigResultFuncs on every read. Use picks among three paths: no
 * skill means an automatic Success, useBattleDice runs a battle skill check, and otherwise the
 * dice panel rolls, possibly after the player chooses which role rolls. The rolled result is kept
 * in Result.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using GamePlayEvent;
using System.Threading.Tasks;
using Game;
using UnityEngine;
using BattleSkillEvent;

namespace MOD
{
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class ItemInfoData : BaseItemConfigData
    {
        [TabGroup("道具配置"), LabelText("技能")]
        public EExploreSkill ExploreSkill = EExploreSkill.None;
        /// <summary>
        /// Visible only while no ExploreSkill is set, which is the case where Use skips the dice
        /// and triggers Success directly.
        /// </summary>
        [TabGroup("道具配置"), LabelText("物品使用标签"), ShowIf("@ExploreSkill== EExploreSkill.None")]
        public EItemUseTag UseTag = EItemUseTag.None;
        [TabGroup("道具配置"), LabelText("限制类型")]
        public EUseLimit LimitType = EUseLimit.None;
        [TabGroup("道具配置"), LabelText("目标选择")]
        public ETargetSelect TargetSelect = ETargetSelect.None;
        [TabGroup("道具配置"), LabelText("目标筛选器")]
        public BattleRoleFilter TargetFilter = new BattleRoleFilter();
        [TabGroup("道具配置"), LabelText("可选择倒下目标")]
        public bool CanSelectDeathRole;
        [TabGroup("道具配置"), ResourcePath(null), LabelText("使用特效"), HideInInspector]
        public string FxPath;
        [TabGroup("道具配置"), LabelText("播放位置"), HideInInspector]
        public ERolePointType PointType = ERolePointType.Center;

        [TabGroup("道具配置"), LabelText("音效"), HideInInspector]
        public AudioClipData AudioClip = new AudioClipData();
        [TabGroup("道具配置"), LabelText("使用限制")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<ItemEvent.BaseItemCheck> UsageCheck = new List<ItemEvent.BaseItemCheck>();

        /// <summary>
        /// Inspector-facing form of the result options. ED_ResultFuncsInit creates it when the
        /// inspector initialises the property, and N_ResultFuncs turns it back into the dictionary
        /// used by Trigger.
        /// </summary>
        [TabGroup("道具配置"), LabelText("结果分支")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        [ShowInInspector][OnInspectorInit("ED_ResultFuncsInit")]
        public ResultItemFuncData ConfigResultFuncs;
        /// <summary>
        /// Hidden dictionary that N_ResultFuncs clears and refills whenever ConfigResultFuncs
        /// exists, so direct edits to it are overwritten on the next read.
        /// </summary>
        [ShowIf("@false")]
        public Dictionary<EDiceResult, List<ItemBaseOption>> ResultFuncs = new Dictionary<EDiceResult, List<ItemBaseOption>>();

        [TabGroup("道具配置"), LabelText("启用覆写多语言")]
        public bool EnableOverrideDesc = false;

        [TabGroup("道具配置"), LabelText("覆写多语言")]
        [ShowIf("@EnableOverrideDesc == true")]
        public LocalizationItemKeyData OverrideDesc = new LocalizationItemKeyData();

        [LabelText("不显示当前配置的描述")]
        public bool IgnoreInfoDesc;

        /// <summary>
        /// Last dice result produced by Use; it is not saved by Easy Save. The no-skill path
        /// triggers Success without updating it.
        /// </summary>
        [HideInInspector][ES3NonSerializable]
        public EDiceResult Result = EDiceResult.None;

        /// <summary>
        /// Runs only when ConfigResultFuncs is null. It creates ConfigResultFuncs and copies each
        /// list from ResultFuncs into the matching slot, so a record that carries only the
        /// dictionary gains an editable form. None entries are ignored. The lists are assigned by
        /// reference, so both structures share the same list objects.
        /// </summary>
        public void ED_ResultFuncsInit()
        {
            if(ConfigResultFuncs == null)
            {
                ResultItemFuncData configFuncs = new ResultItemFuncData();
                ConfigResultFuncs = configFuncs;
                if(ResultFuncs != null)
                {
                    if(ResultFuncs.Count > 0)
                    {
                        foreach(var func in ResultFuncs)
                        {
                            switch (func.Key)
                            {
                                case EDiceResult.None:
                                    break;
                                case EDiceResult.GreatSuccess:
                                    {
                                        if (configFuncs.GreatSuccessOpts == null)
                                        {
                                            configFuncs.GreatSuccessOpts = new List<ItemBaseOption>();
                                        }
                                        configFuncs.GreatSuccessOpts = func.Value;
                                    }; break;
                                case EDiceResult.Success:
                                    {
                                        if(configFuncs.SuccessOpts == null)
                                        {
                                            configFuncs.SuccessOpts = new List<ItemBaseOption>();
                                        }
                                        configFuncs.SuccessOpts = func.Value;
                                    }; break;
                                case EDiceResult.GreatFail:
                                    {
                                        if (configFuncs.GreatFailOpts == null)
                                        {
                                            configFuncs.GreatFailOpts = new List<ItemBaseOption>();
                                        }
                                        configFuncs.GreatFailOpts = func.Value;
                                    }; break;
                                case EDiceResult.Fail:
                                    {
                                        if (configFuncs.FailOpts == null)
                                        {
                                            configFuncs.FailOpts = new List<ItemBaseOption>();
                                        }
                                        configFuncs.FailOpts = func.Value;
                                    }; break;

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Falls back to the raw dictionary when ConfigResultFuncs is null. Otherwise it adds
        /// Success and Fail even if their lists are null, and adds great results only when
        /// IgnoreGreatResult is true and their list is non-empty. For example, with the flag true,
        /// a filled GreatSuccessOpts and an empty GreatFailOpts, the map holds Success, Fail and
        /// GreatSuccess.
        /// </summary>
        [ShowIf("@false")]
        public Dictionary<EDiceResult, List<ItemBaseOption>> N_ResultFuncs
        {
            get
            {
                if (ConfigResultFuncs == null)
                {
                    return ResultFuncs;
                }
                // Clearing first is required because Dictionary.Add throws on a key that is
                // already present.
                ResultFuncs.Clear();
                ResultFuncs.Add(EDiceResult.Success, ConfigResultFuncs.SuccessOpts);
                ResultFuncs.Add(EDiceResult.Fail, ConfigResultFuncs.FailOpts);
                if (ConfigResultFuncs.IgnoreGreatResult == true)
                {
                    if (ConfigResultFuncs.GreatSuccessOpts != null && ConfigResultFuncs.GreatSuccessOpts.Count > 0)
                    {
                        ResultFuncs.Add(EDiceResult.GreatSuccess, ConfigResultFuncs.GreatSuccessOpts);
                    }
                    if (ConfigResultFuncs.GreatFailOpts != null && ConfigResultFuncs.GreatFailOpts.Count > 0)
                    {
                        ResultFuncs.Add(EDiceResult.GreatFail, ConfigResultFuncs.GreatFailOpts);
                    }
                }
                return ResultFuncs;
            }
        }

        /// <summary>
        /// Settles a dice result, then triggers the options for it. Without an ExploreSkill there
        /// is no roll at all. With useBattleDice, the check goes through BattleHelper and the
        /// battle panel. Otherwise, the dice panel rolls for the source or for a chosen role.
        /// </summary>
        public async Task Use(MOD_Dynamic_Item item, BattleRole source,List<BattleRole> targets, bool useBattleDice = false)
        {
            if (ExploreSkill == EExploreSkill.None)
            {
                await Trigger(EDiceResult.Success, item, source, targets);
            }
            else if (useBattleDice)
            {
                // Battle path: builds a skill check for the source, lets luck effects and result
                // updates adjust it, and plays the dice animation. A battle log is written only
                // when in battle, with a log recorder present, and with the panel in ActionPerform
                // mode.
                DiceResultData diceData = new DiceResultData();
                diceData.Role = source;
                diceData.CheckType = EDiceValueType.Skill;
                diceData.CheckValue = BattleHelper.GetDiceCheckValue(source, ExploreSkill, EHeroAttribute.None, ERoleExtraAttribute.None);
                diceData.CheckId = (int)ExploreSkill;
                diceData.CheckNameKey = BattleHelper.GetLocalizationKeyData(ExploreSkill);


                diceData.IsSkillCompareDice = false;
                await BattleHelper.UpdateLuckAtkEffect(source, diceData);
                await BattleHelper.UpdateDiceResultData(new List<DiceResultData>() { diceData }, false, false);

                await PrefabSingleton<UIBattlePanel>.Instance.PlayDiceAnim(diceData, false);

                if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null && PrefabSingleton<UIBattlePanel>.Instance.ShowType == UIBattlePanel.EShowType.ActionPerform)
                {
                    BattleHelper.FightContent.LogRecorder.SetBattleDiceLogData(EDiceType.Normal, diceData,null);
                    string battleLog = BattleHelper.FightContent.LogRecorder.GetBattleSkillLog(false);
                    await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(battleLog);
                }

                diceData.ClearDiceResultList();

                Result = diceData.Result;
                await Trigger(diceData.Result, item, source, targets);
            }
            else
            {
                EDiceResult result = EDiceResult.None;
                // canLoop is passed to Roll and becomes false only when in battle while the
                // fight's CurrentResult is still None.
                bool canLoop = true;
                if (BattleHelper.IsInBattle)
                {
                    if (BattleHelper.FightContent.CurrentResult == EFightResult.None)
                    {
                        canLoop = false;
                    }
                }
                // The player picks the rolling role when a hero source has teammates, counted from
                // the scene hero in battle and from the hero's own data outside it. The same
                // applies when a non-hero source belongs to a hero team list of more than one
                // role.
                bool isChooseRole = false;
                if (source.IsHero)
                {
                    if (BattleHelper.IsInBattle)
                    {
                        isChooseRole = BattleHelper.SceneHeroData.TeamMate.Count > 0;
                    }
                    else
                    {
                        isChooseRole = (source.Data as HeroRoleData).TeamMate.Count > 0;
                    }
                }
                else
                {
                    var rList = BattleHelper.GetHeroTeamRoleList();
                    if (rList != null && rList.Count > 1)
                    {
                        for (int i = 0; i < rList.Count; i++)
                        {
                            if (source == rList[i])
                            {
                                isChooseRole = true;
                                break;
                            }
                        }
                    }
                }
                if (isChooseRole == true)
                {
                    RoleCheckDiceData checdkData = new RoleCheckDiceData
                    {
                        CheckDifficulty = EDiceResult.Success,
                        DiceType = EDiceShowType.None,
                        SourceSkill = ExploreSkill,
                    };
                    await BattleHelper.ChooseCheckRole(null, true,checdkData);
                    // If no role was chosen, nothing is rolled: Trigger receives None, and Result
                    // keeps its earlier value.
                    if (PrefabSingleton<UIMultipleDicePanel>.Instance.ChooseRole != null)
                    {
                        CheckDiceData diceData = new CheckDiceData(PrefabSingleton<UIMultipleDicePanel>.Instance.ChooseRole, targets, ExploreSkill, false);
                        await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.None, diceData, canLoop);
                        Result = PrefabSingleton<UIDicePanel>.Instance.CurrentResult;
                        result = PrefabSingleton<UIDicePanel>.Instance.CurrentResult;
                    }
                }
                else
                {
                    CheckDiceData diceData = new CheckDiceData(source, targets, ExploreSkill, false);
                    await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.None, diceData, canLoop);
                    Result = PrefabSingleton<UIDicePanel>.Instance.CurrentResult;
                    result = PrefabSingleton<UIDicePanel>.Instance.CurrentResult;
                }
                await Trigger(result, item, source, targets);
            }
        }

        /// <summary>
        /// Reads N_ResultFuncs, which rebuilds the map, and hands it to BattleHelper.ResultAction
        /// together with this config, the item, the source and the targets.
        /// </summary>
        public async Task Trigger(EDiceResult result,MOD_Dynamic_Item item, BattleRole source, List<BattleRole> targets)
        {
            await BattleHelper.ResultAction(N_ResultFuncs, result, item, this, source, targets);
        }


        /// <summary>
        /// Phase in which the effect may be used. None is the default and has no label.
        /// </summary>
        public enum EUseLimit
        {
            None,
            [LabelText("战斗中")]
            Battle,
            [LabelText("探索中")]
            Explore,
            [LabelText("任何阶段")]
            All
        }
    }
}
