/*
 * Finds this module's record for clue ClueKey in the hero's clue list and tests it. With Active
 * set, it compares the clue's state with State, taking None when no record exists. With Active
 * cleared, it tests only whether a record exists, and IsMatched sets the sense of each test.
 */
using MOD;
using Sirenix.OdinInspector;

[HelpLinkAttribute("https://help.example/docs/condition-checks#lLvy3")]
[LabelText("规则模组_线索检测")]
public class RuleModuleClueCheck : BaseBranchCheck
{
    [LabelText("线索标识"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.RuleModuleClueKeys")]
    public string ClueKey;
    [LabelText("线索状态"), ShowIf("@Active")]
    public EModuleProgressEventState State;
    [LabelText("是否已获得")]
    public bool Active;
    [LabelText("是否匹配该状态")]
    public bool IsMatched;

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        EModuleProgressEventState eState = EModuleProgressEventState.None;

        if (Active)
        {
            // A record matches only when its module key equals the current module record's key and
            // its key equals ClueKey. Null entries are skipped.
            RuleModuleClueRecord record = BattleHelper.SceneHeroData.Info.RuleModuleClueDatas.Find(o =>
            {
                if (o == null) { return false; }

                if (o.ModuleKey == BattleHelper.ModuleRecord.ModuleKey
                && o.Key == ClueKey)
                {
                    return true;
                }


                return false;
            });
            if (record != null)
            {
                eState = record.State;
            }


            // For example, with no record and State None, eState stays None, so IsMatched passes.
            // A record in any other state makes IsMatched fail.
            if (IsMatched)
            {
                return eState == State;
            }
            else
            {
                return eState != State;
            }
        }
        else
        {
            var record = BattleHelper.SceneHeroData.Info.RuleModuleClueDatas.Find(o =>
            {
                if (o == null) { return false; }

                if (o.ModuleKey == BattleHelper.ModuleRecord.ModuleKey
                && o.Key == ClueKey)
                {
                    return true;
                }


                return false;
            });
            // In this branch IsMatched set means the clue must be absent, so a found record
            // returns false and a missing one returns true.
            if (record != null)
            {
                return !IsMatched;
            }
            else
            {
                return IsMatched;
            }
        }

    }
}
