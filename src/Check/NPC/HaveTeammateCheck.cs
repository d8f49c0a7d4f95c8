/*
 * Branch condition on whether the player has companions, either as roles recorded for the module
 * or as scene teammates, with Not inverting the answer.
 */
namespace Check.NPC;

[HelpLink("https://docs.example/branch-check#ucjqc")]
[Sirenix.OdinInspector.LabelText("调查员队友检测")]
public class HaveTeammateCheck : BaseBranchCheck
{
    /// <summary>
    /// The ShowIf expressions hide each of CheckHeroNpc and IncludeBackupTeam while the other is
    /// set, so the inspector offers one mode at a time.
    /// </summary>
    [Sirenix.OdinInspector.ShowIf("@IncludeBackupTeam == false")]
    [Sirenix.OdinInspector.LabelText("检查是否有调查员队友")]
    public bool CheckHeroNpc;
    
    [Sirenix.OdinInspector.ShowIf("@CheckHeroNpc == false")]
    [Sirenix.OdinInspector.LabelText("包含随行队列")]
    public bool IncludeBackupTeam;
    
    [Sirenix.OdinInspector.LabelText("取反")]
    public bool Not;
    
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        if (CheckHeroNpc)
        {
            if (Not)
                return BattleHelper.Record == null
                       || BattleHelper.Record.EnterModuleRoles == null
                       || BattleHelper.Record.EnterModuleRoles.Count == 0;
            
            return BattleHelper.Record != null 
                   && BattleHelper.Record.EnterModuleRoles != null 
                   && BattleHelper.Record.EnterModuleRoles.Count > 0;
        }
        
        // A null SceneHeroData counts as zero; for example two backup members and no teammates
        // give zero unless IncludeBackupTeam is set.
        int teamCount = 0;
        if (BattleHelper.SceneHeroData != null)
        {
            teamCount += BattleHelper.SceneHeroData.TeamMate.Count;
            if (IncludeBackupTeam)
                teamCount += BattleHelper.SceneHeroData.BackupTeamMate.Count;
        }
        
        if (Not)
            return teamCount == 0;
        
        return teamCount > 0;
    }
}
