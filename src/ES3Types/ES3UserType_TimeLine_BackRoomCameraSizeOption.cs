/*
 * Converts GamePlayEvent.TimeLine.BackRoomCameraSizeOption to and from Easy Save 3 properties,
 * with RoomName and _baseKey as strings and Duartion as a float. WriteObject and the populating
 * ReadObject use the same key strings. The parameterless ReadObject allocates the object before
 * handing off to the populating overload, and an array serializer built on this one follows.
 */
using UnityEngine;
using System;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("RoomName","Duartion","_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_BackRoomCameraSizeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_BackRoomCameraSizeOption() : base(typeof(GamePlayEvent.TimeLine.BackRoomCameraSizeOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
        {
			var instance = (GamePlayEvent.TimeLine.BackRoomCameraSizeOption)obj;
			
			writer.WriteProperty("RoomName", instance.RoomName, ES3Type_string.Instance);
			// The key string is spelled exactly as the field, Duartion, and the read case below
			// must match it character for character or the value is skipped on load.
			writer.WriteProperty("Duartion", instance.Duartion, ES3Type_float.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
			var instance = (GamePlayEvent.TimeLine.BackRoomCameraSizeOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RoomName":
						instance.RoomName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Duartion":
						instance.Duartion = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
        {
			var instance = new GamePlayEvent.TimeLine.BackRoomCameraSizeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_TimeLine_BackRoomCameraSizeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element serializer at construction, which is null if that type hasn't been
		/// created yet.
		/// </summary>
		public ES3UserType_GamePlayEvent_TimeLine_BackRoomCameraSizeOptionArray() : base(typeof(GamePlayEvent.TimeLine.BackRoomCameraSizeOption[]), ES3UserType_GamePlayEvent_TimeLine_BackRoomCameraSizeOption.Instance)
		{
			Instance = this;
		}
	}
}
