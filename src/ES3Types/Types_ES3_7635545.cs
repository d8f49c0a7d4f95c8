/*
 * Lets Easy Save 3 save and load RoleItemCheck as named properties: a target, an id, two id lists,
 * a tag, an EType enum and _key. An array type is built on it. The id values use
 * ES3UserType_MOD_NameToId and ES3UserType_MOD_NameToIdList, so those types must be constructed
 * before this one writes or reads. Reading sets only the properties present and skips unknown
 * names.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Role", "Id", "OneOfItems", "NeedItems", "Tag", "Type", "_key"})]
	public class ES3UserType_RoleItemCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RoleItemCheck() : base(typeof(global::RoleItemCheck)){ Instance = this; priority = 1;}
		
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::RoleItemCheck)obj;
			
			writer.WriteProperty("Role", instance.Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("Id", instance.Id, ES3UserType_MOD_NameToId.Instance);
			// OneOfItems and NeedItems share the NameToIdList type but are separate properties, so
			// each is restored on its own. If one is missing, the other still loads.
			writer.WriteProperty("OneOfItems", instance.OneOfItems, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("NeedItems", instance.NeedItems, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("Tag", instance.Tag, ES3Type_string.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::RoleItemCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Role":
						instance.Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Id":
						instance.Id = reader.Read<MOD.NameToId>(ES3UserType_MOD_NameToId.Instance);
						break;
					case "OneOfItems":
						instance.OneOfItems = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "NeedItems":
						instance.NeedItems = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "Tag":
						instance.Tag = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Type":
						// ES3Type_enum is shared by all enums. The nested RoleItemCheck.EType
						// given as the generic argument decides which enum is produced.
						instance.Type = reader.Read<global::RoleItemCheck.EType>(ES3Type_enum.Instance);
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
			// The object is built with its parameterless constructor, and any property missing
			// from the data leaves that constructor's value in place.
			var instance = new global::RoleItemCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}

        

    
	}


	public class ES3UserType_RoleItemCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type is captured from ES3UserType_RoleItemCheck.Instance, so that type has
		/// to exist before this array type is built.
		/// </summary>
		public ES3UserType_RoleItemCheckArray() : base(typeof(global::RoleItemCheck[]), ES3UserType_RoleItemCheck.Instance)
		{
			Instance = this;
		}
	}
}
