/*
 * Puts the hero into mobile stealth: the shared SceneHeroData hide state is set first, then a Hide
 * animation option aimed at the hero is run on the target and awaited. Removing the buff calls
 * ExitHeroMobileStealthState on the map hero.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("隐匿效果")]
    public class Buff_EnterHideStateOption:BaseBuffOption
    {
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            var option = new PlayRoleAnimtorInitiativeOption();
            option.AnimName = "Hide";

            option.Target_Role = new GamePlayEvent.TargetData();
            option.Target_Role.IsHero = true;

            BattleHelper.SceneHeroData.HideState = ERoleHideState.MobileStealth;
            await option.Enter(target);
        }

        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            BattleHelper.MapHero.ExitHeroMobileStealthState();
        }
    }
}
