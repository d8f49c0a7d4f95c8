/*
 * Branch condition that succeeds only when a map hero exists and has transfer enabled.
 */
namespace Check.NPC;

[Sirenix.OdinInspector.LabelText("大地图移动状态检测")]
public class TransferMapStateCheck : BaseBranchCheck
{
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        return BattleHelper.MapHero != null && BattleHelper.MapHero.IsEnableTransfer;
    }
}
