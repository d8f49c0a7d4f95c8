/*
 * Runs a list of general options against a map unit. The unit is taken from the first available
 * source: the target role's map model, then the fight hero's, then the scene hero's.
 */
using Game;
using GamePlayEvent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("转接通用option功能")]
    public class Buff_ConvertToGameOption : BaseBuffOption
    {
        [LabelText("模组标识")] [ValueDropdown("@MODHelper.Modules")]
        public string ModuleKey;
        
        public List<BaseOption> Opts = new List<BaseOption>();

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (target != null && target.Model != null && target.Model.MapModel != null)
            {
                await BattleHelper.TriggerOpts(Opts, (MOD_Entity_BaseUnit)target.Model.MapModel);
            }
            else if (BattleHelper.IsInBattle && BattleHelper.FightContent.Hero != null)
            {
                await BattleHelper.TriggerOpts(Opts,
                    (MOD_Entity_BaseUnit)BattleHelper.FightContent.Hero.Model.MapModel);
            }
            else
            {
                // This fallback is used outside battle or when the fight has no hero. It checks
                // nothing on the scene hero before using its map model.
                await BattleHelper.TriggerOpts(Opts,(MOD_Entity_BaseUnit)BattleHelper.SceneHeroInfo.Model.MapModel);
            }
        }
    }
}
