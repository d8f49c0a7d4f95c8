    /*
     * Saves and loads BattleSkillEvent.TriggerThrowItemEffect with Easy Save 3, storing its one
     * field, the EDiceResult Result, under the name "Result", plus the matching array type.
     */
    using UnityEngine;
    using System;
    using Sirenix.OdinInspector;
    using Type = System.Type;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Result")]
    public class ES3UserType_BattleSkillEvent_TriggerThrowItemEffect : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_TriggerThrowItemEffect() : base(typeof(BattleSkillEvent.TriggerThrowItemEffect))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            BattleSkillEvent.TriggerThrowItemEffect instance = (BattleSkillEvent.TriggerThrowItemEffect)obj;
            
            // The enum goes through the shared ES3Type_enum serializer, not through a serializer
            // specific to EDiceResult.
            writer.WriteProperty("Result", instance.Result, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            BattleSkillEvent.TriggerThrowItemEffect instance = (BattleSkillEvent.TriggerThrowItemEffect)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "Result":
                        // The generic argument EDiceResult converts the stored value back to that
                        // enum type.
                        instance.Result = reader.Read<EDiceResult>(ES3Type_enum.Instance);
                        break;
                // Any other stored name is skipped, and Result stays unchanged when the data lacks
                // it.
                default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Creates a new object and delegates to the filling overload, so both load paths
            // assign fields the same way.
            BattleSkillEvent.TriggerThrowItemEffect instance = new BattleSkillEvent.TriggerThrowItemEffect();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_TriggerThrowItemEffectArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Built on the element serializer's static Instance, which must already be set when this
        /// constructor runs.
        /// </summary>
        public ES3UserType_BattleSkillEvent_TriggerThrowItemEffectArray() : base(typeof(BattleSkillEvent.TriggerThrowItemEffect[]), ES3UserType_BattleSkillEvent_TriggerThrowItemEffect.Instance)
        {
            Instance = this;
        }
    }
}
