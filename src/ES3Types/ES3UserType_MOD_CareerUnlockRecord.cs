/*
 * Converts MOD.CareerUnlockRecord objects to and from Easy Save 3 data as six named properties:
 * four CareerUnlockData records, each passed to ES3UserType_MOD_CareerUnlockData.Instance, and two
 * string lists. WriteObject emits them in a fixed order, while ReadObject matches them back by
 * key, so each key string in WriteObject must equal its case label. The constructor stores itself
 * in the static Instance field, which the array serializer at the end reads when it is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
    [Preserve][ES3PropertiesAttribute(new string[]{"CareerItemUnlockRecord", "BattleSkillUnlockRecord", "FocusSkill1UnlockRecord", "FocusSkill2UnlockRecord", "FocusSkill1ClueRecord", "FocusSkill2ClueRecord"})]
    public class ES3UserType_MOD_CareerUnlockRecord : ES3ObjectType
    {
        // Null until the constructor first runs; each later construction overwrites it with the
        // newest instance.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_CareerUnlockRecord() : base(typeof(MOD.CareerUnlockRecord))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.CareerUnlockRecord)obj;
            
            writer.WriteProperty("CareerItemUnlockRecord", instance.CareerItemUnlockRecord, ES3UserType_MOD_CareerUnlockData.Instance);
            writer.WriteProperty("BattleSkillUnlockRecord", instance.BattleSkillUnlockRecord, ES3UserType_MOD_CareerUnlockData.Instance);
            writer.WriteProperty("FocusSkill1UnlockRecord", instance.FocusSkill1UnlockRecord, ES3UserType_MOD_CareerUnlockData.Instance);
            writer.WriteProperty("FocusSkill2UnlockRecord", instance.FocusSkill2UnlockRecord, ES3UserType_MOD_CareerUnlockData.Instance);
            writer.WriteProperty("FocusSkill1ClueRecord", instance.FocusSkill1ClueRecord, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<System.String>)));
            writer.WriteProperty("FocusSkill2ClueRecord", instance.FocusSkill2ClueRecord, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<System.String>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.CareerUnlockRecord)obj;
            // Keys are matched by name rather than position, so stored order is irrelevant; if a
            // key occurs twice, the later value overwrites the earlier one.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "CareerItemUnlockRecord":
                        instance.CareerItemUnlockRecord= reader.Read<MOD.CareerUnlockData>(ES3UserType_MOD_CareerUnlockData.Instance);
                        break;
                    case "BattleSkillUnlockRecord":
                        instance.BattleSkillUnlockRecord= reader.Read<MOD.CareerUnlockData>(ES3UserType_MOD_CareerUnlockData.Instance);
                        break;
                    case "FocusSkill1UnlockRecord":
                        instance.FocusSkill1UnlockRecord= reader.Read<MOD.CareerUnlockData>(ES3UserType_MOD_CareerUnlockData.Instance);
                        break;
                    case "FocusSkill2UnlockRecord":
                        instance.FocusSkill2UnlockRecord= reader.Read<MOD.CareerUnlockData>(ES3UserType_MOD_CareerUnlockData.Instance);
                        break;
                    case "FocusSkill1ClueRecord":
                        // No serializer is passed, so the reader resolves one from the
                        // List<string> type argument, whereas the write side looks it up through
                        // ES3TypeMgr.
                        instance.FocusSkill1ClueRecord = reader.Read<System.Collections.Generic.List<System.String>>();
                        break;
                    case "FocusSkill2ClueRecord":
                        instance.FocusSkill2ClueRecord = reader.Read<System.Collections.Generic.List<System.String>>();
                        break;
                    // A key with no case here, for example 'CareerItemRecord' instead of
                    // 'CareerItemUnlockRecord', is skipped so the remaining properties still load;
                    // the field it was meant for keeps its prior value.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Used when no existing object is supplied: creates a CareerUnlockRecord with its
        // parameterless constructor and fills it, so properties absent from the data keep that
        // constructor's values.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.CareerUnlockRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
    
    public class ES3UserType_MOD_CareerUnlockRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads ES3UserType_MOD_CareerUnlockRecord.Instance at this moment, so the element
        /// serializer has to be constructed before this array serializer for elements to have one.
        /// </summary>
        public ES3UserType_MOD_CareerUnlockRecordArray() : base(typeof(MOD.CareerUnlockRecord[]), ES3UserType_MOD_CareerUnlockRecord.Instance)
        {
            Instance = this;
        }
    }
}
