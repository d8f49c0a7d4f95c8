/*
 * Serializes GamePlayEvent.TimeLine.CameraShakeOption for Easy Save 3 with five properties:
 * IsActive and IsBattle as bools, TarRoomKey and _baseKey as strings, and Type as the nested EType
 * enum. Saving writes them in the listed order, while loading matches by key, so their order in
 * the save doesn't matter. The array type below reuses this serializer.
 */
using UnityEngine;
using System;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsActive","TarRoomKey","IsBattle","Type","_baseKey")]
	public class ES3UserType_GamePlayEvent_TimeLine_CameraShakeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TimeLine_CameraShakeOption() : base(typeof(GamePlayEvent.TimeLine.CameraShakeOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
        {
			var instance = (GamePlayEvent.TimeLine.CameraShakeOption)obj;
			
			writer.WriteProperty("IsActive", instance.IsActive, ES3Type_bool.Instance);
			writer.WriteProperty("TarRoomKey", instance.TarRoomKey, ES3Type_string.Instance);
			writer.WriteProperty("IsBattle", instance.IsBattle, ES3Type_bool.Instance);
			// Type is written through the shared ES3Type_enum and not through a serializer
			// specific to EType.
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
			var instance = (GamePlayEvent.TimeLine.CameraShakeOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsActive":
						instance.IsActive = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TarRoomKey":
						instance.TarRoomKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsBattle":
						instance.IsBattle = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Type":
						// ES3Type_enum is one shared instance, so on load the enum type is given
						// only by the generic argument EType.
						instance.Type = reader.Read<GamePlayEvent.TimeLine.CameraShakeOption.EType>(ES3Type_enum.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Keys without a case here are skipped so the remaining properties still load.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
        {
			var instance = new GamePlayEvent.TimeLine.CameraShakeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_TimeLine_CameraShakeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The CameraShakeOption serializer's Instance is read here, so it must exist before this
		/// constructor runs.
		/// </summary>
		public ES3UserType_GamePlayEvent_TimeLine_CameraShakeOptionArray() : base(typeof(GamePlayEvent.TimeLine.CameraShakeOption[]), ES3UserType_GamePlayEvent_TimeLine_CameraShakeOption.Instance)
		{
			Instance = this;
		}
	}
}
