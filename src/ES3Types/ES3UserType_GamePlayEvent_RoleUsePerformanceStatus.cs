/*
 * Writes and reads a RoleUsePerformanceStatus through Easy Save 3: a status key, a target role,
 * four flags, two enums from different namespaces, a list of config options and _baseKey.
 * WriteObject covers those ten properties. ReadObject also recognises an eleventh name, Opts, and
 * assigns it when the data contains it. Every read is keyed by name, so the order of saved
 * properties is irrelevant. An array serializer wraps this type's static Instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"StatusKey", "Target_Role", "IsUse", "IsUnBlock", "IsForce", "IsMove", "MoveType", "HideModel", "ConfigOpts", "_baseKey", "Opts"})]
	public class ES3UserType_GamePlayEvent_RoleUsePerformanceStatus : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_RoleUsePerformanceStatus() : base(typeof(GamePlayEvent.RoleUsePerformanceStatus))
		{ 
			Instance = this; 
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.RoleUsePerformanceStatus)obj;
			
			writer.WriteProperty("StatusKey", instance.StatusKey, ES3Type_string.Instance);
			// The target role goes through the TargetData serializer's static Instance, so that
			// serializer must be constructed before the first save.
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("IsUse", instance.IsUse, ES3Type_bool.Instance);
			writer.WriteProperty("IsUnBlock", instance.IsUnBlock, ES3Type_bool.Instance);
			writer.WriteProperty("IsForce", instance.IsForce, ES3Type_bool.Instance);
			writer.WriteProperty("IsMove", instance.IsMove, ES3Type_bool.Instance);
			// MoveType and HideModel belong to unrelated enum types, yet both use the one shared
			// enum serializer. Each read supplies its own enum type as the generic argument.
			writer.WriteProperty("MoveType", instance.MoveType, ES3Type_enum.Instance);
			writer.WriteProperty("HideModel", instance.HideModel, ES3Type_enum.Instance);
			// ConfigOpts is a List<BaseOption> whose serializer ES3TypeMgr looks up from the
			// runtime type on every write.
			writer.WriteProperty("ConfigOpts", instance.ConfigOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.RoleUsePerformanceStatus)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "StatusKey":
						instance.StatusKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "IsUse":
						instance.IsUse = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsUnBlock":
						instance.IsUnBlock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsForce":
						instance.IsForce = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsMove":
						instance.IsMove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "MoveType":
						// The global:: prefix ties ERoleMoveType to the root namespace rather than
						// to any ERoleMoveType that might be reachable from ES3Types.
						instance.MoveType = reader.Read<global::ERoleMoveType>(ES3Type_enum.Instance);
						break;
					case "HideModel":
						instance.HideModel = reader.Read<MOD.ERecord>(ES3Type_enum.Instance);
						break;
					case "ConfigOpts":
						instance.ConfigOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Opts has no WriteProperty call in WriteObject, so this case assigns only
					// when the incoming data already holds an Opts entry. Otherwise the field
					// keeps its current value.
					case "Opts":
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
			var instance = new GamePlayEvent.RoleUsePerformanceStatus();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_RoleUsePerformanceStatusArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_RoleUsePerformanceStatusArray() : base(typeof(GamePlayEvent.RoleUsePerformanceStatus[]), ES3UserType_GamePlayEvent_RoleUsePerformanceStatus.Instance)
		{
			Instance = this;
		}
	}
}
