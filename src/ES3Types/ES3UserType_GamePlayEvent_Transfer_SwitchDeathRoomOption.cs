/*
 * Saves and loads GamePlayEvent.Transfer.SwitchDeathRoomOption objects for Easy Save 3 as a Type
 * enum and a _baseKey string. It also adds an array type that reuses this element serializer
 * through its static Instance. Writing follows a fixed order. Reading dispatches on each stored
 * name, so the order in the data does not matter.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Type", "_baseKey")]
	public class ES3UserType_GamePlayEvent_Transfer_SwitchDeathRoomOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Transfer_SwitchDeathRoomOption() : base(typeof(GamePlayEvent.Transfer.SwitchDeathRoomOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Transfer.SwitchDeathRoomOption)obj;
			
			// The enum goes through the shared enum serializer. When reading, the generic argument
			// EDeathType tells the reader which enum type to produce.
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Transfer.SwitchDeathRoomOption)obj;
			// If Type is absent from the data, the field keeps the default set by the constructor
			// of SwitchDeathRoomOption.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Type":
						instance.Type = reader.Read<GamePlayEvent.Transfer.SwitchDeathRoomOption.EDeathType>(ES3Type_enum.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unknown names are consumed with Skip, so extra properties in the data do not
					// stop the load.
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Creates the object first and then fills it, so fields the data lacks keep their
		/// defaults.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Transfer.SwitchDeathRoomOption();
			this.ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Transfer_SwitchDeathRoomOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element's Instance is read at construction time, so this array type needs the
		/// element serializer built first.
		/// </summary>
		public ES3UserType_GamePlayEvent_Transfer_SwitchDeathRoomOptionArray() : base(typeof(GamePlayEvent.Transfer.SwitchDeathRoomOption[]), ES3UserType_GamePlayEvent_Transfer_SwitchDeathRoomOption.Instance)
		{
			Instance = this;
		}
	}
}
