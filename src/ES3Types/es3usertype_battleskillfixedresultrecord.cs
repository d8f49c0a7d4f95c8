    /*
     * Saves and loads BattleSkillFixedResultData.BattleSkillFixedResultRecord with Easy Save 3. A
     * record pairs a SourceKey string with one FixedResultElement. The element is passed
     * explicitly to ES3UserType_BattleSkillFixedResultElement.Instance, so it is written and read
     * by that class's WriteObject and ReadObject, not by a type-manager lookup. That Instance must
     * therefore be set before any record is saved or loaded.
     */
    using UnityEngine;
    using System;
    using Sirenix.OdinInspector;
    using Type = System.Type;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("SourceKey", "FixedResultElement")]
    public class ES3UserType_BattleSkillFixedResultRecord : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillFixedResultRecord() : base(typeof(global::BattleSkillFixedResultData.BattleSkillFixedResultRecord))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            global::BattleSkillFixedResultData.BattleSkillFixedResultRecord instance = (global::BattleSkillFixedResultData.BattleSkillFixedResultRecord)obj;
            
            // SourceKey is stored as a string.
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
            // The nested element is written inline through the element serializer's Instance,
            // which must be non-null at this point.
            writer.WriteProperty("FixedResultElement", instance.FixedResultElement, ES3UserType_BattleSkillFixedResultElement.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            global::BattleSkillFixedResultData.BattleSkillFixedResultRecord instance = (global::BattleSkillFixedResultData.BattleSkillFixedResultRecord)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "SourceKey":
                        // SourceKey is read back as a string into the record.
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "FixedResultElement":
                        // The element returned by the element serializer replaces the record's
                        // current FixedResultElement reference.
                        instance.FixedResultElement = reader.Read<global::BattleSkillFixedResultData.BattleSkillFixedResultElement>(ES3UserType_BattleSkillFixedResultElement.Instance);
                        break;
                    default:
                        // Names other than SourceKey and FixedResultElement are skipped, and the
                        // record keeps its current values for anything missing.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new record is created and filled through the overload above, so both load paths
            // share one set of assignments.
            global::BattleSkillFixedResultData.BattleSkillFixedResultRecord instance = new global::BattleSkillFixedResultData.BattleSkillFixedResultRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillFixedResultRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Built on the record serializer's Instance, which must already be set.
        /// </summary>
        public ES3UserType_BattleSkillFixedResultRecordArray() : base(typeof(global::BattleSkillFixedResultData.BattleSkillFixedResultRecord[]), ES3UserType_BattleSkillFixedResultRecord.Instance)
        {
            Instance = this;
        }
    }
}
