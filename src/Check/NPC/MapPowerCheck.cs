/*
 * Branch condition comparing the map view panel's current move power against the configured Power,
 * using the operator chosen in Type.
 */
namespace Check.NPC;

[HelpLink("https://docs.example/branch-check#kRJ1P")]
[Sirenix.OdinInspector.LabelText("地图行动力检测")]
public class MapPowerCheck : BaseBranchCheck
{
    [Sirenix.OdinInspector.LabelText("目标行动力")]
    public int Power;
    [Sirenix.OdinInspector.LabelText("检测类型")]
    public EType Type;
    
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // The current value is read from the panel singleton on each call, so the check reflects
        // power at evaluation time.
        int curPower = PrefabSingleton<UIMapViewPanel>.Instance.MovePower;
        // For example curPower 3 and Power 5 give true for Less and LessEqual and false for Equal,
        // Greater and GreaterEqual; a Type outside the enum falls through to false.
        switch (Type)
        {
            case EType.Less:
                if (curPower < Power)
                    return true;
                break;
            case EType.LessEqual:
                if (curPower <= Power)
                    return true;
                break;
            case EType.Equal:
                if (curPower == Power)
                    return true;
                break;
            case EType.Greater:
                if (curPower > Power)
                    return true;
                break;
            case EType.GreaterEqual:
                if (curPower >= Power)
                    return true;
                break;
        }
        return false;
    }

    public enum EType
    {
        [Sirenix.OdinInspector.LabelText("小于")]
        Less,
        [Sirenix.OdinInspector.LabelText("小于等于")]
        LessEqual,
        [Sirenix.OdinInspector.LabelText("等于")]
        Equal,
        [Sirenix.OdinInspector.LabelText("大于")]
        Greater,
        [Sirenix.OdinInspector.LabelText("大于等于")]
        GreaterEqual,
    }
}
