/*
 * Saves and loads two members of a MOD_Data_Room component with Easy Save 3. WriteComponent writes
 * Config and CurrentSaveOrLoadType under fixed keys, and ReadComponent matches those same keys on
 * load, so each key string must stay identical in both methods. The array type reuses the element
 * serializer through its static Instance.
 */
using UnityEngine;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Config", "CurrentSaveOrLoadType", "_cacheIgnore", "_cacheAutoLoadObj", "serializationData")]
	public class ES3UserType_MOD_Data_Room : ES3ComponentType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Stores itself in the static Instance, which other serializers and the array type below
		/// read; priority is set to 1.
		/// </summary>
		public ES3UserType_MOD_Data_Room() : base(typeof(MOD_Data_Room)){ Instance = this; priority = 1;}


		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (MOD_Data_Room)obj;
			writer.WriteProperty("Config", instance.Config, ES3UserType_BaseRoomConfig.Instance);
			writer.WriteProperty("CurrentSaveOrLoadType", instance.CurrentSaveOrLoadType, ES3Type_enum.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD_Data_Room)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Config":
						instance.Config= reader.Read<BaseRoomConfig>(ES3UserType_BaseRoomConfig.Instance);
						break;
					case "CurrentSaveOrLoadType":
						instance.CurrentSaveOrLoadType= reader.Read<MOD_Data_Room.ESaveType>(ES3Type_enum.Instance);
						break;
					// Keys with no case, including the other names listed in the attribute, are
					// skipped so reading moves on to the next property.
					default:
						reader.Skip();
						break;
				}
			}
		}

	}


	public class ES3UserType_MOD_Data_RoomArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Data_RoomArray() : base(typeof(MOD_Data_Room[]), ES3UserType_MOD_Data_Room.Instance)
		{
			Instance = this;
		}
	}
}
