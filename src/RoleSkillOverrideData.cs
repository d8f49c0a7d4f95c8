/*
 * Editor data that overrides an explore skill's outcome for one relation id. RoleSkillOverrideNode
 * holds options for each dice result, and RoleCommonSkillOverrideNode holds one option list for a
 * common relation skill. The per-result options are stored in the ResultFuncs dictionary, while
 * the inspector edits them through ConfigResultFuncs. The init hook copies the dictionary into
 * that object once, and N_ResultFuncs rebuilds the dictionary from it whenever it is read.
 */
using System.Collections.Generic;
using GamePlayEvent;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
[LabelText("技能重载效果")]
public class RoleSkillOverrideNode : MOD_ES3Data
{
    [LabelText("重载技能")]
    public EExploreSkill SkillType;
    
    [LabelText("交互类型")]
    [ValueDropdown("@MODHelper.EditorConfigRelationList")]
    public int RelationId;
    
    [LabelText("关闭默认效果")]
    public bool IsUnableDefaultEffect;

    [LabelText("结果分支")]
    [ShowInInspector]
    [OnInspectorInit("ED_ResultFuncsInit")]
    public ResultFuncData ConfigResultFuncs;

    /// <summary>
    /// Runs when the inspector opens. Only when ConfigResultFuncs is null does it build a new one
    /// and copy each list from ResultFuncs by key, so each field then holds the same list object as
    /// the dictionary entry; None entries are skipped.
    /// </summary>
    private void ED_ResultFuncsInit()
    {
        if (ConfigResultFuncs == null)
        {
            var data = ConfigResultFuncs = new ResultFuncData();
            if (ResultFuncs != null && ResultFuncs.Count > 0)
            {
                foreach (var resultFunc in ResultFuncs)
                {
                    switch (resultFunc.Key)
                    {
                        case EDiceResult.GreatSuccess:
                            if (data.GreatSuccessOpts == null)
                            {
                                data.GreatSuccessOpts = new List<BaseOption>();
                            }

                            data.GreatSuccessOpts = resultFunc.Value;
                            break;
                        case EDiceResult.Success:
                            if (data.SuccessOpts == null)
                            {
                                data.SuccessOpts = new List<BaseOption>();
                            }
                            data.SuccessOpts = resultFunc.Value;
                            break;
                        case EDiceResult.GreatFail:
                            if (data.GreatFailOpts == null)
                            {
                                data.GreatFailOpts = new List<BaseOption>();
                            }
                            data.GreatFailOpts = resultFunc.Value;
                            break;
                        case EDiceResult.Fail:
                            if (data.FailOpts == null)
                            {
                                data.FailOpts = new List<BaseOption>();
                            }
                            data.FailOpts = resultFunc.Value;
                            break;
                        case EDiceResult.None:
                            break;
                    }
                }
            }
        }
    }
    
    public Dictionary<EDiceResult, List<BaseOption>> N_ResultFuncs
    {
        get
        {
            // Without an inspector-built ConfigResultFuncs, the stored dictionary is returned
            // unchanged.
            if (ConfigResultFuncs == null)
            {
                return ResultFuncs;
            }

            // Otherwise the dictionary is cleared and refilled with exactly four keys, one for
            // each non-None result, so reading this getter changes ResultFuncs, and a result with
            // no list in the config gets a null value.
            ResultFuncs.Clear();
            ResultFuncs.Add(EDiceResult.GreatSuccess, ConfigResultFuncs.GreatSuccessOpts);
            ResultFuncs.Add(EDiceResult.Fail, ConfigResultFuncs.FailOpts);
            ResultFuncs.Add(EDiceResult.GreatFail, ConfigResultFuncs.GreatFailOpts);
            ResultFuncs.Add(EDiceResult.Success, ConfigResultFuncs.SuccessOpts);
            return ResultFuncs;
        }
    }
    
    /// <summary>
    /// Hidden in the inspector but kept as the stored form of the per-result options.
    /// </summary>
    [ShowIf("@false")]
    public Dictionary<EDiceResult, List<BaseOption>> ResultFuncs = new Dictionary<EDiceResult, List<BaseOption>>();
}

[LabelText("通用交互重载效果")]
public class RoleCommonSkillOverrideNode : MOD_ES3Data
{
    [ShowIf("@false")]
    [LabelText("重载技能")]
    public ERelationCommonSKill SkillType;
    
    [LabelText("交互类型")]
    [ValueDropdown("@MODHelper.EditorConfigRelationList")]
    public int RelationId;

    [LabelText("结果")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<BaseOption> Opts = new List<BaseOption>();
}
