    /*
     * Serializes BattleSkillFixedResultData.BattleSkillFixedResultElement for Easy Save 3 as four
     * named properties: an int Id, the IsMagic and IsMonsterSkill flags, and an EDiceResult
     * FixedResult. The record serializer writes and reads each record's FixedResultElement through
     * this class's Instance. As a result, renaming a property here changes how records load as
     * well. An array type built on the same Instance follows.
     */
    using UnityEngine;
    using System;
    using Sirenix.OdinInspector;
    using Type = System.Type;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Id", "IsMagic", "IsMonsterSkill", "FixedResult")]
    public class ES3UserType_BattleSkillFixedResultElement : ES3ObjectType
    {
        /// <summary>
        /// Set by the constructor and used by the record serializer and by the array type below, so
        /// it must be assigned before either of them uses it.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_BattleSkillFixedResultElement() : base(typeof(global::BattleSkillFixedResultData.BattleSkillFixedResultElement))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            global::BattleSkillFixedResultData.BattleSkillFixedResultElement instance = (global::BattleSkillFixedResultData.BattleSkillFixedResultElement)obj;
            
            // Each name written here must match a ReadObject case exactly; a name with no matching
            // case is skipped on load, and that field keeps its prior value.
            writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
            writer.WriteProperty("IsMagic", instance.IsMagic, ES3Type_bool.Instance);
            writer.WriteProperty("IsMonsterSkill", instance.IsMonsterSkill, ES3Type_bool.Instance);
            // FixedResult uses the shared enum serializer, like the other EDiceResult fields in
            // these types.
            writer.WriteProperty("FixedResult", instance.FixedResult, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            global::BattleSkillFixedResultData.BattleSkillFixedResultElement instance = (global::BattleSkillFixedResultData.BattleSkillFixedResultElement)obj;
            // Properties can arrive in any order, and each one is assigned to its field on its
            // own.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "Id":
                        instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "IsMagic":
                        instance.IsMagic = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsMonsterSkill":
                        instance.IsMonsterSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "FixedResult":
                        instance.FixedResult = reader.Read<EDiceResult>(ES3Type_enum.Instance);
                        break;
                    default:
                        // Unmatched names are skipped, so extra data does not stop the element
                        // from loading.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new element is created and filled through the overload above.
            global::BattleSkillFixedResultData.BattleSkillFixedResultElement instance = new global::BattleSkillFixedResultData.BattleSkillFixedResultElement();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillFixedResultElementArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Needs the element serializer's Instance set first, or null is passed to the base.
        /// </summary>
        public ES3UserType_BattleSkillFixedResultElementArray() : base(typeof(global::BattleSkillFixedResultData.BattleSkillFixedResultElement[]), ES3UserType_BattleSkillFixedResultElement.Instance)
        {
            Instance = this;
        }
    }
}
