/*
 * Saves and loads GamePlayEvent.Transfer.SwitchRoomIndexOption objects for Easy Save 3: two flags,
 * a room key, an integer index and a _baseKey string. WriteObject writes these five properties in
 * a fixed order, and ReadObject matches each stored name to a field. The array type at the end
 * wraps this serializer through its static Instance, which must be set when that array type is
 * constructed.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("UseHeroRoom", "RoomKey", "Index", "CloseOpenRoomTrigger", "_baseKey")]
	public class ES3UserType_GamePlayEvent_Transfer_SwitchRoomIndexOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Transfer_SwitchRoomIndexOption() : base(typeof(GamePlayEvent.Transfer.SwitchRoomIndexOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Transfer.SwitchRoomIndexOption)obj;
			
			// The five names written here must match the case labels below and the names in
			// ES3PropertiesAttribute. A stored name that matches no case is skipped, so renaming
			// it in one place drops that value when existing data is loaded.
			writer.WriteProperty("UseHeroRoom", instance.UseHeroRoom, ES3Type_bool.Instance);
			writer.WriteProperty("RoomKey", instance.RoomKey, ES3Type_string.Instance);
			writer.WriteProperty("Index", instance.Index, ES3Type_int.Instance);
			writer.WriteProperty("CloseOpenRoomTrigger", instance.CloseOpenRoomTrigger, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Transfer.SwitchRoomIndexOption)obj;
			// Properties are applied in the order they appear in the data. Each one sets a single
			// field, so the order has no effect on the result.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "UseHeroRoom":
						instance.UseHeroRoom = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RoomKey":
						instance.RoomKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Index":
						// Index is read as a plain Int32. Nothing here checks its range, so any
						// stored integer, negative ones included, goes straight into the field.
						instance.Index = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CloseOpenRoomTrigger":
						instance.CloseOpenRoomTrigger = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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

		/// <summary>
		/// The parameterless constructor supplies the starting values, and the loop above
		/// overwrites only what the data contains.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Transfer.SwitchRoomIndexOption();
			this.ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Transfer_SwitchRoomIndexOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// If the element serializer has not been constructed, this passes null as the element
		/// type.
		/// </summary>
		public ES3UserType_GamePlayEvent_Transfer_SwitchRoomIndexOptionArray() : base(typeof(GamePlayEvent.Transfer.SwitchRoomIndexOption[]), ES3UserType_GamePlayEvent_Transfer_SwitchRoomIndexOption.Instance)
		{
			Instance = this;
		}
	}
}
