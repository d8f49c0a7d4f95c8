/*
 * Check option reporting EBuffType.Buff_HeroHaveEnterModuleMythicalItemCheck; its one field, Not,
 * is false unless set.
 */
using GamePlayEvent;

namespace MOD
{
    /// <summary>
    /// 本次剧本时不是从其他剧本带来的神话道具的检查
    /// </summary>
    [ES3Serializable]
    public class Buff_HeroHaveEnterModuleMythicalItemCheck : BuffOptionBase
    {


        public override EBuffType BuffType { get; } = EBuffType.Buff_HeroHaveEnterModuleMythicalItemCheck;

        public bool Not;
    }
}
