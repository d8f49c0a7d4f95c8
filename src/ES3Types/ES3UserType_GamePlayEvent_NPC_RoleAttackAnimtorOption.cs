/*
 * Saves and restores GamePlayEvent.NPC.RoleAttackAnimtorOption with Easy Save 3. Self_Role and
 * Target_Role go through the TargetData serializer, AttackSound through the AudioClipData
 * serializer, and _baseKey as a string, each under its field name. Reading dispatches on the
 * stored names, so fields may appear in any order or be missing. The one-argument overload
 * supplies a new object to fill.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Self_Role", "Target_Role", "AttackSound", "_baseKey")]
	public class ES3UserType_GamePlayEvent_NPC_RoleAttackAnimtorOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_NPC_RoleAttackAnimtorOption() : base(typeof(GamePlayEvent.NPC.RoleAttackAnimtorOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.RoleAttackAnimtorOption)obj;
			
			writer.WriteProperty("Self_Role", instance.Self_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			// AttackSound depends on ES3UserType_AudioClipData.Instance, so the AudioClipData
			// serializer has to be constructed before an object of this type is written or read.
			writer.WriteProperty("AttackSound", instance.AttackSound, ES3UserType_AudioClipData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.RoleAttackAnimtorOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Self_Role":
						instance.Self_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "AttackSound":
						instance.AttackSound = reader.Read<AudioClipData>(ES3UserType_AudioClipData.Instance);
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
			// The returned object holds constructor values for any field whose name did not appear
			// in the data, and stored values for the rest.
			var instance = new GamePlayEvent.NPC.RoleAttackAnimtorOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_RoleAttackAnimtorOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_RoleAttackAnimtorOptionArray() : base(typeof(GamePlayEvent.NPC.RoleAttackAnimtorOption[]), ES3UserType_GamePlayEvent_NPC_RoleAttackAnimtorOption.Instance)
		{
			Instance = this;
		}
	}
}
