    /*
     * Saves and loads BattleSkillFixedResultData with Easy Save 3 through its Records list of
     * BattleSkillFixedResultRecord entries. The properties attribute also names
     * _fixedResultElements. However, WriteObject writes only Records, and ReadObject assigns only
     * Records, sending every other stored name, _fixedResultElements included, to Skip.
     */
    using UnityEngine;
    using System;
    using Sirenix.OdinInspector;
    using Type = System.Type;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("_fixedResultElements", "Records")]
    public class ES3UserType_BattleSkillFixedResultData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillFixedResultData() : base(typeof(global::BattleSkillFixedResultData))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            global::BattleSkillFixedResultData instance = (global::BattleSkillFixedResultData)obj;
            
            // The list serializer is resolved from the full generic list type on every write, and
            // it handles each record in turn.
            writer.WriteProperty("Records", instance.Records, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::BattleSkillFixedResultData.BattleSkillFixedResultRecord>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            global::BattleSkillFixedResultData instance = (global::BattleSkillFixedResultData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "Records":
                        // Assignment replaces the Records reference with the loaded list instead
                        // of adding to the existing one.
                        instance.Records = reader.Read<System.Collections.Generic.List<global::BattleSkillFixedResultData.BattleSkillFixedResultRecord>>();
                        break;
                    default:
                        // Any other name, including _fixedResultElements, is consumed without
                        // changing the instance.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new data object is created and filled through the overload above.
            global::BattleSkillFixedResultData instance = new global::BattleSkillFixedResultData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillFixedResultDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Relies on the element serializer's Instance already being set when this constructor
        /// runs.
        /// </summary>
        public ES3UserType_BattleSkillFixedResultDataArray() : base(typeof(global::BattleSkillFixedResultData[]), ES3UserType_BattleSkillFixedResultData.Instance)
        {
            Instance = this;
        }
    }
}
