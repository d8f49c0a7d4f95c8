/*
 * Serialises the hall multi-delete option of a record for Easy Save: a record type, two lists of
 * string keys for elements and worlds, and a base key. The string lists go through the handler
 * that the Easy Save type manager returns for List<string>; the enum and strings use the built-in
 * handlers. Reading fills a fresh or given instance property by property by name. The array
 * variant below reuses this handler's Instance as its element type.
 */
using System;
using UnityEngine;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] {"RecordType", "ElementKeys", "WorldKeys", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Record_DeleteMutiHallRecordOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_DeleteMutiHallRecordOption() : base(typeof(GamePlayEvent.Record.DeleteMutiHallRecordOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Record.DeleteMutiHallRecordOption)obj;
			
			writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
			// The list handler is looked up from the type manager on every write rather than held
			// in a field.
			writer.WriteProperty("ElementKeys", instance.ElementKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("WorldKeys", instance.WorldKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Record.DeleteMutiHallRecordOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RecordType":
						instance.RecordType = reader.Read<GamePlayEvent.Record.ERecordType>(ES3Type_enum.Instance);
						break;
					case "ElementKeys":
						// No handler is passed here; the reader works out the list handler from
						// the generic argument List<string>.
						instance.ElementKeys = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "WorldKeys":
						instance.WorldKeys = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unrecognised names are skipped, so an entry carrying only WorldKeys fills
					// WorldKeys and leaves ElementKeys unchanged.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The new instance starts from its constructor defaults before ReadObject overlays the
			// stored values.
			var instance = new GamePlayEvent.Record.DeleteMutiHallRecordOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Record_DeleteMutiHallRecordOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This array handler can only be built after the element handler has set its static
		/// Instance.
		/// </summary>
		public ES3UserType_GamePlayEvent_Record_DeleteMutiHallRecordOptionArray() : base(typeof(GamePlayEvent.Record.DeleteMutiHallRecordOption[]), ES3UserType_GamePlayEvent_Record_DeleteMutiHallRecordOption.Instance)
		{
			Instance = this;
		}
	}
}
