/*
 * Handles Easy Save reading and writing of a record's single-delete option, which has six named
 * properties: record type, element key, a flag choosing a custom world key, the world key, the
 * custom world key and a base key. Both world keys are always written whatever the flag holds, so
 * a load restores both along with the flag. Reading matches names one by one and skips unknown
 * ones. The array handler depends on this handler's Instance being set first.
 */
using System;
using UnityEngine;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] {"RecordType", "ElementKey", "UseCustomWorldKey", "WorldKey", "CustomWorldKey", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Record_DeleteRecordOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_DeleteRecordOption() : base(typeof(GamePlayEvent.Record.DeleteRecordOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Record.DeleteRecordOption)obj;
			
			writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
			writer.WriteProperty("ElementKey", instance.ElementKey, ES3Type_string.Instance);
			// UseCustomWorldKey is saved as a plain bool beside both key strings; no field is left
			// out based on its value.
			writer.WriteProperty("UseCustomWorldKey", instance.UseCustomWorldKey, ES3Type_bool.Instance);
			writer.WriteProperty("WorldKey", instance.WorldKey, ES3Type_string.Instance);
			writer.WriteProperty("CustomWorldKey", instance.CustomWorldKey, ES3Type_string.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Record.DeleteRecordOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RecordType":
						instance.RecordType = reader.Read<GamePlayEvent.Record.ERecordType>(ES3Type_enum.Instance);
						break;
					case "ElementKey":
						instance.ElementKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Because names are matched, the flag may come before or after the keys it
					// sits beside.
					case "UseCustomWorldKey":
						instance.UseCustomWorldKey = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "WorldKey":
						instance.WorldKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "CustomWorldKey":
						instance.CustomWorldKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Example: stored ElementKey, WorldKey and Note set the two keys, skip Note,
					// and leave UseCustomWorldKey at its default.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Fields never present in the data stay at whatever this constructor sets.
			var instance = new GamePlayEvent.Record.DeleteRecordOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Record_DeleteRecordOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_DeleteRecordOptionArray() : base(typeof(GamePlayEvent.Record.DeleteRecordOption[]), ES3UserType_GamePlayEvent_Record_DeleteRecordOption.Instance)
		{
			Instance = this;
		}
	}
}
