/*
 * Stores the multi-delete option of a record with Easy Save as four named properties: record type,
 * element key list, world key list and base key. Writing pairs each value with a handler: the enum
 * and string handlers for the simple fields, and a type manager lookup for the two List<string>
 * fields. Reading loops over the stored names and assigns matching fields, skipping the rest.
 * Construct this handler before its array handler, which copies its Instance.
 */
using System;
using UnityEngine;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] {"RecordType", "ElementKeys", "WorldKeys", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Record_DeleteMutiRecordOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_DeleteMutiRecordOption() : base(typeof(GamePlayEvent.Record.DeleteMutiRecordOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Record.DeleteMutiRecordOption)obj;
			
			writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
			// Both lists use the same List<string> handler from the type manager.
			writer.WriteProperty("ElementKeys", instance.ElementKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("WorldKeys", instance.WorldKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Record.DeleteMutiRecordOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RecordType":
						instance.RecordType = reader.Read<GamePlayEvent.Record.ERecordType>(ES3Type_enum.Instance);
						break;
					case "ElementKeys":
						// The list's handler is found through the type argument, not passed in.
						instance.ElementKeys = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "WorldKeys":
						instance.WorldKeys = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skipping keeps the loop aligned when the data holds names this switch
						// does not know.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A parameterless constructor is required to create the option before it is filled.
			var instance = new GamePlayEvent.Record.DeleteMutiRecordOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Record_DeleteMutiRecordOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_DeleteMutiRecordOptionArray() : base(typeof(GamePlayEvent.Record.DeleteMutiRecordOption[]), ES3UserType_GamePlayEvent_Record_DeleteMutiRecordOption.Instance)
		{
			Instance = this;
		}
	}
}
