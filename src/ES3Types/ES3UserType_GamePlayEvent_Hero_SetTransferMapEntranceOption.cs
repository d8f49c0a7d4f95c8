/*
 * Maps GamePlayEvent.Hero.SetTransferMapEntranceOption to three Easy Save 3 properties, a bool and
 * two strings, all using built-in serializers. WriteObject and the filling ReadObject mirror each
 * other by property name. The creating ReadObject only allocates the object before calling the
 * filler.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "Active", "RoomKey", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_Hero_SetTransferMapEntranceOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Hero_SetTransferMapEntranceOption() : base(typeof(GamePlayEvent.Hero.SetTransferMapEntranceOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GamePlayEvent.Hero.SetTransferMapEntranceOption)obj;
			
			// Properties are emitted in this call order. Reading does not depend on that order
			// because it switches on each name.
			writer.WriteProperty("Active", instance.Active, ES3Type_bool.Instance);
			writer.WriteProperty("RoomKey", instance.RoomKey, ES3Type_string.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GamePlayEvent.Hero.SetTransferMapEntranceOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Active":
						instance.Active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RoomKey":
						instance.RoomKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// An unknown name is skipped instead of raising an error, so a save with
						// an added property still loads the three known fields.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::GamePlayEvent.Hero.SetTransferMapEntranceOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hero_SetTransferMapEntranceOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hero_SetTransferMapEntranceOptionArray() : base(typeof(global::GamePlayEvent.Hero.SetTransferMapEntranceOption[]), ES3UserType_GamePlayEvent_Hero_SetTransferMapEntranceOption.Instance)
		{
			Instance = this;
		}
	}
}
