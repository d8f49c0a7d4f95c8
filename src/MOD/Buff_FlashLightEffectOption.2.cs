/*
 * Data-only buff option that reports EBuffType.FlashLightEffectOption and carries two integers and
 * a removal-trigger flag.
 */
using UnityEngine;

namespace MOD
{
    public class Buff_FlashLightEffectOption : BuffOptionBase
    {
        public override EBuffType BuffType { get; } = EBuffType.FlashLightEffectOption;

        public int TargetValue;

        public int RewardDiceCount;

        public bool TriggerRemoveEffect;//是否触发移除效果
    }
}
