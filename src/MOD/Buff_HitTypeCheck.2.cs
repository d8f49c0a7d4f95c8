/*
 * Check option reporting EBuffType.Buff_HitTypeCheck that stores one Game.SkillData.EDamageType in
 * DamageTyp.
 */
using GamePlayEvent;

namespace MOD
{
    /// <summary>
    /// 命中类型检查
    /// </summary>
    [ES3Serializable]
    public class Buff_HitTypeCheck : BuffOptionBase
    {
        public override EBuffType BuffType { get; } = EBuffType.Buff_HitTypeCheck;


        public Game.SkillData.EDamageType DamageTyp;
    }
}
