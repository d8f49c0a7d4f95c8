/*
 * Serializes GamePlayEvent.NPC.RestRoleState for Easy Save 3 through three named properties:
 * Target, IncludeAllTeammate and _baseKey. WriteObject emits them, and ReadObject restores each by
 * name. The one-argument overload first builds the object with its parameterless constructor. An
 * array serializer for RestRoleState[] wraps this element serializer.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target", "IncludeAllTeammate", "_baseKey")]
	public class ES3UserType_GamePlayEvent_NPC_RestRoleState : ES3ObjectType
	{
		/// <summary>
		/// Holds the most recently constructed instance of this class, and each construction
		/// overwrites it. The array type below reads it to find the element serializer.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_NPC_RestRoleState() : base(typeof(GamePlayEvent.NPC.RestRoleState))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.RestRoleState)obj;
			
			writer.WriteProperty("Target", instance.Target, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("IncludeAllTeammate", instance.IncludeAllTeammate, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.RestRoleState)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target":
						instance.Target = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "IncludeAllTeammate":
						// A stored value overwrites whatever the constructor set. When
						// IncludeAllTeammate is absent from the data, the field keeps that
						// constructor value.
						instance.IncludeAllTeammate = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
			var instance = new GamePlayEvent.NPC.RestRoleState();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_RestRoleStateArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_RestRoleStateArray() : base(typeof(GamePlayEvent.NPC.RestRoleState[]), ES3UserType_GamePlayEvent_NPC_RestRoleState.Instance)
		{
			Instance = this;
		}
	}
}
