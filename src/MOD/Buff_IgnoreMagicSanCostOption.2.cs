/*
 * Buff option reporting EBuffType.IgnoreMagicSanCostOption; IsIgnore is its only field and stays
 * false until set or loaded.
 */
namespace MOD
{
    /// <summary>
    /// 忽略魔法理智损失buff
    /// </summary>
    [ES3Serializable]
    public class Buff_IgnoreMagicSanCostOption :BuffOptionBase
    {
        public override EBuffType BuffType { get; } = EBuffType.IgnoreMagicSanCostOption;


        /// <summary>
        /// 是否开启
        /// </summary>
        public bool IsIgnore;
    }
}
