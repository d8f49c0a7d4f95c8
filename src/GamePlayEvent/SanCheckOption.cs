/*
 * Runs a sanity check by dice and lowers CurrentSan by an amount rolled from SuccessValue or
 * FailValue, depending on the result. If only the hero counts, or there are no teammates, one roll
 * is made on UIDicePanel. Otherwise UIMultipleDicePanel rolls for each role and every result is
 * settled in turn. Before each reduction, _UpdateFamilyProblemTraitEffect may set the role's
 * IgnoreSanReduce, so it must run before ChangeAttr.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;
using Game;

namespace GamePlayEvent
{
    [LabelText("精神值检定")]
    [HelpLink("https://docs.example/mod-commands#oSMge")]
    public class SanCheckOption : BaseOption
    {
        /// <summary>
        /// Dice strings parsed by DiceValueData. The rolled amount is negated, so a roll of 4
        /// lowers sanity by 4.
        /// </summary>
        [LabelText("成功值")] public string SuccessValue;

        [LabelText("失败值")] public string FailValue;
        [LabelText("只对主人公生效")] public bool IsOnlyHero;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            string finalCheckValue = "";
            var teamMates = BattleHelper.SceneHeroData.TeamMate;
            // A null or empty teammate list falls back to the single hero roll, the same as
            // IsOnlyHero.
            if (IsOnlyHero || teamMates == null || teamMates.Count <= 0)
            {
                CheckDiceData checkDiceData = BattleHelper.GetDiceData(extraType: ERoleExtraAttribute.CurrentSan);
                // The success and fail texts are given to the panel before Roll, so they can be
                // shown with the roll.
                PrefabSingleton<UIDicePanel>.Instance.SetSanCheckText(SuccessValue, FailValue);
                checkDiceData.TypeName = Singleton<LocalizationHandler>.Instance.GetGlobalValue("理智");
                checkDiceData.isBreakReward = true;
                await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.NotBigAll, checkDiceData, false, EDiceResult.Success);

                var checkResult = PrefabSingleton<UIDicePanel>.Instance.CurrentResult;

                // Only Success and Fail give a value on this path. Any other result is logged and
                // leaves finalCheckValue empty, so the step ends with no change.
                switch (checkResult)
                {
                    case EDiceResult.Success:
                        finalCheckValue = SuccessValue;
                        break;
                    case EDiceResult.Fail:
                        finalCheckValue = FailValue;
                        break;
                    default:
                        GameHelper.MyDebug("错误的SanCheck结果", 5);
                        break;
                }

                // An empty SuccessValue or FailValue also ends the step here, so no sanity change
                // is made.
                if (string.IsNullOrEmpty(finalCheckValue))
                {
                    return;
                }

                DiceValueData diceValueData = new DiceValueData();
                diceValueData.FreshDiceValue(finalCheckValue);
                int changeValue = -diceValueData.GetValue();

                await _UpdateFamilyProblemTraitEffect(checkResult, BattleHelper.SceneHeroInfo, changeValue);

                // The change goes through the scene hero's data, with the negated roll as text,
                // for example "-4".
                await BattleHelper.SceneHeroData.ChangeAttr(true, new MOD.ChangeAttrData(ERoleExtraAttribute.CurrentSan, changeValue.ToString(), false), "", true, true);
            }
            else
            {
                string showStr = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("使用技能提示"), BattleHelper.GetLocalization(ERoleExtraAttribute.CurrentSan).GetValue());

                // The multiple dice panel is awaited, and its AllRestultData is read only after it
                // closes.
                await PrefabSingleton<UIMultipleDicePanel>.Instance.Open(false, false, false, EDiceResult.Success, EDiceShowType.None,EHeroAttribute.None,EExploreSkill.None,ERoleExtraAttribute.CurrentSan, showStr);
                List<MultipleResultData> allCheckData = PrefabSingleton<UIMultipleDicePanel>.Instance.AllRestultData;

                for (int i = 0; i < allCheckData.Count; i++)
                {
                    MultipleResultData resultData = allCheckData[i];

                    var checkResult = resultData.CheckResult;
                    // Here great results count the same as their normal ones. Results that are not
                    // one of these four are logged and skipped, and the loop moves on to the next
                    // role.
                    switch (checkResult)
                    {
                        case EDiceResult.GreatSuccess:
                        case EDiceResult.Success:
                            finalCheckValue = SuccessValue;
                            break;
                        case EDiceResult.Fail:
                        case EDiceResult.GreatFail:
                            finalCheckValue = FailValue;
                            break;
                        default:
                            GameHelper.MyDebug("错误的SanCheck结果", 5);
                            continue;
                    }

                    DiceValueData diceValueData = new DiceValueData();
                    diceValueData.FreshDiceValue(finalCheckValue);
                    int changeValue = -diceValueData.GetValue();
                    // The sanity before the change is read so the amount lost can be measured
                    // afterwards.
                    int upValue = resultData.CheckRole.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan);

                    await _UpdateFamilyProblemTraitEffect(checkResult, resultData.CheckRole, changeValue);

                    // In text mode, the ChangeAttr message is turned off and the loss is shown
                    // through AvgPresenterHelper below.
                    bool sendMessage = !AvgPresenterHelper.IsAvgMode;
                    await resultData.CheckRole.Data.ChangeAttr(true, new MOD.ChangeAttrData(ERoleExtraAttribute.CurrentSan, changeValue.ToString(), false), string.Empty, true, sendMessage);

                    //文本模式下，进行完结算后需要设定进度
                    int curValue = resultData.CheckRole.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan);
                    // Text mode is told only about real losses. For example, 50 before and 46
                    // after shows a loss of 4 with the current value 46.
                    if (upValue > curValue)
                    {
                        var showValue = upValue - curValue;
                        if (AvgPresenterHelper.IsAvgMode)
                        {
                            await AvgPresenterHelper.ShowSanCheckToTextMode(resultData, BattleHelper.GetLocalizationKeyData(ERoleExtraAttribute.CurrentSan), showValue, curValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 如果是理智减少,且成功了，忽略理智削减
        /// </summary>
        /// <param name="diceResult"></param>
        /// <param name="checkRole"></param>
        /// <param name="changeValue"></param>
        private async Task _UpdateFamilyProblemTraitEffect(EDiceResult diceResult, Game.BattleRole checkRole, int changeValue)
        {
            // The trait check runs only for Success or better and a non-null role. The loss must
            // be negative and the family problem trait must be in its Sleepy state before
            // IgnoreSanReduce is set.
            if (BattleHelper.GetLevel(diceResult) >= BattleHelper.GetLevel(EDiceResult.Success) && checkRole != null)
            {
                bool sanIsDown = changeValue < 0;
                bool isSleep = false;
                if (TraitHelper.HaveTrait(checkRole, GameConstants.FAMILY_PROBLEM_TRAIT_ID) && TraitHelper.GetTraitData(checkRole, GameConstants.FAMILY_PROBLEM_TRAIT_ID).CurrentState == ETraitState.Sleepy)
                {
                    isSleep = true;
                }

                if (sanIsDown && isSleep)
                {
                    checkRole.IgnoreSanReduce = true;
                }
            }
        }
    }
}
