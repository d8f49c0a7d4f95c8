/*
 * Decides whether a target role carries a given buff, or holds it at a layer count that compares a
 * set way to LayerCount. IsReach resolves the role through Target from the unit it is given, finds
 * the buff in that role's buff list by id, and then lets Type choose between a presence test and a
 * layer comparison.
 */
using MOD;
using Sirenix.OdinInspector;

[HelpLinkAttribute("https://help.example/docs/condition-checks#nIJ20")]
[LabelText("Buff检测")]
public class BuffInfoCheck : BaseBranchCheck
{
    [LabelText("Buff")]
    public NameToId BuffId = new MOD.NameToId()
    {
        Type = ESheetType.Buff,
    };
    [LabelText("层数")]
    public int LayerCount;
    [LabelText("检测类型")]
    public EExitAndCompareType Type;

    public GamePlayEvent.TargetData Target = new GamePlayEvent.TargetData() { ShowType = GamePlayEvent.TargetData.EShowType.Npc, };

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        var Role = Target.GetTargetRole(element);
        if(Role != null)
        {
            // Find returns the first buff whose id matches, or null, so only one entry is ever
            // compared even if the list held that id more than once.
            var buff = Role.GetRoleData().BuffList.Find(o => o.Id == BuffId.Id);
            switch (Type)
            {
                // Exit and NoExit test presence only, and LayerCount plays no part in them.
                case EExitAndCompareType.Exit:
                    {
                        if (buff != null)
                        {
                            return true;
                        }
                    }
                    break;
                case EExitAndCompareType.NoExit:
                    {
                        if (buff == null)
                        {
                            return true;
                        }
                    }
                    break;
                // Each comparison case needs the buff to be present, and a missing buff falls
                // through to false. With LayerCount 3 and CurLayer 2, Less and LessEqual pass,
                // while Equal, Greater and GreaterEqual fail.
                case EExitAndCompareType.Less:
                    {
                        if (buff != null)
                        {
                            if (buff.CurLayer < LayerCount)
                            {
                                return true;
                            }
                        }
                    }
                    break;
                case EExitAndCompareType.LessEqual:
                    {
                        if (buff != null)
                        {
                            if (buff.CurLayer <= LayerCount)
                            {
                                return true;
                            }
                        }
                    }
                    break;
                case EExitAndCompareType.Equal:
                    {
                        if (buff != null)
                        {
                            if (buff.CurLayer == LayerCount)
                            {
                                return true;
                            }
                        }
                    }
                    break;
                case EExitAndCompareType.Greater:
                    {
                        if (buff != null)
                        {
                            if (buff.CurLayer > LayerCount)
                            {
                                return true;
                            }
                        }
                    }
                    break;
                case EExitAndCompareType.GreaterEqual:
                    {
                        if (buff != null)
                        {
                            if (buff.CurLayer >= LayerCount)
                            {
                                return true;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

        }
        // This is reached when no role resolves, so without a role every Type gives false, NoExit
        // included. It is also reached when a test fails or Type holds an unlisted value.
        return false;
    }
}
