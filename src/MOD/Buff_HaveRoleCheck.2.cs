/*
 * Check option reporting EBuffType.Buff_HaveRoleCheck that holds a character id and a Not flag,
 * both saved through Easy Save 3.
 */
using GamePlayEvent;

namespace MOD
{
    /// <summary>
    /// 队伍携带队友的检查
    /// </summary>
    [ES3Serializable]
    public class Buff_HaveRoleCheck : BuffOptionBase
    {


        public override EBuffType BuffType { get; } = EBuffType.Buff_HaveRoleCheck;

        public int CharacterId;

        public bool Not;
    }
}
