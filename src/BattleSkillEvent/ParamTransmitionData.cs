/*
 * Data carriers passed between battle-skill options: a typed slot for the value handed along, plus
 * payload classes for dice-check, damage and first-aid details.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;

namespace BattleSkillEvent
{
    public class ParamTransmitionData
    {
        public enum EDataSourceType
        {
            NormalDice = 0,//骰子类型
            SkillCompareDice = 1,//技能之间比对的结果
            Damage = 2,//具体的伤害数值
            Target =3
        }

        /// <summary>
        /// Tags what kind of value ParamData holds; consumers check it before casting ParamData.
        /// </summary>
        public EDataSourceType SourceType;
        public object ParamData = null;
    }

    [LabelText("检定结果数据")]
    public class DiceCheckParamData
    {
        public DiceCheckOption CheckOption;
        public bool IsAoeAttack;

        public DiceResultData SelfDice;
        public List<DiceResultData> TargetDice;

        public bool IsOffhandWeaponCheck = false;
    }

    public class DamageParamData
    {
        public bool NeedOffhandWeaponCheck = false;
    }

    public class FirstAidParamData
    {
        /// <summary>
        /// Buff ids to remove as part of first aid.
        /// </summary>
        public List<int> ToRemoveBuffs = new List<int>();

        /// <summary>
        /// Bounds of the HP recovery range.
        /// </summary>
        public int MinRecoverHp = 0;

        public int MaxRecoverHp = 0;
    }
}
