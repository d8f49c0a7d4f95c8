/*
 * Runs a dice check for one role or for the whole team and then runs the result functions
 * configured for the outcome. Run reads the check value for a skill, an attribute or an extra
 * attribute, in that order of priority. It then passes outright or rolls through the dice panel.
 * When whole-team checking is on and team mates exist, Run hands off to _MultipleCheck, which
 * opens the multi-dice panel instead. Result branches are stored in ConfigResultFuncs, and
 * ResultFuncs rebuilds a dictionary view of them into a shared cache on every read. DiceResult is
 * reset to None at the start of each run and holds the last outcome afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using Sirenix.OdinInspector;
using Game;
using Sirenix.Serialization;
using UnityEngine;
using MOD;

namespace GamePlayEvent
{
    [LabelText("骰子检定")]
    [HelpLink("https://docs.example/dice-check")]
    public class DiceCheckOption : BaseOption
    {
        /// <summary>
        /// Reused by the ResultFuncs getter and refilled on every read, so a dictionary returned by
        /// an earlier read changes when the getter is called again; marked non-serializable for
        /// ES3.
        /// </summary>
        [ES3NonSerializable]
        Dictionary<EDiceResult, List<IOptionFunction>> _cachResultFuncs = new Dictionary<EDiceResult, List<IOptionFunction>>();
      
        /// <summary>
        /// When true, the single roll uses the NotBigAll show type with Success as difficulty, and
        /// both preset dropdowns offer only Success and Fail.
        /// </summary>
        [ShowIf("@EnableGlobalCheck==false")]
        [LabelText("禁用大成功/大失败")]
        public bool IgnoreGreatResult = true;
        /// <summary>
        /// Passed unchanged to both the single dice panel roll and the multi-dice panel.
        /// </summary>
        [LabelText("可消耗幸运投掷")]
        public bool CanUseLuck = true;
        /// <summary>
        /// Copied into the pseudorandom data only when IsPseudorandom is set; its dropdown hides
        /// outcomes already in the list, so the same outcome cannot be picked twice from it.
        /// </summary>
        [ShowIf("@IsPseudorandom == true")]
        [ValueDropdown("GetPseudorandomResultList")]
        [LabelText("伪随机结果列表")]
        public List<EDiceResult> PseudorandomResultList = new List<EDiceResult>();
        /// <summary>
        /// Copied into the pseudorandom data; when false, the inspector shows the separate reroll
        /// list below.
        /// </summary>
        [ShowIf("@IsPseudorandom == true && CanUseLuck == true")]
        [LabelText("重骰结果保持一致")]
        public bool AgainSamePseudorandomResult = true;
        [ShowIf("@IsPseudorandom == true && AgainSamePseudorandomResult == false")]
        [ValueDropdown("GetAgainPseudorandomResultList")]
        [LabelText("重骰伪随机结果列表")]
        public List<EDiceResult> AgainPseudorandomResultList = new List<EDiceResult>();
        /// <summary>
        /// The three check sources are shown as mutually exclusive; Run tests skill first, then
        /// attribute, then extra attribute, and if all are None the single-role path returns
        /// without rolling, leaving DiceResult at None.
        /// </summary>
        [ShowIf("@CheckSkillId == EExploreSkill.None && CheckExtraId == ERoleExtraAttribute.None")]
        [LabelText("属性点检测")]
        public EHeroAttribute CheckAttr;
        [ShowIf("@CheckAttr == EHeroAttribute.None && CheckExtraId == ERoleExtraAttribute.None")]
        [LabelText("技能检测")]
        public EExploreSkill CheckSkillId;
        [ShowIf("@CheckAttr == EHeroAttribute.None && CheckSkillId == EExploreSkill.None")]
        [LabelText("额外属性")]
        public ERoleExtraAttribute CheckExtraId;
        /// <summary>
        /// Together with PassSkillPoint, lets a high enough value skip the roll: with
        /// PassSkillPoint 5, a value of 6 gives Success at once, while a value of 4 still rolls.
        /// </summary>
        [LabelText("是否设置直接通过所需点数")]
        public bool NeedSkillPoint = false;
        [ShowIf("NeedSkillPoint")]
        [LabelText("直接通过所需点数")]
        public int PassSkillPoint = 0;
        /// <summary>
        /// None is treated as Success; the roll path writes Success back into this field when it
        /// finds None, so the instance keeps that value afterwards.
        /// </summary>
        [LabelText("检测难度")]
        [ShowIf("@IgnoreGreatResult==false")]
        public EDiceResult CheckDifficulty;
        /// <summary>
        /// Used only on the single-role path: a role chooser opens before the value is read, and if
        /// no role is chosen the scene hero is checked.
        /// </summary>
        [ShowIf("@EnableGlobalCheck == false")]
        [LabelText("选人开关")]
        public bool EnableSelectRole = false;
        /// <summary>
        /// Sends Run to _MultipleCheck only when the team has members; with a null or empty team
        /// the single-role path runs, and the role chooser is skipped.
        /// </summary>
        [LabelText("所有人物检定")]
        public bool EnableGlobalCheck = false;
        [ShowIf("@EnableGlobalCheck == true")]
        [LabelText("每人独立检定")]
        public bool EnableAloneMultiple = false;
        /// <summary>
        /// Skips only the result functions; the roll still happens and DiceResult is still set.
        /// </summary>
        [LabelText("不触发结果")]
        public bool DisableResultFuncs = false;
       
        [LabelText("是否开启伪随机效果")]
        public bool IsPseudorandom = false;
        /// <summary>
        /// Dictionary view of ConfigResultFuncs: the setter converts any non-null value into the
        /// stored form and ignores null, and the getter rebuilds the view from the stored data.
        /// </summary>
        [ObsoleteRead]
        public Dictionary<EDiceResult, List<IOptionFunction>> ResultFuncs
        {
            set
            {
                if (value != null)
                {
                    ConfigResultFuncs = GameHelper.DictToReusltData(value);
                }
            }
            get
            {
                if (_cachResultFuncs == null)
                {
                    _cachResultFuncs = new Dictionary<EDiceResult, List<IOptionFunction>>();
                }
                // Cleared because the cache is reused, so entries from an earlier read cannot
                // remain in the new view.
                _cachResultFuncs.Clear();
                // Returns an empty dictionary, never null, when nothing is configured.
                if (ConfigResultFuncs == null)
                {
                    return _cachResultFuncs;
                }

                GameHelper.AddEDiceReultToDict(ConfigResultFuncs, _cachResultFuncs);
                return _cachResultFuncs;
            }

        }
        [ShowIf("@DisableResultFuncs == false")]
        [LabelText("骰子结果分支")]
        public ResultFuncData ConfigResultFuncs = new ResultFuncData();
        /// <summary>
        /// Holds the outcome of the latest run; in per-role team mode it ends as the last role's
        /// result.
        /// </summary>
        [HideInInspector][ES3NonSerializable]
        public EDiceResult DiceResult;

        private IEnumerable<string> _interestSkillList;
        /// <summary>
        /// Builds the inspector choices for the preset list: the base set depends on
        /// IgnoreGreatResult, and outcomes already picked are removed. For example, with
        /// IgnoreGreatResult true and the list holding [Success], only Fail is offered.
        /// </summary>
        public ValueDropdownList<EDiceResult> GetPseudorandomResultList()
        {
            ValueDropdownList<EDiceResult> dropdownList = new ValueDropdownList<EDiceResult>();
            List<EDiceResult> tmpResults = new List<EDiceResult>();
            if (IgnoreGreatResult)
            {
                tmpResults.Add(EDiceResult.Success);
                tmpResults.Add(EDiceResult.Fail);
            }
            else
            {
                tmpResults.Add(EDiceResult.Success);
                tmpResults.Add(EDiceResult.DiffSuc);
                tmpResults.Add(EDiceResult.GreatSuccess);
                tmpResults.Add(EDiceResult.Fail);
                tmpResults.Add(EDiceResult.GreatFail);
            }
            // Remove takes out one entry per picked outcome, which is enough because the base set
            // has no repeats.
            if (PseudorandomResultList != null && PseudorandomResultList.Count>0)
            {
                for (int j = 0; j < PseudorandomResultList.Count; j++)
                {
                    if (tmpResults.Contains(PseudorandomResultList[j]))
                    {
                        tmpResults.Remove(PseudorandomResultList[j]);
                    }
                }
            }
            if (tmpResults.Count > 0)
            {
                for (int i = 0; i < tmpResults.Count; i++)
                {
                    dropdownList.Add(tmpResults[i].ToString(), tmpResults[i]);
                }
            }
            return dropdownList;
        }
        /// <summary>
        /// Same filtering as GetPseudorandomResultList, but against the reroll list; the two lists
        /// are filtered independently, so each can hold outcomes the other already contains.
        /// </summary>
        public ValueDropdownList<EDiceResult> GetAgainPseudorandomResultList()
        {
            ValueDropdownList<EDiceResult> dropdownList = new ValueDropdownList<EDiceResult>();
            List<EDiceResult> tmpResults = new List<EDiceResult>();
            if (IgnoreGreatResult)
            {
                tmpResults.Add(EDiceResult.Success);
                tmpResults.Add(EDiceResult.Fail);
            }
            else
            {
                tmpResults.Add(EDiceResult.Success);
                tmpResults.Add(EDiceResult.DiffSuc);
                tmpResults.Add(EDiceResult.GreatSuccess);
                tmpResults.Add(EDiceResult.Fail);
                tmpResults.Add(EDiceResult.GreatFail);
            }
            if (AgainPseudorandomResultList != null && AgainPseudorandomResultList.Count > 0)
            {
                for (int j = 0; j < AgainPseudorandomResultList.Count; j++)
                {
                    if (tmpResults.Contains(AgainPseudorandomResultList[j]))
                    {
                        tmpResults.Remove(AgainPseudorandomResultList[j]);
                    }
                }
            }
            if (tmpResults.Count > 0)
            {
                for (int i = 0; i < tmpResults.Count; i++)
                {
                    dropdownList.Add(tmpResults[i].ToString(), tmpResults[i]);
                }
            }
            return dropdownList;
        }
        /// <summary>
        /// Routes to the team check or runs a single-role check. The single-role path picks the
        /// role and source value, hides the map event panel, passes or rolls, and logs to text mode
        /// if active. It then runs the result functions, reopens the map event panel and closes the
        /// dice panel.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Reset first so an early return leaves None rather than a previous outcome.
            DiceResult = EDiceResult.None;
            var team = BattleHelper.SceneHeroData.TeamMate;
            // Both conditions are needed: an empty team falls through to the single-role path even
            // when global checking is on.
            if (EnableGlobalCheck && team != null && team.Count > 0)
            {
                await _MultipleCheck(element);
            }
            else
            {
                int finalValue = 0;
                string keyName = "";
                EDiceValueType diceValueType = EDiceValueType.None;
                var id = 0;
                // Cleared so that a role chosen in an earlier check is not picked up as this
                // check's role.
                PrefabSingleton<UIMultipleDicePanel>.Instance.ChooseRole = null;
                if (!EnableGlobalCheck && EnableSelectRole)
                {
                    RoleCheckDiceData data = new RoleCheckDiceData();
                    data.CheckDifficulty = CheckDifficulty;
                    // The chooser gets the same show type the roll will use, and Success in place
                    // of a None difficulty.
                    data.DiceType = IgnoreGreatResult ? EDiceShowType.NotBigAll : EDiceShowType.None;
                    if (CheckDifficulty == EDiceResult.None)
                    {
                        data.CheckDifficulty = EDiceResult.Success;
                    }
                    data.SourceSkill = CheckSkillId;
                    data.SourceAttr = CheckAttr;
                    data.SourceExtraAttr = CheckExtraId;
                    await BattleHelper.ChooseCheckRole(null, false, data);
                }

                BattleRole checkRole;
                if (PrefabSingleton<UIMultipleDicePanel>.Instance.ChooseRole != null)
                {
                    checkRole = PrefabSingleton<UIMultipleDicePanel>.Instance.ChooseRole;
                }
                else
                {
                    checkRole = BattleHelper.SceneHeroInfo;
                }
                // Each branch fills the value, its localized name, the value type and the enum
                // cast to int used as the roll id.
                if (CheckSkillId != EExploreSkill.None)
                {
                    finalValue = BattleHelper.GetDiceCheckValue(checkRole, CheckSkillId, EHeroAttribute.None, ERoleExtraAttribute.None);
                    keyName = BattleHelper.GetLocalizationKeyData(CheckSkillId).GetValue();
                    diceValueType = EDiceValueType.Skill;

                    id = (int)CheckSkillId;
                }
                else if (CheckAttr != EHeroAttribute.None)
                {
                    keyName = BattleHelper.GetLocalizationKeyData(CheckAttr, true).GetValue();
                    finalValue = BattleHelper.GetDiceCheckValue(checkRole, EExploreSkill.None, CheckAttr, ERoleExtraAttribute.None);
                    diceValueType = EDiceValueType.Attr;
                    id = (int)CheckAttr;
                }
                else if (CheckExtraId != ERoleExtraAttribute.None)
                {
                    keyName = BattleHelper.GetLocalizationKeyData(CheckExtraId).GetValue();
                    finalValue = BattleHelper.GetDiceCheckValue(checkRole, EExploreSkill.None, EHeroAttribute.None, CheckExtraId);
                    diceValueType = EDiceValueType.ExtraAttr;
                    id = (int)CheckExtraId;
                }
                else
                {
                    // Leaves before any panel is touched, so no result functions run.
                    return;
                }

                // The map event panel is animated closed before the roll, and its open state is
                // checked again after the result functions to play the open animation.
                if (PrefabSingleton<UIMapEventPanel>.Instance.IsOpen)
                {
                    await PrefabSingleton<UIMapEventPanel>.Instance.CloseAnim();
                }

                // The threshold pass writes Success straight into the dice panel's CurrentResult
                // because everything after this block reads the outcome from the panel in both
                // branches.
                if (NeedSkillPoint && finalValue >= PassSkillPoint)
                {
                    PrefabSingleton<UIDicePanel>.Instance.CurrentResult = EDiceResult.Success;
                }
                else
                {
                    CheckDiceData data = new CheckDiceData();
                    data.Element = element;
                    data.TypeName = keyName;
                    data.CheckValue = finalValue;
                    data.CheckSkill = CheckSkillId;
                    data.RoleAttr = CheckAttr;
                    data.HeroAttr = CheckExtraId;
                    data.RollType = diceValueType;
                    data.RollId = id;
                    data.Source = checkRole;
                    // Extra flag marking the check as skill-based; attribute and extra-attribute
                    // checks leave it unset.
                    if (CheckSkillId != EExploreSkill.None)
                    {
                        data.CheckDetailAddData.IsSkillCheck=true;
                    }
                    // Stays null when pseudorandom is off; when on, the preset lists are copied
                    // into new lists for the panel rather than handing over this option's own
                    // lists.
                    PseudorandomDiceResultData pseudorandomData=null;
                    if (IsPseudorandom)
                    {
                        pseudorandomData = new PseudorandomDiceResultData();
                        pseudorandomData.IsPseudorandom = IsPseudorandom;
                        pseudorandomData.PseudorandomResultList = new List<EDiceResult>();
                        pseudorandomData.PseudorandomResultList.AddRange(PseudorandomResultList);
                        pseudorandomData.AgainSamePseudorandomResult = AgainSamePseudorandomResult;
                        pseudorandomData.AgainPseudorandomResultList = new List<EDiceResult>();
                        pseudorandomData.AgainPseudorandomResultList.AddRange(AgainPseudorandomResultList);
                    }

                    if (CheckDifficulty == EDiceResult.None)
                    {
                        CheckDifficulty = EDiceResult.Success;
                    }
                    // With IgnoreGreatResult set, Success is passed as the difficulty regardless
                    // of CheckDifficulty.
                    if (IgnoreGreatResult)
                    {
                        await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.NotBigAll, data, CanUseLuck, EDiceResult.Success,-1, pseudorandomData);
                    }
                    else
                    {
                        await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.None, data, CanUseLuck, CheckDifficulty,-1, pseudorandomData);

                    }

                    // Outcomes at the Fail level or below also advance map time; this happens only
                    // after a real roll, not after a threshold pass.
                    if (BattleHelper.GetLevel(PrefabSingleton<UIDicePanel>.Instance.CurrentResult) <= BattleHelper.GetLevel(EDiceResult.Fail))
                    {
                        await BattleHelper.MapContent.TimeLapse();
                    }

                    #region 文本显示骰子检定
                    // Text-mode log: a non-empty reroll list is turned into a history string, and
                    // otherwise the single roll value is logged.
                    if (AvgPresenterHelper.IsAvgMode)
                    {
                        LocalizationKeyData checkModeKey = AvgPresenterHelper.GetCheckModeKey(CheckSkillId, CheckAttr, CheckExtraId);
                        string logStr = string.Empty;
                        //显示重骰的数据
                        if (PrefabSingleton<UIDicePanel>.Instance.TarRollValueList.Count > 0)
                        {
                            logStr = AvgPresenterHelper.GetRollHistoryLog(PrefabSingleton<UIDicePanel>.Instance.TarRollValueList, PrefabSingleton<UIDicePanel>.Instance.IsRewardDice, PrefabSingleton<UIDicePanel>.Instance.RollResultValue);
                        }
                        else
                        {
                            logStr = PrefabSingleton<UIDicePanel>.Instance.RollResultValue.ToString();
                        }
                        await AvgPresenterHelper.ShowDiceCheckToTextMode( checkRole , checkModeKey, CheckDifficulty, PrefabSingleton<UIDicePanel>.Instance.CurrentResult, logStr);
                    }
                    #endregion
                }



                // Read from the panel here so that the threshold pass and the rolled result are
                // handled the same way.
                DiceResult = PrefabSingleton<UIDicePanel>.Instance.CurrentResult;
                if (!DisableResultFuncs)
                {
                    // The ResultFuncs getter rebuilds its dictionary on this call, and the result
                    // functions act on the event's own element.
                    await BattleHelper.ResultAction(ResultFuncs, PrefabSingleton<UIDicePanel>.Instance.CurrentResult,element);
                }

                if (PrefabSingleton<UIMapEventPanel>.Instance.IsOpen)
                {
                    await PrefabSingleton<UIMapEventPanel>.Instance.OpenAnim();
                }
                // The dice panel is closed at the end even when the threshold pass skipped the
                // roll.
                PrefabSingleton<UIDicePanel>.Instance.Close();
            }
        }
        /// <summary>
        /// Team check: opens the multi-dice panel with Success as difficulty whatever
        /// CheckDifficulty is, with false as the first argument in per-role mode and true in
        /// combined mode, then runs the result functions per role or once.
        /// </summary>
        async Task _MultipleCheck(MOD_Entity_BaseUnit element)
        {
            LocalizationKeyData checkModeKey = AvgPresenterHelper.GetCheckModeKey(CheckSkillId, CheckAttr, CheckExtraId);
            PseudorandomDiceResultData pseudorandomData = null;
            if (IsPseudorandom)
            {
                pseudorandomData = new PseudorandomDiceResultData();
                pseudorandomData.IsPseudorandom = IsPseudorandom;
                pseudorandomData.PseudorandomResultList = new List<EDiceResult>();
                pseudorandomData.PseudorandomResultList.AddRange(PseudorandomResultList);
                pseudorandomData.AgainSamePseudorandomResult = AgainSamePseudorandomResult;
                pseudorandomData.AgainPseudorandomResultList = new List<EDiceResult>();
                pseudorandomData.AgainPseudorandomResultList.AddRange(AgainPseudorandomResultList);
            }
            if (EnableAloneMultiple)
            {
                if (IgnoreGreatResult)
                {
                    await PrefabSingleton<UIMultipleDicePanel>.Instance.Open(false, CanUseLuck, false, EDiceResult.Success, EDiceShowType.NotBigAll, CheckAttr, CheckSkillId, CheckExtraId, "", false, pseudorandomData);
                }
                else
                {
                    await PrefabSingleton<UIMultipleDicePanel>.Instance.Open(false, CanUseLuck, false, EDiceResult.Success, EDiceShowType.None, CheckAttr, CheckSkillId, CheckExtraId, "", false, pseudorandomData);
                }
                var checkDatas = PrefabSingleton<UIMultipleDicePanel>.Instance.AllRestultData;
                #region 文本显示骰子检定
                if (AvgPresenterHelper.IsAvgMode)
                {
                    await AvgPresenterHelper.ShowMultipleCheckToTextMode(PrefabSingleton<UIMultipleDicePanel>.Instance.AllRestultData, checkModeKey);

                }
                #endregion
                // For each role's result, the active NPC whose BattleRole is that role is the
                // target; failing that, the map hero is used if its role data matches; otherwise
                // no result functions run for that role.
                for (int i = 0; i < checkDatas.Count; i++)
                {
                    MultipleResultData data = checkDatas[i];
                    var role = data.CheckRole;

                    var active = BattleHelper.MapContent.GetAllNpc(true);
                    MOD_Entity_Npc npc = null;
                    for (int j = 0; j < active.Count; j++)
                    {
                        if (active[j].BattleRole != null &&
                            active[j].BattleRole == role)
                        {
                            npc = active[j];
                            break;
                        }
                    }
                    // Overwritten on each pass, so after the loop it holds the last role's result.
                    DiceResult = data.CheckResult;
                    if (!DisableResultFuncs)
                    {
                      
                        if (npc != null)
                        {
                            await BattleHelper.ResultAction(ResultFuncs, data.CheckResult, npc);
                        }
                       else if (BattleHelper.MapHero.GetRoleData() == role.Data)
                        {
                            await BattleHelper.ResultAction(ResultFuncs, data.CheckResult, BattleHelper.MapHero);
                        }
                    }
                }
            }
            else
            {
                if (IgnoreGreatResult)
                {
                    await PrefabSingleton<UIMultipleDicePanel>.Instance.Open(true, CanUseLuck, false, EDiceResult.Success, EDiceShowType.NotBigAll, CheckAttr, CheckSkillId, CheckExtraId, "", false, pseudorandomData);
                }
                else
                {
                    await PrefabSingleton<UIMultipleDicePanel>.Instance.Open(true, CanUseLuck, false, EDiceResult.Success, EDiceShowType.None, CheckAttr, CheckSkillId, CheckExtraId, "", false, pseudorandomData);
                }
                #region 文本显示骰子检定
                if (AvgPresenterHelper.IsAvgMode)
                {
                    await AvgPresenterHelper.ShowMultipleCheckToTextMode(PrefabSingleton<UIMultipleDicePanel>.Instance.AllRestultData, checkModeKey);

                }
                #endregion
                // Combined mode takes the panel's single team result, and the result functions act
                // on the event's own element.
                DiceResult = PrefabSingleton<UIMultipleDicePanel>.Instance.MultipleCheckResult;
                if (!DisableResultFuncs)
                {
                    await BattleHelper.ResultAction(ResultFuncs, PrefabSingleton<UIMultipleDicePanel>.Instance.MultipleCheckResult, element);
                }
            }
        }
      
    }
}
