/*
 * Shows a check selection screen, rolls a dice check for the chosen option and role, and hands the
 * outcome to ResultData.ResultAction. Four dropdown builders give the editor lists of fixed
 * results for the pseudorandom settings. At run time Data.Run reports the chosen select data and
 * role through a callback. The roll is then either a plain check or, when IsCompete is set, a
 * contested check against a role taken from Target_Role. Each side can get its own pseudorandom
 * settings, copied from the fields.
 */
using Game;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

namespace GamePlayEvent.Event
{
    /// <summary>
    /// 检定选择界面
    /// </summary>
    [LabelText("检定选择界面")]
    [HelpLink(@"https://docs.example/guide/events#csO9H")]
    public class CheckSelectOption : BaseOption
    {
        /// <summary>
        /// 标题
        /// </summary>
        [LabelText("标题")]
        public LocalizationKeyData Title = new LocalizationKeyData();
        /// <summary>
        /// 选择界面结果
        /// </summary>
        public CheckSelectOperationData Data = new CheckSelectOperationData();
        /// <summary>
        /// 开启伪随机
        /// </summary>
        [LabelText("是否开启伪随机效果")]
        public bool IsPseudorandom;
        /// <summary>
        /// 需要通过伪随机产出的检定结果表
        /// </summary>
        [LabelText("伪随机结果列表")]
        [ShowIf("@IsPseudorandom == true")]
        [ValueDropdown("GetPseudorandomResultList")]
        public List<EDiceResult> PseudorandomResultList = new List<EDiceResult>();
        /// <summary>
        /// 重骰结果保持一致
        /// </summary>
        [LabelText("重骰结果保持一致")]
        [ShowIf("@IsPseudorandom == true")]
        public bool AgainSamePseudorandomResult = true;
        /// <summary>
        /// 重骰结果表
        /// </summary>
        [LabelText("重骰伪随机结果列表")]
        [ShowIf("@IsPseudorandom == true && AgainSamePseudorandomResult == false")]
        [ValueDropdown("GetAgainPseudorandomResultList")]
        public List<EDiceResult> AgainPseudorandomResultList = new List<EDiceResult>();
        /// <summary>
        /// 对抗检定
        /// </summary>
        [LabelText("为对抗检定")]
        public bool IsCompete;
        /// <summary>
        /// 目标角色
        /// </summary>
        [LabelText("对抗角色")]
        [ShowIf("@IsCompete")]
        public TargetData Target_Role = new TargetData { ShowType = TargetData.EShowType.Npc };
        /// <summary>
        /// 角色检定类型
        /// </summary>
        [LabelText("对抗角色检定数据")]
        [ShowIf("@IsCompete")]
        public MOD.CheckData DefData = new MOD.CheckData();
        /// <summary>
        /// 开启伪随机
        /// </summary>
        [LabelText("是否开启伪随机效果")]
        [ShowIf("@IsCompete == true")]
        public bool IsComparePseudorandom;
        /// <summary>
        /// 需要通过伪随机产出的检定结果表
        /// </summary>
        [LabelText("伪随机结果列表")]
        [ShowIf("@IsCompete == true && IsComparePseudorandom == true")]
        [ValueDropdown("GetComparePseudorandomResultList")]
        public List<EDiceResult> ComparePseudorandomResultList = new List<EDiceResult>();
        /// <summary>
        /// 重骰结果保持一致
        /// </summary>
        [LabelText("重骰结果保持一致")]
        [ShowIf("@IsCompete == true && IsComparePseudorandom == true")]
        public bool CompareAgainSamePseudorandomResult = true;
        /// <summary>
        /// 重骰结果表
        /// </summary>
        [LabelText("重骰伪随机结果列表")]
        [ShowIf("@IsCompete == true && IsComparePseudorandom == true && CompareAgainSamePseudorandomResult == false")]
        [ValueDropdown("GetCompareAgainPseudorandomResultList")]
        public List<EDiceResult> CompareAgainPseudorandomResultList = new List<EDiceResult>();
        /// <summary>
        /// 开启角色选择
        /// </summary>
        [LabelText("开启角色选择")]
        public bool EnableSelectRole;
        /// <summary>
        /// 可取消检定
        /// </summary>
        [LabelText("可取消检定")]
        public bool IsCanBack;
        /// <summary>
        /// 检定结果数据
        /// </summary>
        [LabelText("检定结果")]
        public MOD.ResultFuncData ResultData = new MOD.ResultFuncData();

