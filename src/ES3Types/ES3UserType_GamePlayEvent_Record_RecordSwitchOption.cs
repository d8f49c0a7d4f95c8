/*
 * Stores a record switch option with Easy Save. WriteObject writes element key, world key, record
 * type, the ConfigSwitchDict list of switch entries and the base key. ReadObject accepts those
 * five plus a SwitchDict entry, listed sixth in the ES3Properties attribute. The list of entries
 * goes through the handler that the type manager returns for List<RecordSwitchData>, so each
 * entry's Index and TarOpt travel with it. The array handler below reuses this handler's Instance.
 */
using System;
using UnityEngine;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] {"ElementKey", "WorldKey", "RecordType", "ConfigSwitchDict", "_baseKey", "SwitchDict"})]
	public class ES3UserType_GamePlayEvent_Record_RecordSwitchOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_RecordSwitchOption() : base(typeof(GamePlayEvent.Record.RecordSwitchOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Record.RecordSwitchOption)obj;
			
			writer.WriteProperty("ElementKey", instance.ElementKey, ES3Type_string.Instance);
			writer.WriteProperty("WorldKey", instance.WorldKey, ES3Type_string.Instance);
			writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
			// ConfigSwitchDict is a List of RecordSwitchData and is saved with the type manager's
			// handler for that list type.
			writer.WriteProperty("ConfigSwitchDict", instance.ConfigSwitchDict, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.Record.RecordSwitchOption.RecordSwitchData>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Record.RecordSwitchOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ElementKey":
						instance.ElementKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "WorldKey":
						instance.WorldKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RecordType":
						instance.RecordType = reader.Read<GamePlayEvent.Record.ERecordType>(ES3Type_enum.Instance);
						break;
					case "ConfigSwitchDict":
						// The reader resolves the list handler from the type argument; the list
						// order in the data is kept in the list that is read back.
						instance.ConfigSwitchDict = reader.Read<System.Collections.Generic.List<GamePlayEvent.Record.RecordSwitchOption.RecordSwitchData>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// If the data holds a SwitchDict entry, it is rebuilt as a Dictionary of int
					// keys to IOptionFunction values, with the reader choosing the handler from
					// that generic type.
					case "SwitchDict":
						instance.SwitchDict = reader.Read<System.Collections.Generic.Dictionary<System.Int32, GamePlayEvent.IOptionFunction>>();
						break;
					// Any other name is skipped, so the remaining properties still load.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Starts from constructor defaults, which survive for any property absent from the
			// data.
			var instance = new GamePlayEvent.Record.RecordSwitchOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Record_RecordSwitchOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_RecordSwitchOptionArray() : base(typeof(GamePlayEvent.Record.RecordSwitchOption[]), ES3UserType_GamePlayEvent_Record_RecordSwitchOption.Instance)
		{
			Instance = this;
		}
	}
}
