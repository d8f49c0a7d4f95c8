/*
 * Lets Easy Save 3 persist GamePlayEvent.NPC.RoleActionNegativeOption. The Target_Role and
 * Target_Relation TargetData values and the _baseKey string are written under their field names
 * and matched back by those names when loading. Both TargetData fields go through the single
 * static TargetData serializer. The one-argument ReadObject allocates the object and delegates to
 * the filling overload, and the array type wraps this class's static Instance.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target_Role", "Target_Relation", "_baseKey")]
	public class ES3UserType_GamePlayEvent_NPC_RoleActionNegativeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_NPC_RoleActionNegativeOption() : base(typeof(GamePlayEvent.NPC.RoleActionNegativeOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.RoleActionNegativeOption)obj;
			
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			// Target_Relation is a second, independent TargetData property. A stream holding only
			// Target_Role leaves Target_Relation at its constructed value.
			writer.WriteProperty("Target_Relation", instance.Target_Relation, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.RoleActionNegativeOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Target_Relation":
						instance.Target_Relation = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skipping consumes the value of an unknown property, so the next name in
					// reader.Properties lines up with its own data.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.NPC.RoleActionNegativeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_RoleActionNegativeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_RoleActionNegativeOptionArray() : base(typeof(GamePlayEvent.NPC.RoleActionNegativeOption[]), ES3UserType_GamePlayEvent_NPC_RoleActionNegativeOption.Instance)
		{
			Instance = this;
		}
	}
}
