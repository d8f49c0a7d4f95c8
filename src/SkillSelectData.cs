/*
 * Runs a dice check for a role based on one configured attribute, skill or extra id, either as a
 * plain roll or as an opposed roll against another dice set. GetDiceData builds the dice data, and
 * both result methods hand it to the shared UIDicePanel, await the roll and then read the outcome
 * back from that panel. In the explore module, when IsExploreNpcInteract is set, each result
 * method finishes by triggering the post-check buffs after the callback has run. GetShowDesc names
 * the checked source in a localized prompt.
 */
using MOD;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine.Events;

public class SkillSelectData : BaseSelectData
{
    
    [LabelText("使用的检定")]
    public CheckData UseCheck = new CheckData();
    
    public CheckDiceData GetDiceData(Game.BattleRole role, bool isCompareDice)
    {
        CheckDiceData checkDiceData = new CheckDiceData();
        // Only the first non-zero id is used, in the order attribute, skill, extra; if all are
        // zero, the default-constructed dice data is returned.
        if (UseCheck.CheckAttr != 0)
        {
            checkDiceData = new CheckDiceData(UseCheck.CheckAttr, role, UseCheck.ExtraDiceValue, this, isCompareDice);
        }
        else if (UseCheck.CheckSkillId != 0)
        {
            checkDiceData = new CheckDiceData(UseCheck.CheckSkillId, role, UseCheck.ExtraDiceValue, this, isCompareDice);
        }
        else if (UseCheck.CheckExtraId != 0)
        {
            checkDiceData = new CheckDiceData(UseCheck.CheckExtraId, role, UseCheck.ExtraDiceValue, this, isCompareDice);
        }
        return checkDiceData;
    }

    /// <summary>
    /// 获得结果
    /// </summary>
    public override async Task GetResult(UnityAction<EDiceResult> callback, Game.BattleRole role, bool BigAll = true, EDiceResult fixedResult = EDiceResult.None
        , PseudorandomDiceResultData pseudorandomDiceData = null) 
    {
        CheckDiceData checkDiceData = GetDiceData(role, false);
        // The fixed result and pseudorandom settings are set on the dice data before the roll so
        // the panel receives them with it.
        checkDiceData.FixedResult = fixedResult;
        checkDiceData.PseudorandomDiceData = pseudorandomDiceData;
        // BigAll only changes the show type passed to the panel; every other argument is the same.
        if (!BigAll)
        {
            await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.NotBigAll, checkDiceData, true, EDiceResult.Success, -1, pseudorandomDiceData);
        }
        else
        {
            await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.None,checkDiceData, true, EDiceResult.Success, -1, pseudorandomDiceData);
        }
        // The outcome is taken from the panel's CurrentResult once the awaited roll returns.
        EDiceResult diceResults = PrefabSingleton<UIDicePanel>.Instance.CurrentResult;
        // The callback may be null, and it runs before the explore buffs below are triggered.
        callback?.Invoke(diceResults);

        if (BattleHelper.IsInModuleExplore && IsExploreNpcInteract)
        {
            //在探索模块,检定完成后触发检定后触发的交互buff
            await BattleHelper.SceneHeroInfo.TriggerBuffs(EBuffTriggerType.ExploreNpcInteractCheck); //探索检定后增益分支

        }
    }

    /// <summary>
    /// 对抗检定
    /// </summary>
    public override async Task GetResultByCompare(UnityAction<EDiceResult> callback, Game.BattleRole role, CheckDiceData defDice,
        EDiceResult fixedResult = EDiceResult.None, PseudorandomDiceResultData pseudorandomDiceData = null)
    {
        EDiceResult diceResults = EDiceResult.None;
        CheckDiceData checkDiceData = GetDiceData(role, true);
        checkDiceData.FixedResult = fixedResult;
        checkDiceData.PseudorandomDiceData = pseudorandomDiceData;
        await PrefabSingleton<UIDicePanel>.Instance.RollCompare(EDiceShowType.SkillCompare, checkDiceData, defDice, true, EDarkType.None, -1, -1, pseudorandomDiceData, defDice.PseudorandomDiceData);
        // In AVG mode, the opposed roll is also shown as text before the outcome is decided.
        if (AvgPresenterHelper.IsAvgMode) 
        {
            await AvgPresenterHelper.ShowSkillCombatToTextMode(PrefabSingleton<UIDicePanel>.Instance.CheckRoleCollect, PrefabSingleton<UIDicePanel>.Instance.CombatRoleCollect, 
                PrefabSingleton<UIDicePanel>.Instance.IsCombatVec);
        }
        // The opposed outcome depends only on the panel's IsCombatVec flag: true gives Success and
        // false gives Fail.
        if (!PrefabSingleton<UIDicePanel>.Instance.IsCombatVec) 
        {
            diceResults = EDiceResult.Fail;
        } 
        else 
        {
            diceResults = EDiceResult.Success;
        }

        callback?.Invoke(diceResults);

        if (BattleHelper.IsInModuleExplore && IsExploreNpcInteract)
        {
            //在探索模块,检定完成后触发检定后触发的交互buff
            await BattleHelper.SceneHeroInfo.TriggerBuffs(EBuffTriggerType.ExploreNpcInteractCheck); //探索检定后增益分支
        }
    }

    public override string GetShowDesc()
    {
        LocalizationKeyData nameValue = new LocalizationKeyData();
        // This checks the extra id before the skill id, the reverse of GetDiceData, so when both
        // are set the text names the extra id while the roll uses the skill id.
        if (UseCheck.CheckAttr != 0)
        {
            nameValue = BattleHelper.GetLocalizationKeyData(UseCheck.CheckAttr, false);
        }
        else if (UseCheck.CheckExtraId != 0)
        {
            nameValue = BattleHelper.GetLocalizationKeyData(UseCheck.CheckExtraId);
        }
        else if (UseCheck.CheckSkillId != 0)
        {
            nameValue = BattleHelper.GetLocalizationKeyData(UseCheck.CheckSkillId);
        }
        return string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("使用技能") , nameValue.GetValue());
    }
}
