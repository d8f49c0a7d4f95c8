/*
 * Runs the configured head-text rule against the initiator's current behaviour data when the entry
 * is played, and does nothing when no rule is set.
 */
using System.Collections.Generic;

namespace MOD
{
    [Sirenix.OdinInspector.LabelText("播放头顶文字")]
    public class PlayHudData : EffectShowBaseData
    {
        /// <summary>
        /// 文字播放规则
        /// </summary>
        public BattleSkillEvent.ShowHUDTextOption HudOption;
        public override async void Play(Game.BattleRole self, List<Game.BattleRole> targets)
        {
            if (HudOption != null)
            {
                // A new ParamTransmitionData is built on each call, and self must be non-null
                // because its behaviour data is read directly.
                await HudOption.Run(self.CurrentBehaviourData,new BattleSkillEvent.ParamTransmitionData());
            }
        }
    }
}
