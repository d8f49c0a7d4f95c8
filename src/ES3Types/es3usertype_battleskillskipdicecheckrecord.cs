    /*
     * Saves and loads BattleSkillSkipDiceCheckData.BattleSkillSkipDiceCheckRecord with Easy Save 3
     * as four named properties: a SourceKey string, an int Id, and the IsMagic and IsMonsterSkill
     * flags. The field names overlap with BattleSkillFixedResultElement, but this is a separate
     * serializer, and changing one does not change the other. ReadObject matches each stored name
     * to its field and skips the rest. The parameterless overload creates a record first and then
     * fills it.
     */
    using UnityEngine;
    using System;
    using Sirenix.OdinInspector;
    using Type = System.Type;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("SourceKey", "Id", "IsMagic", "IsMonsterSkill")]
    public class ES3UserType_BattleSkillSkipDiceCheckRecord : ES3ObjectType
    {
        /// <summary>
        /// Assigned by the constructor and read by the array type below.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_BattleSkillSkipDiceCheckRecord() : base(typeof(global::BattleSkillSkipDiceCheckData.BattleSkillSkipDiceCheckRecord))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            global::BattleSkillSkipDiceCheckData.BattleSkillSkipDiceCheckRecord instance = (global::BattleSkillSkipDiceCheckData.BattleSkillSkipDiceCheckRecord)obj;
            
            // The write order here has no effect on loading, because ReadObject matches by name.
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
            // Id is stored as a 32-bit int, with no range check on write or read.
            writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
            writer.WriteProperty("IsMagic", instance.IsMagic, ES3Type_bool.Instance);
            // IsMonsterSkill is stored as a separate bool beside IsMagic; both can be true or
            // false independently in the saved data.
            writer.WriteProperty("IsMonsterSkill", instance.IsMonsterSkill, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            global::BattleSkillSkipDiceCheckData.BattleSkillSkipDiceCheckRecord instance = (global::BattleSkillSkipDiceCheckData.BattleSkillSkipDiceCheckRecord)obj;
            // Each stored name is handled once per occurrence; a field missing from the data keeps
            // its prior value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "Id":
                        instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "IsMagic":
                        instance.IsMagic = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsMonsterSkill":
                        instance.IsMonsterSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        // Unknown names are skipped so that data with extra fields still loads.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new record is created and then filled by the overload above.
            global::BattleSkillSkipDiceCheckData.BattleSkillSkipDiceCheckRecord instance = new global::BattleSkillSkipDiceCheckData.BattleSkillSkipDiceCheckRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillSkipDiceCheckRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Requires the element serializer to be constructed first so that its Instance is not null
        /// here.
        /// </summary>
        public ES3UserType_BattleSkillSkipDiceCheckRecordArray() : base(typeof(global::BattleSkillSkipDiceCheckData.BattleSkillSkipDiceCheckRecord[]), ES3UserType_BattleSkillSkipDiceCheckRecord.Instance)
        {
            Instance = this;
        }
    }
}
