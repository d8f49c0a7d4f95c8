/*
 * Saves and loads GamePlayEvent.NPC.SetRoleRelationStateOption with Easy Save 3, with an array
 * serializer built on it. Two TargetData fields, one for the role and one for the relation, share
 * the TargetData serializer. TargetState goes through the enum serializer and _baseKey as a
 * string. Reads assign fields by stored name and skip unknown names.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Target_Role", "Target_Relation", "TargetState", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_NPC_SetRoleRelationStateOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_SetRoleRelationStateOption() : base(typeof(GamePlayEvent.NPC.SetRoleRelationStateOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.SetRoleRelationStateOption)obj;
			
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			// Target_Relation uses the same serializer as Target_Role, so only the keys keep the
			// two apart on read. Swapping the key strings would swap the fields.
			writer.WriteProperty("Target_Relation", instance.Target_Relation, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("TargetState", instance.TargetState, ES3Type_enum.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.SetRoleRelationStateOption)obj;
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
					case "TargetState":
						// The stored enum value is turned into ERelationState by the generic
						// argument.
						instance.TargetState = reader.Read<ERelationState>(ES3Type_enum.Instance);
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

		// Returns a fresh option. Properties absent from the data keep the defaults of the
		// parameterless constructor.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.NPC.SetRoleRelationStateOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_SetRoleRelationStateOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// As with the other array types, the element serializer's Instance must already be
		/// assigned here.
		/// </summary>
		public ES3UserType_GamePlayEvent_NPC_SetRoleRelationStateOptionArray() : base(typeof(GamePlayEvent.NPC.SetRoleRelationStateOption[]), ES3UserType_GamePlayEvent_NPC_SetRoleRelationStateOption.Instance)
		{
			Instance = this;
		}
	}
}
