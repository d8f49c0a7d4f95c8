/*
 * Turns configured strings into numbers. MODValue reads its string as a dice expression or an
 * integer. RoleParamVariableData pairs an enum stat type with either a fixed value string or a
 * ratio, which is applied to the role's current value of that stat.
 */
using System;
using Game;
using GamePlayEvent;
using LitJson;
using Sirenix.OdinInspector;
using UnityEngine;
namespace MOD
{
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class MODValue : MOD_ES3Data
    {
        [LabelText("值")]
        public string Value;

        public int GetValue()
        {
            // Any string containing an uppercase D is rolled as dice. Otherwise a plain integer is
            // parsed, and empty or non-numeric text gives 0, so "12" gives 12 and "abc" gives 0.
            if (!string.IsNullOrEmpty(Value) && Value.Contains("D"))
            {
                var dice = BattleHelper.CreateDice(Value);
                return dice.GetValue();
            }

            if (int.TryParse(Value, out var result))
            {
                return result;
            }

            return 0;
        }
    }

    public class RoleParamVariableData<T> : MOD_ES3Data where T : Enum
    {
        [LabelText("类型")]
        public T Type;
        
        [LabelText("值")]
        public string Value;
        
        [LabelText("按比例变化")]
        public bool IsRatio;
        
        /// <summary>
        /// A ratio of 1 means no change, which gives 0.
        /// </summary>
        [ShowIf("@IsRatio==true")]
        [LabelText("比例变化(和1做对比)")]
        public float Ratio;

        /// <summary>
        /// A ratio yields the computed change truncated to int. Otherwise the string goes through
        /// DiceValueData, so both dice expressions and plain numbers are accepted, and empty text
        /// gives 0.
        /// </summary>
        public int GetValue(RoleData role)
        {
            if (IsRatio)
            {
                return (int)_RatioValue(role);
            }
            
            if (string.IsNullOrEmpty(Value))
            {
                return 0;
            }
            DiceValueData dice = new DiceValueData();
            dice.FreshDiceValue(Value);
            return dice.GetValue(false);
        }
        /// <summary>
        /// Without a ratio, only plain numbers parse. A dice expression such as "1D6" returns 0
        /// here.
        /// </summary>
        public float GetFloatValue(RoleData role)
        {
            if (IsRatio)
            {
                return _RatioValue(role);
            }
            
            if (string.IsNullOrEmpty(Value))
            {
                return 0;
            }

            if (float.TryParse(Value, out var result))
            {
                return result;
            }
            return 0;
        }

        private float _RatioValue(RoleData role)
        {
            float var = 0;
            // The branch is chosen by the enum's type name, and Type is converted through its name
            // into that concrete enum. Any other enum type reads no stat and yields 0.
            switch (Type.GetType().Name)
            {
                case "EHeroAttribute":
                    var = role.GetAttributeValue((EHeroAttribute)Enum.Parse(Type.GetType(), Type.ToString()));
                    
                    break;
                case "ERoleExtraAttribute":
                    var = role.GetRoleExtraAttrValue((ERoleExtraAttribute)Enum.Parse(Type.GetType(), Type.ToString()));
                    break;
                case "EExploreSkill":
                    var = role.GetSkillValue((EExploreSkill)Enum.Parse(Type.GetType(), Type.ToString()));
                    break;
                case "ERoleSystemAttribute":
                    var = role.GetSystemAttributeValue((ERoleSystemAttribute)Enum.Parse(Type.GetType(), Type.ToString()));
                    break;
            }

            // The result is the change, not the new value. For example, stat 40 with Ratio 1.25
            // gives 10, stat 40 with Ratio 0.5 gives -20, and stat 15 with Ratio 0.9 gives
            // floor(-1.5) = -2.
            var = Mathf.Floor(var * (Ratio - 1));
            return var;
        }
    }
}
