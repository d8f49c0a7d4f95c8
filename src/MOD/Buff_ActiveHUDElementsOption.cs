/*
 * Buff option that switches the role HUDs in the current battle on or off through FightContent,
 * passing the inverse of IsClose. Outside battle it does nothing.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("开关战斗中的角色HUD")]
    public class Buff_ActiveHUDElementsOption : BaseBuffOption
    {
        [LabelText("关闭HUD")] 
        public bool IsClose;
       
        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            if (BattleHelper.IsInBattle)
            {
                BattleHelper.FightContent.ActiveAllRoleHUDOnDialogInBattle(!IsClose);
            }
            
        }
    }
}
