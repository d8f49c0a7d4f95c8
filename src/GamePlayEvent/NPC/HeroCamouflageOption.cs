/*
 * Puts the hero into stealth: it sets the scene hero data's hide state to Stealth, then awaits a
 * freshly built PlayAnimtorOption that plays the Hide animation on the hero.
 */
using System.Threading.Tasks;
using UnityEngine;
namespace GamePlayEvent.NPC
{
    [Sirenix.OdinInspector.LabelText("主人公进入伪装状态")]
    [HelpLink("https://docs.example/gameplay-options#uJf4I")]
    public class HeroCamouflageOption : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            PlayAnimtorOption anim = new PlayAnimtorOption();
            anim.AnimName = "Hide";
            anim.Target_Role = new TargetData();
            anim.Target_Role.IsHero = true;
            BattleHelper.SceneHeroData.HideState = ERoleHideState.Stealth;
            await anim.Run(element);
        }
    }
}