        /// <summary>
        /// 取得可选结果
        /// </summary>
        /// <returns></returns>
        public ValueDropdownList<EDiceResult> GetPseudorandomResultList()
        {
            // Builds the editor dropdown for PseudorandomResultList from the five results below
            // minus those already in the list, so one result cannot be picked twice. Example: with
            // [Success, Fail] already chosen, the dropdown offers DiffSuc, GreatSuccess and
            // GreatFail.
            ValueDropdownList<EDiceResult> drop = new ValueDropdownList<EDiceResult>();
            List<EDiceResult> result = new List<EDiceResult>();
            // None is not among the candidates, so it can never be picked through this dropdown.
            result.Add(EDiceResult.Success);
            result.Add(EDiceResult.DiffSuc);
            result.Add(EDiceResult.GreatSuccess);
            result.Add(EDiceResult.Fail);
            result.Add(EDiceResult.GreatFail);
            if (PseudorandomResultList != null && PseudorandomResultList.Count > 0)
            {
                for (int i = 0; i < PseudorandomResultList.Count; i++)
                {
                    // The candidate list holds each value once, so a duplicate entry in the field
                    // removes nothing more than the first did.
                    if (result.Contains(PseudorandomResultList[i]))
                    {
                        result.Remove(PseudorandomResultList[i]);
                    }
                }
            }
            // When all five results are already chosen this is skipped and an empty dropdown is
            // returned.
            if (result.Count > 0)
            {
                for (int i = 0; i < result.Count; i++)
                {
                    // The entry label is the enum name from ToString.
                    drop.Add(result[i].ToString(), result[i]);
                }
            }
            return drop;
        }
        /// <summary>
        /// 取得可选结果
        /// </summary>
        /// <returns></returns>
        public ValueDropdownList<EDiceResult> GetAgainPseudorandomResultList()
        {
            // Same filtering as GetPseudorandomResultList, but against
            // AgainPseudorandomResultList, which the editor shows only when
            // AgainSamePseudorandomResult is false.
            ValueDropdownList<EDiceResult> drop = new ValueDropdownList<EDiceResult>();
            List<EDiceResult> result = new List<EDiceResult>();
            result.Add(EDiceResult.Success);
            result.Add(EDiceResult.DiffSuc);
            result.Add(EDiceResult.GreatSuccess);
            result.Add(EDiceResult.Fail);
            result.Add(EDiceResult.GreatFail);
            if (AgainPseudorandomResultList != null && AgainPseudorandomResultList.Count > 0)
            {
                for (int i = 0; i < AgainPseudorandomResultList.Count; i++)
                {
                    if (result.Contains(AgainPseudorandomResultList[i]))
                    {
                        result.Remove(AgainPseudorandomResultList[i]);
                    }
                }
            }
            if (result.Count > 0)
            {
                for (int i = 0; i < result.Count; i++)
                {
                    drop.Add(result[i].ToString(), result[i]);
                }
            }
            return drop;
        }
        /// <summary>
        /// 取得可选结果
        /// </summary>
        /// <returns></returns>
        public ValueDropdownList<EDiceResult> GetComparePseudorandomResultList()
        {
            // Same filtering, against ComparePseudorandomResultList for the opposing side of a
            // contested check.
            ValueDropdownList<EDiceResult> drop = new ValueDropdownList<EDiceResult>();
            List<EDiceResult> result = new List<EDiceResult>();
            result.Add(EDiceResult.Success);
            result.Add(EDiceResult.DiffSuc);
            result.Add(EDiceResult.GreatSuccess);
            result.Add(EDiceResult.Fail);
            result.Add(EDiceResult.GreatFail);
            if (ComparePseudorandomResultList != null && ComparePseudorandomResultList.Count > 0)
            {
                for (int i = 0; i < ComparePseudorandomResultList.Count; i++)
                {
                    if (result.Contains(ComparePseudorandomResultList[i]))
                    {
                        result.Remove(ComparePseudorandomResultList[i]);
                    }
                }
            }
            if (result.Count > 0)
            {
                for (int i = 0; i < result.Count; i++)
                {
                    drop.Add(result[i].ToString(), result[i]);
                }
            }
            return drop;
        }
        /// <summary>
        /// 取得可选结果
        /// </summary>
        /// <returns></returns>
        public ValueDropdownList<EDiceResult> GetCompareAgainPseudorandomResultList()
        {
            // Same filtering, against CompareAgainPseudorandomResultList.
            ValueDropdownList<EDiceResult> drop = new ValueDropdownList<EDiceResult>();
            List<EDiceResult> result = new List<EDiceResult>();
            result.Add(EDiceResult.Success);
            result.Add(EDiceResult.DiffSuc);
            result.Add(EDiceResult.GreatSuccess);
            result.Add(EDiceResult.Fail);
            result.Add(EDiceResult.GreatFail);
            if (CompareAgainPseudorandomResultList != null && CompareAgainPseudorandomResultList.Count > 0)
            {
                for (int i = 0; i < CompareAgainPseudorandomResultList.Count; i++)
                {
                    if (result.Contains(CompareAgainPseudorandomResultList[i]))
                    {
                        result.Remove(CompareAgainPseudorandomResultList[i]);
                    }
                }
            }
            if (result.Count > 0)
            {
                for (int i = 0; i < result.Count; i++)
                {
                    drop.Add(result[i].ToString(), result[i]);
                }
            }
            return drop;
        }

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            LocalizationKeyData title = Title;
            BaseSelectData selectData = null;
            BattleRole selectRole = null;
            // Data.Run is given the map hero, the role selection and cancel flags and the title.
            // The choice is only known through the callback, which writes both locals.
            await Data.Run((BaseSelectData o, BattleRole r) => { selectData = o; selectRole = r; }, BattleHelper.MapHero, EnableSelectRole, IsCanBack, title);
            // If either value is still null after Data.Run completes, the method returns without a
            // roll and without calling ResultAction.
            if (selectData == null || selectRole == null)
            {
                return;
            }
            // result stays None unless a GetResult or GetResultByCompare callback sets it, and
            // ResultAction is called with whatever it holds.
            EDiceResult result = EDiceResult.None;
            PseudorandomDiceResultData pseudorandomDiceResultData = null;
            // When pseudorandom is off the data object stays null and is passed on as null. When
            // it is on, its lists are new lists filled from the fields, so later changes to them
            // leave the configured lists untouched.
            if (IsPseudorandom)
            {
                pseudorandomDiceResultData = new PseudorandomDiceResultData();
                pseudorandomDiceResultData.IsPseudorandom = IsPseudorandom;
                pseudorandomDiceResultData.PseudorandomResultList = new List<EDiceResult>();
                pseudorandomDiceResultData.PseudorandomResultList.AddRange(PseudorandomResultList);
                pseudorandomDiceResultData.AgainSamePseudorandomResult = AgainSamePseudorandomResult;
                pseudorandomDiceResultData.AgainPseudorandomResultList = new List<EDiceResult>();
                pseudorandomDiceResultData.AgainPseudorandomResultList.AddRange(AgainPseudorandomResultList);
            }
            // A selection of type ItemAttrSelectPassSelectData always takes the plain check path,
            // even when IsCompete is set.
            if (selectData is ItemAttrSelectPassSelectData == false)
            {
                if (IsCompete == false)
                {
                    // ResultData.IgnoreGreatResult is passed on both plain paths but not to
                    // GetResultByCompare.
                    await selectData.GetResult((EDiceResult o) => { result = o; }, selectRole, ResultData.IgnoreGreatResult, EDiceResult.None, pseudorandomDiceResultData);
                }
                else
                {
                    // If no target role or no role data is found, no roll happens and result stays
                    // None, yet ResultAction still runs below.
                    MOD_Entity_Role defRole = Target_Role.GetTargetRole(element);
                    if (defRole != null)
                    {
                        RoleData role = defRole.GetRoleData();
                        if (role != null)
                        {
                            // Attribute, extra attribute and skill are tried in that order, and
                            // only the first one that is set is used. If CheckAttr, CheckExtraId
                            // and CheckSkillId are all unset, the default-constructed
                            // CheckDiceData stays. Example: CheckAttr None, CheckExtraId set and
                            // CheckSkillId 7 gives the extra attribute check.
                            CheckDiceData defData = new CheckDiceData();
                            if (DefData.CheckAttr != EHeroAttribute.None)
                            {
                                defData = new CheckDiceData(role, DefData.CheckAttr, true);
                            }
                            else if (DefData.CheckExtraId != ERoleExtraAttribute.None)
                            {
                                defData = new CheckDiceData(DefData.CheckExtraId, role, true);
                            }
                            else if (DefData.CheckSkillId != 0)
                            {
                                defData = new CheckDiceData(role, DefData.CheckSkillId, true);
                            }
                            // The opponent's pseudorandom settings are built the same way from the
                            // Compare fields and stored on defData; they are null when
                            // IsComparePseudorandom is off.
                            PseudorandomDiceResultData comparePseudorandomDiceResultData = null;
                            if (IsComparePseudorandom)
                            {
                                comparePseudorandomDiceResultData = new PseudorandomDiceResultData();
                                comparePseudorandomDiceResultData.IsPseudorandom = IsComparePseudorandom;
                                comparePseudorandomDiceResultData.PseudorandomResultList = new List<EDiceResult>();
                                comparePseudorandomDiceResultData.PseudorandomResultList.AddRange(ComparePseudorandomResultList);
                                comparePseudorandomDiceResultData.AgainSamePseudorandomResult = CompareAgainSamePseudorandomResult;
                                comparePseudorandomDiceResultData.AgainPseudorandomResultList = new List<EDiceResult>();
                                comparePseudorandomDiceResultData.AgainPseudorandomResultList.AddRange(CompareAgainPseudorandomResultList);
                            }
                            defData.PseudorandomDiceData = comparePseudorandomDiceResultData;
                            // The selecting role's own pseudorandom data goes in as the last
                            // argument, separate from the opponent's data on defData.
                            await selectData.GetResultByCompare((EDiceResult o) => { result = o; }, selectRole, defData, EDiceResult.None, pseudorandomDiceResultData);
                        }
                    }
                }
            }
            else
            {
                // Same call as the plain branch above.
                await selectData.GetResult((EDiceResult o) => { result = o; }, selectRole, ResultData.IgnoreGreatResult, EDiceResult.None, pseudorandomDiceResultData);
            }
            // Runs on every path that reaches here, including one where result is still None.
            await ResultData.ResultAction(result, element);
        }
    }
}
