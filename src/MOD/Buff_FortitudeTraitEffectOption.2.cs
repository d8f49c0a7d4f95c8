/*
 * Buff option with no fields of its own, reporting EBuffType.FortitudeTraitEffectOption and marked
 * for Easy Save 3.
 */
using UnityEngine;

namespace MOD
{
    [ES3Serializable]
    public class Buff_FortitudeTraitEffectOption : BuffOptionBase
    {
        public override EBuffType BuffType { get; } = EBuffType.FortitudeTraitEffectOption;
    }
}
