/*
 * Serializes GamePlayEvent.NPC.RoleMoveByWayOption for Easy Save 3. WriteObject emits nine named
 * properties: the WayKey and _baseKey strings, the Target_Role TargetData, the IsTimePass,
 * IsSetSpeed, IsTargetNoBreak and IsUnBlock flags, the MoveSpeed float, and the ConfigOpts list.
 * ReadObject matches ten names, the nine written plus Opts, and skips any other. Unlike the scalar
 * fields, the two lists are resolved through the library's type lookup rather than a fixed
 * serializer instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("WayKey", "Target_Role", "IsTimePass", "IsSetSpeed", "MoveSpeed", "IsTargetNoBreak", "IsUnBlock", "ConfigOpts", "_baseKey", "Opts")]
	public class ES3UserType_GamePlayEvent_NPC_RoleMoveByWayOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_NPC_RoleMoveByWayOption() : base(typeof(GamePlayEvent.NPC.RoleMoveByWayOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.RoleMoveByWayOption)obj;
			
			writer.WriteProperty("WayKey", instance.WayKey, ES3Type_string.Instance);
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("IsTimePass", instance.IsTimePass, ES3Type_bool.Instance);
			writer.WriteProperty("IsSetSpeed", instance.IsSetSpeed, ES3Type_bool.Instance);
			// MoveSpeed is stored whatever IsSetSpeed holds, so the two values round-trip
			// independently.
			writer.WriteProperty("MoveSpeed", instance.MoveSpeed, ES3Type_float.Instance);
			writer.WriteProperty("IsTargetNoBreak", instance.IsTargetNoBreak, ES3Type_bool.Instance);
			writer.WriteProperty("IsUnBlock", instance.IsUnBlock, ES3Type_bool.Instance);
			// ConfigOpts has no dedicated static serializer, so ES3TypeMgr.GetES3Type looks one up
			// for List<GamePlayEvent.BaseOption> on every write.
			writer.WriteProperty("ConfigOpts", instance.ConfigOpts, ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.RoleMoveByWayOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "WayKey":
						instance.WayKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "IsTimePass":
						instance.IsTimePass = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsSetSpeed":
						instance.IsSetSpeed = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "MoveSpeed":
						instance.MoveSpeed = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "IsTargetNoBreak":
						instance.IsTargetNoBreak = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsUnBlock":
						instance.IsUnBlock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ConfigOpts":
						// No serializer is passed here. The generic Read picks one from the
						// List<GamePlayEvent.BaseOption> type argument, the same type used when
						// writing.
						instance.ConfigOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Opts":
						// Opts is assigned whenever an entry named Opts is present in the stream,
						// using the type lookup for List<GamePlayEvent.IOptionFunction>.
						instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.NPC.RoleMoveByWayOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_RoleMoveByWayOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_RoleMoveByWayOptionArray() : base(typeof(GamePlayEvent.NPC.RoleMoveByWayOption[]), ES3UserType_GamePlayEvent_NPC_RoleMoveByWayOption.Instance)
		{
			Instance = this;
		}
	}
}
