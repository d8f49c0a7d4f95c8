/*
 * Provides Easy Save conversion for a record's item process lock option, made of an item id
 * string, a target process id int and a base key. WriteObject writes the three named properties.
 * ReadObject assigns each one when its name appears and skips any other name. The parameterless
 * ReadObject builds a new option and delegates to the populating overload. The array handler is
 * built from this handler's static Instance.
 */
using System;
using UnityEngine;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] {"ItemId", "TarProcessId", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Record_ItemProcessLockOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_ItemProcessLockOption() : base(typeof(GamePlayEvent.Record.ItemProcessLockOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Record.ItemProcessLockOption)obj;
			
			writer.WriteProperty("ItemId", instance.ItemId, ES3Type_string.Instance);
			// The target process id is stored as an int and must fit Int32 when it is read back.
			writer.WriteProperty("TarProcessId", instance.TarProcessId, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Record.ItemProcessLockOption)obj;
			// Properties may appear in any order. A missing property leaves its field as it was
			// before the read.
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
					default:
						// Example: stored ItemId and Unknown set ItemId and skip Unknown, so
						// TarProcessId keeps its default.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Record.ItemProcessLockOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Record_ItemProcessLockOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Construct only after the element handler exists, or the captured element type is null.
		/// </summary>
		public ES3UserType_GamePlayEvent_Record_ItemProcessLockOptionArray() : base(typeof(GamePlayEvent.Record.ItemProcessLockOption[]), ES3UserType_GamePlayEvent_Record_ItemProcessLockOption.Instance)
		{
			Instance = this;
		}
	}
}
