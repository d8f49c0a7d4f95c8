/*
 * Data-only check option reporting EBuffType.Buff_HaveActionCheck, identified by a single integer
 * Id.
 */
using GamePlayEvent;

namespace MOD
{
    /// <summary>
    /// 角色持有类型为type的行动检查
    /// </summary>
    [ES3Serializable]
    public class Buff_HaveActionCheck : BuffOptionBase
    {

        public override EBuffType BuffType { get; } = EBuffType.Buff_HaveActionCheck;

        public int Id;

    }
}
