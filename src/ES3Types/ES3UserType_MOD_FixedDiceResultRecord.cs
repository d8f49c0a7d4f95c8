/*
 * Easy Save 3 serializer for the nested MOD.FixedDiceResultData.FixedDiceResultRecord, storing a
 * SourceKey string and an Elements list of FixedResultElement. Together with the
 * FixedDiceResultData and FixedResultElement serializers it forms a three-level chain: data holds
 * records, and records hold elements.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"SourceKey", "Elements"})]
    public class ES3UserType_MOD_FixedDiceResultRecord : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_FixedDiceResultRecord() : base(typeof(MOD.FixedDiceResultData.FixedDiceResultRecord))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.FixedDiceResultData.FixedDiceResultRecord)obj;
            
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
            // Elements is resolved by its closed list type on each write.
            writer.WriteProperty("Elements", instance.Elements, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.FixedDiceResultData.FixedResultElement>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.FixedDiceResultData.FixedDiceResultRecord)obj;
            // Unknown property names are skipped, so the remaining ones still load.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "Elements":
                        instance.Elements = reader.Read<System.Collections.Generic.List<MOD.FixedDiceResultData.FixedResultElement>>();
                        break;
                    default:
                        reader.Skip();
                        break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // The nested record type is constructed here and then filled by the overload above.
            var instance = new MOD.FixedDiceResultData.FixedDiceResultRecord();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_MOD_FixedDiceResultRecordArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// Relies on ES3UserType_MOD_FixedDiceResultRecord.Instance being set before this
		/// constructor runs.
		/// </summary>
		public ES3UserType_MOD_FixedDiceResultRecordArray() : base(typeof(MOD.FixedDiceResultData.FixedDiceResultRecord[]), ES3UserType_MOD_FixedDiceResultRecord.Instance)
		{
			Instance = this;
		}
	}
}
