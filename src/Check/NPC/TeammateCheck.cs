/*
 * Branch condition on whether the NPC named by NpcKey is with the player, checked against the
 * current fight's sides during battle or the scene team lists otherwise, with IsExit choosing
 * presence or absence.
 */
using System.Linq;

namespace Check.NPC;

[HelpLink("https://docs.example/branch-check#F1sGo")]
[Sirenix.OdinInspector.LabelText("组队检测")]
public class TeammateCheck : BaseBranchCheck
{
    [Sirenix.OdinInspector.LabelText("角色标识")]
    [Sirenix.OdinInspector.ValueDropdown("@CreatorHelper.ModuleEditorInfo.NpcList")]
    public string NpcKey;
    
    [Sirenix.OdinInspector.LabelText("是否在战斗队列中")]
    public bool CheckInBattleTeam;
    
    [Sirenix.OdinInspector.LabelText("是否存在")]
    public bool IsExit;

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // An empty key fails for both IsExit settings.
        if (string.IsNullOrEmpty(NpcKey))
            return false;

        if (CheckInBattleTeam && BattleHelper.IsInBattle)
        {
            var role=BattleHelper.GetTarNpcRole(NpcKey);
            // If the role cannot be resolved in battle the check returns false whatever IsExit is.
            if (role != null)
            {
                if (BattleHelper.FightContent.Allies.Contains(role)
                    ||BattleHelper.FightContent.CurWaveEnemies.Contains(role))
                {
                    if (IsExit)
                        return true;
                }
                else if (!IsExit)
                    return true;
            }
        }
        else
        {
            // Backup teammates count too; for example a key only in BackupTeamMate with IsExit
            // true gives true.
            if (BattleHelper.SceneHeroData.TeamMate.Contains(NpcKey) || BattleHelper.SceneHeroData.BackupTeamMate.Contains(NpcKey))
            {
                if (IsExit)
                    return true;
            }
            else if (!IsExit)
                return true;
        }

        return false;
    }
}
