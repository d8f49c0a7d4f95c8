/*
 * Hp-change buff option that implements IBuffPreChange; SetPreChange uses this instance's settings
 * to write a value into another Buff_HpChangeBuff.
 */
using Battlehub.RTHandles;

namespace MOD
{
    /// <summary>
    /// hp_change减益buff
    /// </summary>
    [ES3Serializable]
    public class Buff_HpChangeBuff : BuffOptionBase, IBuffPreChange
    {


        public override EBuffType BuffType { get; } = EBuffType.Buff_HpChangeBuff;

        /// <summary>
        /// 是否可以因为混乱数值随机影响
        /// true 全阶段生效  false 只有开局生效
        /// </summary>
        public bool IsReset = true;


        public int Value;
        public bool IsSet { get; private set; }

        public void SetPreChange(Buff_HpChangeBuff buff)
        {
            // The target's Value is replaced, not added to. When IsReset is true, it gets
            // RandomColorBuff.GetHpChangValueResult(Value); when IsReset is false, it gets this
            // Value unchanged, so 5 stays 5.
            buff.Value = IsReset ? RandomColorBuff.GetHpChangValueResult(Value) : Value;
        }
    }
}
