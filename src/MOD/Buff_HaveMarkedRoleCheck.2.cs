/*
 * Check option reporting EBuffType.Buff_HaveMarkedRoleCheck whose only field is the Not flag.
 */
using GamePlayEvent;

namespace MOD
{
    [ES3Serializable]
    public class Buff_HaveMarkedRoleCheck : BuffOptionBase
    {

        public override EBuffType BuffType { get; } = EBuffType.Buff_HaveMarkedRoleCheck;

        public bool Not;
    }
}
