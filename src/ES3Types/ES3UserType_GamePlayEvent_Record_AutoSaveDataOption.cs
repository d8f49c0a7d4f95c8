/*
 * Saves and loads the auto-save option of a gameplay event record with Easy Save, as two named
 * properties: a trigger flag and a base key. WriteObject writes both by name. The parameterless
 * ReadObject makes a fresh instance and hands it to the populating ReadObject, which fills fields
 * as matching names arrive. The array handler below takes this handler's static Instance as its
 * element type when it is built, so this handler has to be constructed first.
 */
using System;
using UnityEngine;
using ES3Types;
namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's code stripping from removing this class.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] {"IsMutiTrigger", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Record_AutoSaveDataOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_AutoSaveDataOption() : base(typeof(GamePlayEvent.Record.AutoSaveDataOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Record.AutoSaveDataOption)obj;
			
			writer.WriteProperty("IsMutiTrigger", instance.IsMutiTrigger, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Record.AutoSaveDataOption)obj;
			// Properties are matched by name, so their order in the data does not matter, and a
			// field absent from the data keeps its current value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsMutiTrigger":
						instance.IsMutiTrigger = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skipping an unrecognised name moves the reader past its value, so the
					// remaining properties still load.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Record.AutoSaveDataOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Record_AutoSaveDataOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element handler's Instance now; if it is still null at this point, the array
		/// handler keeps null.
		/// </summary>
		public ES3UserType_GamePlayEvent_Record_AutoSaveDataOptionArray() : base(typeof(GamePlayEvent.Record.AutoSaveDataOption[]), ES3UserType_GamePlayEvent_Record_AutoSaveDataOption.Instance)
		{
			Instance = this;
		}
	}
}
