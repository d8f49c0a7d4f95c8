/*
 * Buff option reporting EBuffType.HumanDirectDeathInBattleOption with a single DirectDeath flag
 * that starts false.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MOD
{
    /// <summary>
    /// 在战斗中人类直接死亡
    /// </summary>
    [ES3Serializable]
    public class Buff_HumanDirectDeathInBattleOption : BuffOptionBase
    {


        public override EBuffType BuffType { get; } = EBuffType.HumanDirectDeathInBattleOption;

        public bool DirectDeath;
    }
}
