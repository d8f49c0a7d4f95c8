/*
 * Moves a record's delta-time option in and out of Easy Save data: record key, record state, a
 * clear flag, a flag string and a base key. The flag string is a static member of the option
 * class, so every instance writes the same class-wide value, and reading any instance overwrites
 * that static for all instances. The other fields are per instance and follow the usual name
 * switch. The array handler reuses this handler's Instance.
 */
using System;
using UnityEngine;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] {"RecordKey", "RecordState", "IsClear", "DeltaTimeOptionFlag", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Record_DeltaTimeOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_DeltaTimeOption() : base(typeof(GamePlayEvent.Record.DeltaTimeOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Record.DeltaTimeOption)obj;
			
			writer.WriteProperty("RecordKey", instance.RecordKey, ES3Type_string.Instance);
			writer.WriteProperty("RecordState", instance.RecordState, ES3Type_enum.Instance);
			writer.WriteProperty("IsClear", instance.IsClear, ES3Type_bool.Instance);
			// The static flag is written for each instance. Saving an array of three options
			// stores the same string three times.
			writer.WriteProperty("DeltaTimeOptionFlag", GamePlayEvent.Record.DeltaTimeOption.DeltaTimeOptionFlag, ES3Type_string.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Record.DeltaTimeOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RecordKey":
						instance.RecordKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RecordState":
						// RecordState is the option's own nested EState enum, rebuilt through the
						// shared enum handler.
						instance.RecordState = reader.Read<GamePlayEvent.Record.DeltaTimeOption.EState>(ES3Type_enum.Instance);
						break;
					case "IsClear":
						instance.IsClear = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DeltaTimeOptionFlag":
						// This assigns the class-wide field, not the instance. When several
						// options are loaded, the last one read decides the value for all of them.
						GamePlayEvent.Record.DeltaTimeOption.DeltaTimeOptionFlag = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Names not handled here are skipped and reading continues.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Record.DeltaTimeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Record_DeltaTimeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element handler's Instance must already be set when this runs.
		/// </summary>
		public ES3UserType_GamePlayEvent_Record_DeltaTimeOptionArray() : base(typeof(GamePlayEvent.Record.DeltaTimeOption[]), ES3UserType_GamePlayEvent_Record_DeltaTimeOption.Instance)
		{
			Instance = this;
		}
	}
}
