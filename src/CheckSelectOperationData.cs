/*
 * Holds an editor-set group of skill choices sorted into best, general, bad and sure-pass lists,
 * and runs the choice flow. The flow picks the role that makes the check, returns early when a
 * common check is already passed, and then opens the relation select panel with this data. It
 * repeats while the panel asks to enter again. InvalidSelect records a failed choice by relation
 * id and name key.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using Object = System.Object;

[LabelText("技能选择数据")]
public class CheckSelectOperationData : MOD_ES3Data
{
    public async Task Run(
        UnityAction<BaseSelectData, Game.BattleRole> callback, 
        MOD_Entity_Role target, 
        bool chooseTeameat = true,
        bool canBack = true, 
        LocalizationKeyData nameKey = null, 
        bool assignName = false, 
        bool isCompareCheck = false,
        bool isCommon = false,
        bool isSteal= false)
    {
        // Defaults to the scene hero, and is replaced only when a teammate may be chosen and the
        // hero has at least one teammate.
        Game.BattleRole selectRole = BattleHelper.SceneHeroInfo;

        if (chooseTeameat)
        {
            await BattleHelper.ChooseCheckRole("选择检定角色", canBack);
            if (BattleHelper.SceneHeroData.TeamMate.Count >= 1)
            {
                selectRole = PrefabSingleton<UIMultipleDicePanel>.Instance.ChooseRole;
                // With canBack, a null pick from the dice panel means the player backed out, so
                // the flow stops without calling callback.
                if (canBack)
                {
                    if (selectRole == null)
                        return;
                }
            }
        }

        if (isCommon)
        {
            // A common check on a role already marked relation-pass skips the panel and hands back
            // a blank BaseSelectData.
            if (selectRole.IsRelationPass)
            {
                callback?.Invoke(new BaseSelectData(), selectRole);
                return;
            }
        }
        
        var isEnterAgain = false;

        // A steal check wraps the panel between the chosen role's before-steal and after-steal
        // buff triggers.
        if (isSteal)
        {
            await selectRole.TriggerBuffs(EBuffTriggerType.BeforeSteal);
        }
        // Open receives this data and every flag, and its last argument is a lambda through which
        // the panel reports whether to choose again; the flag is read only after Open completes.
        await PrefabSingleton<UIRelationSelectPanel>.Instance.Open(callback, this, target, selectRole, canBack, nameKey, assignName, isCompareCheck,chooseTeameat, enterAgain =>
        {
            isEnterAgain = enterAgain;
        });

        if (isSteal)
        {
            await selectRole.TriggerBuffs(EBuffTriggerType.AfterSteal);
        }

        if (isEnterAgain)
        {
            // The repeat runs role choice and the panel again, but passes isSteal as false so the
            // steal buffs fire only around the first opening.
            await Run(callback, target, chooseTeameat, canBack, nameKey, assignName, isCompareCheck, isCommon,false);
        }
    }

    /// <summary>
    /// True only when all four lists are null or empty; one entry in any list makes it false.
    /// </summary>
    public bool IsEmptyData
    {
        get
        {
            var bestEmpty = BestChecks == null || BestChecks.Count == 0;
            var generallyEmpty = GenerallyChecks == null || GenerallyChecks.Count == 0;
            var badEmpty = BadChecks == null || BadChecks.Count == 0;
            var passEmpty = PassSelects == null || PassSelects.Count == 0;

            if (bestEmpty && generallyEmpty && badEmpty && passEmpty)
            {
                return true;
            }

            return false;
        }
    }
    [LabelText("合适的技能")]
    public List<SkillSelectData> BestChecks = new List<SkillSelectData>();
    
    [LabelText("一般的技能")]
    public List<SkillSelectData> GenerallyChecks = new List<SkillSelectData>();
    
    [LabelText("不合适的技能")]
    public List<SkillSelectData> BadChecks = new List<SkillSelectData>();

    [LabelText("必定成功的技能")]
    public List<BaseSelectData> PassSelects = new List<BaseSelectData>();
}

public class InvalidSelect : MOD_ES3Data
{
    public int RelationId;
    public string NameKey;
    
    [LabelText("失败的选项数据记录")]
    public BaseSelectData SelectData;
}
