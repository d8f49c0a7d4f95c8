/*
 * Buff option with no fields of its own that reports EBuffType.Buff_ForgetBuff.
 */
using UnityEngine;

namespace MOD
{
    [ES3Serializable]
    public class Buff_ForgetBuff : BuffOptionBase
    {
        public override EBuffType BuffType { get; } = EBuffType.Buff_ForgetBuff;
    }
}
