/*
 * Saves and loads GamePlayEvent.NPC.RoleRelationDataOption with Easy Save 3, plus an array
 * serializer over it. Target_Role goes through the TargetData serializer, RelationData through the
 * serializer for RoleRelationRecordData.RelationData, and _baseKey as a string. Reads match stored
 * names to fields and skip the rest.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Target_Role", "RelationData", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_NPC_RoleRelationDataOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_RoleRelationDataOption() : base(typeof(GamePlayEvent.NPC.RoleRelationDataOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.RoleRelationDataOption)obj;
			
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			// Relies on ES3UserType_RelationData.Instance being set before this write runs.
			writer.WriteProperty("RelationData", instance.RelationData, ES3UserType_RelationData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.RoleRelationDataOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "RelationData":
						instance.RelationData = reader.Read<RoleRelationRecordData.RelationData>(ES3UserType_RelationData.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skipping unknown names keeps the properties that follow readable.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.NPC.RoleRelationDataOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_RoleRelationDataOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is captured here, so that serializer must exist first.
		/// </summary>
		public ES3UserType_GamePlayEvent_NPC_RoleRelationDataOptionArray() : base(typeof(GamePlayEvent.NPC.RoleRelationDataOption[]), ES3UserType_GamePlayEvent_NPC_RoleRelationDataOption.Instance)
		{
			Instance = this;
		}
	}
}
