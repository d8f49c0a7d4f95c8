/*
 * Stores the chosen screen post-effect type on the battle record, sets the duration on matching
 * screen effects, then refreshes the volume. The Default type gives every screen effect the
 * duration. Any other type updates only the first effect whose type is contained in Type's flags,
 * and none if nothing matches.
 */
using System.Threading.Tasks;
using GamePlayEvent;
using GamePlayEvent.TimeLine;
using MOD;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;

namespace GamePlayEvent.TimeLine
{
    /// <summary>
    /// 显示屏幕后处理特效
    /// </summary>
    [HelpLink("https://docs.example/option-guide#mAeiY")]
    [LabelText("显示屏幕后处理特效")]
    public class SetVolumeEffectOption : BaseOption
    {
        [LabelText("效果类型")]
        public EVolumeEffectType Type;

        [LabelText("持续时间")]
        public float Duration;

        public async override Task Run(MOD_Entity_BaseUnit element)
        {
            BattleHelper.Record.VolumeEffectType = Type;
            if (Type == EVolumeEffectType.Default)
            {
                BattleHelper.WorldContent.ScreenEffects.ForEach(o => o.Duration = Duration);
            }
            else
            {
                // HasFlag asks whether Type contains all bits of the effect's type; with combined
                // flags, only the first matching effect in the list is updated.
                var hasScreen = BattleHelper.WorldContent.ScreenEffects.Find(o => Type.HasFlag(o.GetEffectType()));
                if (hasScreen != null)
                {
                    hasScreen.Duration = Duration;
                }

            }
            // The refresh runs in every case, including when no effect matched, so the record's
            // new type still takes effect.
            BattleHelper.WorldContent.FreshVolume();
        }
    }
}
