/*
 * Reads and writes the item process unlock option of a record with Easy Save as three named
 * properties: the item id, the target process id and the base key. It has the same layout as the
 * lock option, but it targets the unlock type, so each kind keeps its own handler. Loading matches
 * names and skips unknown ones, and the parameterless reader creates the instance it fills. The
 * array handler takes this handler's Instance at construction.
 */
using System;
using UnityEngine;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] {"ItemId", "TarProcessId", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Record_ItemProcessUnlockOption : ES3ObjectType
	{
		public static ES3Type Instance;

		// Setting Instance here lets the array handler and other code reach this handler without a
		// lookup.
		public ES3UserType_GamePlayEvent_Record_ItemProcessUnlockOption() : base(typeof(GamePlayEvent.Record.ItemProcessUnlockOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Record.ItemProcessUnlockOption)obj;
			
			writer.WriteProperty("ItemId", instance.ItemId, ES3Type_string.Instance);
			writer.WriteProperty("TarProcessId", instance.TarProcessId, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			// The cast throws if an object of another type is passed.
			var instance = (GamePlayEvent.Record.ItemProcessUnlockOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ItemId":
						instance.ItemId = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "TarProcessId":
						instance.TarProcessId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skipping an unknown entry keeps the following properties readable.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A fresh option starts from its constructor defaults; only stored names override
			// them.
			var instance = new GamePlayEvent.Record.ItemProcessUnlockOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Record_ItemProcessUnlockOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_ItemProcessUnlockOptionArray() : base(typeof(GamePlayEvent.Record.ItemProcessUnlockOption[]), ES3UserType_GamePlayEvent_Record_ItemProcessUnlockOption.Instance)
		{
			Instance = this;
		}
	}
}
