/*
 * Holds two kinds of reduction. One keys a damage type with an excluded add-on effect type. The
 * other keys a role type. Each carries an integer reduction value.
 */
using UnityEngine;
using GamePlayEvent;
using Sirenix.OdinInspector;
using Game;
using Game.SkillData;
using LitJson;
namespace MOD
{
    /// <summary>
    /// 某角色类型伤害减免
    /// </summary>
    public class DamageReductionData : MOD_ES3Data
    {
        [LabelText("排除附加类型")]
        public EBattleAttackAddEffectType AddEffectType;
        /// <summary>
        /// This field has no label, so the inspector shows its field name.
        /// </summary>
        public Game.SkillData.EDamageType Type;
        [LabelText("减免数值")]
        public int ReduceValue;
    }
    
    /// <summary>
    /// 某角色类型数值减免
    /// </summary>
    public class RoleReductionData : MOD_ES3Data
    {
        public ERoleType Type;
        [LabelText("减免数值")]
        public int ReduceValue;
    }
}
