/*
 * Serializes RoleStateCheck with Easy Save 3 as RoleKey, the two enums State and Type, and _key.
 * It restores them by property name and skips unknown names.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"RoleKey", "State", "Type", "_key"})]
	public class ES3UserType_RoleStateCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RoleStateCheck() : base(typeof(RoleStateCheck))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (RoleStateCheck)obj;
			
			writer.WriteProperty("RoleKey", instance.RoleKey, ES3Type_string.Instance);
			// State and Type both go through the shared enum serializer. On read they are told
			// apart only by the generic argument: ELifeState for State and the nested
			// RoleStateCheck.EType for Type.
			writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		// Reads only the names present in the data, so a check saved without _key keeps the _key
		// the instance already had.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (RoleStateCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RoleKey":
						instance.RoleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "State":
						instance.State = reader.Read<ELifeState>(ES3Type_enum.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<RoleStateCheck.EType>(ES3Type_enum.Instance);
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
			var instance = new RoleStateCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_RoleStateCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Binds RoleStateCheck[] to the element serializer's Instance as it is at construction, so
		/// that serializer must exist first.
		/// </summary>
		public ES3UserType_RoleStateCheckArray() : base(typeof(RoleStateCheck[]), ES3UserType_RoleStateCheck.Instance)
		{
			Instance = this;
		}
	}
}
