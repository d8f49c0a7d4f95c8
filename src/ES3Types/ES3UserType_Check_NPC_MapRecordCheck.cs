/*
 * Lets Easy Save 3 store and load Check.NPC.MapRecordCheck and arrays of it. It saves the
 * RecordKey string, the RecordType enum from GamePlayEvent.Record, the nested Type enum and the
 * _key string, each under its own name. ReadObject puts back whichever of them the stream contains
 * and skips unknown keys.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("RecordKey", "RecordType", "Type", "_key")]
	public class ES3UserType_Check_NPC_MapRecordCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Check_NPC_MapRecordCheck() : base(typeof(Check.NPC.MapRecordCheck))
		{ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Check.NPC.MapRecordCheck)obj;
			
			writer.WriteProperty("RecordKey", instance.RecordKey, ES3Type_string.Instance);
			// RecordType and Type both go through the generic enum serializer; on load, the
			// concrete enum comes from the type argument of each Read call.
			writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Check.NPC.MapRecordCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RecordKey":
						instance.RecordKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RecordType":
						instance.RecordType = reader.Read<GamePlayEvent.Record.ERecordType>(ES3Type_enum.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<Check.NPC.MapRecordCheck.EType>(ES3Type_enum.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skipping keeps a stray entry from blocking the fields that follow it.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Check.NPC.MapRecordCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Check_NPC_MapRecordCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer must be constructed first, or null is captured.
		/// </summary>
		public ES3UserType_Check_NPC_MapRecordCheckArray() : base(typeof(Check.NPC.MapRecordCheck[]), ES3UserType_Check_NPC_MapRecordCheck.Instance)
		{
			Instance = this;
		}
	}
}
