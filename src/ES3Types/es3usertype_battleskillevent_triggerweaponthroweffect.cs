    /*
     * Serializes BattleSkillEvent.TriggerWeaponThrowEffect for Easy Save 3 as three named
     * properties: the EDiceResult Result, the float GreatSuccessRatio and the int BrokenChance.
     * WriteObject writes them in that order. ReadObject walks whatever names the data holds,
     * assigns each one it knows by name and skips the rest. The parameterless ReadObject builds a
     * new object and fills it the same way. The array type wraps the element serializer's static
     * Instance.
     */
    using UnityEngine;
    using System;
    using Sirenix.OdinInspector;
    using Type = System.Type;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Result", "GreatSuccessRatio", "BrokenChance")]
    public class ES3UserType_BattleSkillEvent_TriggerWeaponThrowEffect : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_TriggerWeaponThrowEffect() : base(typeof(BattleSkillEvent.TriggerWeaponThrowEffect))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            BattleSkillEvent.TriggerWeaponThrowEffect instance = (BattleSkillEvent.TriggerWeaponThrowEffect)obj;
            
            writer.WriteProperty("Result", instance.Result, ES3Type_enum.Instance);
            // Stored as a single-precision float, and no range is enforced here, so any float
            // value round-trips unchanged.
            writer.WriteProperty("GreatSuccessRatio", instance.GreatSuccessRatio, ES3Type_float.Instance);
            // Stored as a 32-bit int, with no clamping on write or read.
            writer.WriteProperty("BrokenChance", instance.BrokenChance, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            BattleSkillEvent.TriggerWeaponThrowEffect instance = (BattleSkillEvent.TriggerWeaponThrowEffect)obj;
            // A property missing from the data leaves its field as it was. For example, data
            // holding only Result leaves GreatSuccessRatio and BrokenChance untouched.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "Result":
                        instance.Result = reader.Read<EDiceResult>(ES3Type_enum.Instance);
                        break;
                    case "GreatSuccessRatio":
                        instance.GreatSuccessRatio = reader.Read<System.Single>(ES3Type_float.Instance);
                        break;
                    case "BrokenChance":
                        instance.BrokenChance = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Fields absent from the data keep the values of a newly constructed object.
            BattleSkillEvent.TriggerWeaponThrowEffect instance = new BattleSkillEvent.TriggerWeaponThrowEffect();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_TriggerWeaponThrowEffectArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Needs the element serializer constructed first, or its Instance is still null here.
        /// </summary>
        public ES3UserType_BattleSkillEvent_TriggerWeaponThrowEffectArray() : base(typeof(BattleSkillEvent.TriggerWeaponThrowEffect[]), ES3UserType_BattleSkillEvent_TriggerWeaponThrowEffect.Instance)
        {
            Instance = this;
        }
    }
}
