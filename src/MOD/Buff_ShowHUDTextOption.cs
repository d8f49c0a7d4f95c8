/*
 * Shows the configured localized text through the target model's HUD via ShowMagicInfo and awaits
 * it. Nothing is shown if the target, model, HUD or text data is null.
 */
using System;
using Game;
using System.Threading.Tasks;
using Game.SkillData;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("显示HUD文本")]
    public class Buff_ShowHUDTextOption : BaseBuffOption
    {
        [LabelText("多语言配置")]
        public LocalizationBattleSkillKeyData LocData = new LocalizationBattleSkillKeyData();
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if(target != null && target.Model != null && target.Model.Hud != null && LocData != null)
            {
                await target.Model.Hud.ShowMagicInfo(LocData);
            }
        }
    }
}
