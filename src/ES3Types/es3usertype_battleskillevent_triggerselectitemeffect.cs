    /*
     * Saves and loads BattleSkillEvent.TriggerSelectItemEffect with Easy Save 3. WriteObject
     * stores its UseItemEffect flag and its Effects list under named properties. The two
     * ReadObject overloads restore them: one fills an existing object, and the other creates a new
     * object and then fills it. A companion array type reuses the element serializer through the
     * static Instance fields, so the element type must be constructed before the array type.
     */
    using UnityEngine;
    using System;
    using Sirenix.OdinInspector;
    using Type = System.Type;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("UseItemEffect", "Effects")]
    public class ES3UserType_BattleSkillEvent_TriggerSelectItemEffect : ES3ObjectType
    {
        /// <summary>
        /// Assigned by the constructor. The array type below reads it when it is built.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_TriggerSelectItemEffect() : base(typeof(BattleSkillEvent.TriggerSelectItemEffect))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            BattleSkillEvent.TriggerSelectItemEffect instance = (BattleSkillEvent.TriggerSelectItemEffect)obj;

            writer.WriteProperty("UseItemEffect", instance.UseItemEffect, ES3Type_bool.Instance);
            // The list serializer is looked up by its full generic type on every write rather than
            // cached here.
            writer.WriteProperty("Effects", instance.Effects, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            BattleSkillEvent.TriggerSelectItemEffect instance = (BattleSkillEvent.TriggerSelectItemEffect)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "UseItemEffect":
                        instance.UseItemEffect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Effects":
                        instance.Effects = reader.Read<System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>>();
                        break;
                    // Unknown property names are skipped, so data with extra fields still loads
                    // and those fields leave the instance unchanged.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            BattleSkillEvent.TriggerSelectItemEffect instance = new BattleSkillEvent.TriggerSelectItemEffect();
            // Fields absent from the data keep whatever values the new object was constructed
            // with.
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_TriggerSelectItemEffectArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer's Instance is read when this constructor runs; if the element
        /// type has not been constructed yet, null reaches the base constructor.
        /// </summary>
        public ES3UserType_BattleSkillEvent_TriggerSelectItemEffectArray() : base(typeof(BattleSkillEvent.TriggerSelectItemEffect[]), ES3UserType_BattleSkillEvent_TriggerSelectItemEffect.Instance)
        {
            Instance = this;
        }
    }
}
