/*
 * Saves and loads GamePlayEvent.TimeLine.CameraSizeOption through Easy Save 3 using the keys
 * RoomName, Size, Duartion and _baseKey, with RoomName and _baseKey as strings and the other two
 * as floats. It carries the same keys as the BackRoomCameraSizeOption serializer, plus Size.
 * Reading fills a new object property by property, matching on key names.
 */
using UnityEngine;
using System;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("RoomName","Size","Duartion","_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_CameraSizeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_CameraSizeOption() : base(typeof(GamePlayEvent.TimeLine.CameraSizeOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
        {
			var instance = (GamePlayEvent.TimeLine.CameraSizeOption)obj;
			
			writer.WriteProperty("RoomName", instance.RoomName, ES3Type_string.Instance);
			// Size and Duartion both use ES3Type_float, so on load they must be read back as
			// Single.
			writer.WriteProperty("Size", instance.Size, ES3Type_float.Instance);
			writer.WriteProperty("Duartion", instance.Duartion, ES3Type_float.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
			var instance = (GamePlayEvent.TimeLine.CameraSizeOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RoomName":
						instance.RoomName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Size":
						instance.Size = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "Duartion":
						instance.Duartion = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skipping unknown keys keeps the reader positioned for the next property
					// name.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
        {
			var instance = new GamePlayEvent.TimeLine.CameraSizeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_TimeLine_CameraSizeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element serializer's Instance at construction, so the CameraSizeOption type
		/// must already be built.
		/// </summary>
		public ES3UserType_GamePlayEvent_TimeLine_CameraSizeOptionArray() : base(typeof(GamePlayEvent.TimeLine.CameraSizeOption[]), ES3UserType_GamePlayEvent_TimeLine_CameraSizeOption.Instance)
		{
			Instance = this;
		}
	}
}
