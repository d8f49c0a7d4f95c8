/*
 * Serializes RecordCheck for Easy Save 3 as nine named properties: keys, flags, two enums and a
 * float. WriteObject emits them one by one. ReadObject<T>(reader, obj) fills an existing object by
 * property name. ReadObject<T>(reader) wraps that by first making a fresh RecordCheck. Each name
 * must be spelled the same in the write call and the read case, or the saved value is skipped on
 * load.
 */
#pragma warning disable 219
using System;
using UnityEngine;
using System.Linq;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"ElementKey", "WorldKey", "UseCustomWorldKey", "CustomWorldKey", "Type", "State", "Value", "UseNoExitCheck", "_key"})]
	public class ES3UserType_RecordCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RecordCheck() : base(typeof(RecordCheck))
		{ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (RecordCheck)obj;
			writer.WriteProperty("ElementKey", instance.ElementKey, ES3Type_string.Instance);
			writer.WriteProperty("WorldKey", instance.WorldKey, ES3Type_string.Instance);
			writer.WriteProperty("UseCustomWorldKey", instance.UseCustomWorldKey, ES3Type_bool.Instance);
			writer.WriteProperty("CustomWorldKey", instance.CustomWorldKey, ES3Type_string.Instance);
			// Both enums share ES3Type_enum on write. On read, the concrete enum type comes only
			// from the type argument: GamePlayEvent.Record.ERecordType here, RecordCheck.EState
			// below. Changing a field's enum type means changing that argument.
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
			writer.WriteProperty("Value", instance.Value, ES3Type_float.Instance);
			writer.WriteProperty("UseNoExitCheck", instance.UseNoExitCheck, ES3Type_bool.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (RecordCheck)obj;
			// Properties are matched by name, not position, so their order in the data does not
			// matter. Any name not listed falls to Skip, which lets data carrying extra properties
			// still load.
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
					case "UseCustomWorldKey":
						instance.UseCustomWorldKey = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CustomWorldKey":
						instance.CustomWorldKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<GamePlayEvent.Record.ERecordType>(ES3Type_enum.Instance);
						break;
					case "State":
						instance.State = reader.Read<RecordCheck.EState>(ES3Type_enum.Instance);
						break;
					case "Value":
						instance.Value = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "UseNoExitCheck":
						instance.UseNoExitCheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // The object comes from the parameterless constructor. Any field whose property is
            // absent from the data keeps the value that constructor gave it.
            var instance = new RecordCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_RecordCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on ES3UserType_RecordCheck having been constructed first, because its Instance
		/// is read here and not later.
		/// </summary>
		public ES3UserType_RecordCheckArray() : base(typeof(RecordCheck[]), ES3UserType_RecordCheck.Instance)
		{
			Instance = this;
		}
	}
}
