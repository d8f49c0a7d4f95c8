/*
 * Serializes EventSelectLimitData: one EventSelectLimitData.LimitData value, and a list of them
 * stored under _eventSelectLimits. Both are written with serializers from ES3TypeMgr and read by
 * generic type only. The nested LimitData layout is therefore whatever the type manager resolves
 * for it.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"SelectLimit", "_eventSelectLimits"})]
	public class ES3UserType_EventSelectLimitData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_EventSelectLimitData() : base(typeof(EventSelectLimitData))
        {
            Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (EventSelectLimitData)obj;
            
            // The stored names match the field names exactly, including the leading underscore.
            // They must stay identical to the case labels in the read switch.
            writer.WriteProperty("SelectLimit", instance.SelectLimit, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::EventSelectLimitData.LimitData)));
			writer.WriteProperty("_eventSelectLimits", instance._eventSelectLimits, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::EventSelectLimitData.LimitData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (EventSelectLimitData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "SelectLimit":
						// Unlike the other single nested values in these files, SelectLimit is
						// read without an explicit ES3Type. The reader resolves one from the
						// LimitData type argument.
						instance.SelectLimit = reader.Read<global::EventSelectLimitData.LimitData>();
						break;
					case "_eventSelectLimits":
						instance._eventSelectLimits = reader.Read<System.Collections.Generic.List<global::EventSelectLimitData.LimitData>>();
						break;
					default:
						reader.Skip();
						break;
                }
            }
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new EventSelectLimitData();
            ReadObject<T>(reader, instance);
            return instance;
		}
	}


	public class ES3UserType_EventSelectLimitDataArray : ES3ArrayType
	{
        public static ES3Type Instance;

        public ES3UserType_EventSelectLimitDataArray() : base(typeof(EventSelectLimitData[]), ES3UserType_EventSelectLimitData.Instance)
		{
			Instance = this;
		}
	}
}
