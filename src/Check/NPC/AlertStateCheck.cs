/*
 * Branch condition that looks through the unit's room for a living enemy NPC in the Alert state,
 * then reports that enemy's presence or absence as chosen by Type.
 */
namespace Check.NPC;

[HelpLink("https://docs.example/branch-check#PReKC")]
[Sirenix.OdinInspector.LabelText("警戒状态检测")]
public class AlertStateCheck : BaseBranchCheck
{
    [Sirenix.OdinInspector.LabelText("检测类型")]
    public EType Type;
    
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // Exit passes the scan result through and NoExit inverts it, so a null unit or room, which
        // scans false, makes NoExit succeed.
        bool result = _CheckAlertState(element);
        if (Type == EType.Exit)
            return result;
        else
            return !result;
    }
    
    private bool _CheckAlertState(MOD_Entity_BaseUnit element)
    {
        if(element == null ||element.Room == null)
            return false;
        
        var npcs = element.Room.Npcs;
        for (int i = 0; i < npcs.Count; i++)
        {
            var npc = npcs[i];
            // Dead NPCs are skipped so that a later alerting enemy is still found.
            if (npc != null && npc.BattleRole.Data.LifeState == ELifeState.Death)
                continue;
            
            if (npc != null && npc.NpcType == ENpcType.Enemey && npc.CurrentState == MOD_Entity_Npc.EState.Alert)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Exit means such an enemy is present, NoExit that none is.
    /// </summary>
    public enum EType
    {
        [Sirenix.OdinInspector.LabelText("存在")]
        Exit,
        [Sirenix.OdinInspector.LabelText("不存在")]
        NoExit
    }
}
