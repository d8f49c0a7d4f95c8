/*
 * Serialises one switch entry of a record switch option for Easy Save: an int Index and a target
 * option stored through the BaseOption handler. This entry has no base key, unlike the option
 * handlers around it. Reading fills Index and TarOpt by name and skips anything else. Its array
 * handler, and the list handler that the switch option uses for its entries, build on these
 * per-entry reads and writes.
 */
using System;
using UnityEngine;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] {"Index", "TarOpt"})]
	public class ES3UserType_GamePlayEvent_Record_RecordSwitchData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_RecordSwitchData() : base(typeof(GamePlayEvent.Record.RecordSwitchOption.RecordSwitchData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Record.RecordSwitchOption.RecordSwitchData)obj;
			
			writer.WriteProperty("Index", instance.Index, ES3Type_int.Instance);
			// TarOpt is written with the BaseOption handler's static Instance, so that handler
			// must have been constructed before any entry is saved.
			writer.WriteProperty("TarOpt", instance.TarOpt, ES3UserType_GamePlayEvent_BaseOption.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Record.RecordSwitchOption.RecordSwitchData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Index":
						instance.Index = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TarOpt":
						// TarOpt is read back through the same BaseOption handler into a
						// GamePlayEvent.BaseOption field.
						instance.TarOpt = reader.Read<GamePlayEvent.BaseOption>(ES3UserType_GamePlayEvent_BaseOption.Instance);
						break;
					// An unmatched name is skipped, so an entry storing only Index leaves TarOpt
					// at its default.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Record.RecordSwitchOption.RecordSwitchData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Record_RecordSwitchDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This array handler captures the entry handler's Instance at construction.
		/// </summary>
		public ES3UserType_GamePlayEvent_Record_RecordSwitchDataArray() : base(typeof(GamePlayEvent.Record.RecordSwitchOption.RecordSwitchData[]), ES3UserType_GamePlayEvent_Record_RecordSwitchData.Instance)
		{
			Instance = this;
		}
	}
}
