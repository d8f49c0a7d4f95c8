    /*
     * Saves and loads BattleSkillSkipDiceCheckData with Easy Save 3. Its Records list of
     * BattleSkillSkipDiceCheckRecord entries is the only property. Each entry is handled through
     * the list serializer that the type manager supplies for that generic type. Any other stored
     * name is skipped. An array type built on this serializer's Instance follows.
     */
    using UnityEngine;
    using System;
    using Sirenix.OdinInspector;
    using Type = System.Type;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Records")]
    public class ES3UserType_BattleSkillSkipDiceCheckData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillSkipDiceCheckData() : base(typeof(global::BattleSkillSkipDiceCheckData))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            global::BattleSkillSkipDiceCheckData instance = (global::BattleSkillSkipDiceCheckData)obj;
            
            // The list serializer is looked up by its full generic type on each write, not cached
            // in a field.
            writer.WriteProperty("Records", instance.Records, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::BattleSkillSkipDiceCheckData.BattleSkillSkipDiceCheckRecord>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            global::BattleSkillSkipDiceCheckData instance = (global::BattleSkillSkipDiceCheckData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "Records":
                        // No explicit serializer is passed; the reader resolves one from the
                        // generic list type, and the result replaces the current Records
                        // reference.
                        instance.Records = reader.Read<System.Collections.Generic.List<global::BattleSkillSkipDiceCheckData.BattleSkillSkipDiceCheckRecord>>();
                        break;
                    default:
                        // Extra names in the data are skipped, and Records stays unchanged when it
                        // is absent.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new data object is created and filled through the overload above.
            global::BattleSkillSkipDiceCheckData instance = new global::BattleSkillSkipDiceCheckData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillSkipDiceCheckDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The base constructor receives the element serializer's Instance, which is null if that
        /// type has not been constructed yet.
        /// </summary>
        public ES3UserType_BattleSkillSkipDiceCheckDataArray() : base(typeof(global::BattleSkillSkipDiceCheckData[]), ES3UserType_BattleSkillSkipDiceCheckData.Instance)
        {
            Instance = this;
        }
    }
}
