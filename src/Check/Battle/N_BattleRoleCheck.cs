/*
 * Branch check for whether any listed character is on the battlefield, with ids held in a
 * NameToIdList bound to the character sheet.
 */
using Newtonsoft.Json;
using Check;
using Sirenix.OdinInspector;
using MOD;

namespace Check.Battle
{
    [LabelText("战场存在角色检测")]
    [HelpLink("https://docs.example/mod-guide/checks#cZdTj")]
    public class N_BattleRoleCheck : BaseBranchCheck
    {
        public enum EType
        {
            [LabelText("存在")]
            Exit,
            [LabelText("不存在")]
            NoExit
        }
        [LabelText("角色列表")]
        public NameToIdList Charators = new NameToIdList()
        {
            Type = ESheetType.Charator,
        };
        [LabelText("检测类型")]
        public EType Type;
        public override bool IsReach(MOD_Entity_BaseUnit element)
        {
            // Always false outside battle, for both check types.
            if (!BattleHelper.IsInBattle)
                return false;
            Game.BattleRole role = null;
            // A null Ids list skips the search, so Exit fails and NoExit passes; the same happens
            // with an empty list.
            if (Charators.Ids != null)
            {
                // Enemies of the current wave are searched before allies for each id, and the
                // search stops at the first match.
                for (int i = 0; i < Charators.Ids.Count; i++)
                {
                    role = BattleHelper.FightContent.CurWaveEnemies.Find(o => o.Data.ConfigId == Charators.Ids[i]);
                    if (role == null)
                    {
                        role = BattleHelper.FightContent.Allies.Find(o => o.Data.ConfigId == Charators.Ids[i]);
                    }
                    if (role != null)
                        break;
                }
            }
            // Exit is true if any listed id is present; NoExit is true only if none are.
            switch (Type)
            {
                case EType.Exit:
                    return role != null;
                case EType.NoExit:
                    return role == null;
            }
            return false;
        }
    }
}
