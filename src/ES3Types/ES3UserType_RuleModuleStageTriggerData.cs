/*
 * An Easy Save 3 type that saves a RuleModuleStageTriggerData as ten named properties and loads
 * them back onto a new or existing instance. WriteObject writes each field under a fixed key with
 * a fixed serializer. ReadObject walks whatever keys the stored object holds and assigns the
 * matching fields, so stored properties may be missing or in any order. The array type below reads
 * this type's shared Instance when it is constructed, so this type has to be constructed first.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Preserve stops Unity's managed code stripping from removing this type.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsDefaultStage", "StageKey", "TriggerType", "TriggerActionCost", "CanClear", "TriggerLimitCount", "TriggerLoc", "Checks", "Opts", "_baseKey")]
	public class ES3UserType_RuleModuleStageTriggerData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// Each construction replaces the static Instance, so other types that read Instance get
		/// the most recently created object.
		/// </summary>
		public ES3UserType_RuleModuleStageTriggerData() : base(typeof(global::RuleModuleStageTriggerData)){Instance = this; priority = 1;}


		/// <summary>
		/// Each key written here must match a case label in ReadObject exactly. A key renamed on
		/// only one side is skipped on load without an error.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (global::RuleModuleStageTriggerData)obj;
            
			writer.WriteProperty("IsDefaultStage", instance.IsDefaultStage, ES3Type_bool.Instance);
			writer.WriteProperty("StageKey", instance.StageKey, ES3Type_string.Instance);
			writer.WriteProperty("TriggerType", instance.TriggerType, ES3Type_enum.Instance);
			writer.WriteProperty("TriggerActionCost", instance.TriggerActionCost, ES3Type_int.Instance);
			writer.WriteProperty("CanClear", instance.CanClear, ES3Type_bool.Instance);
			writer.WriteProperty("TriggerLimitCount", instance.TriggerLimitCount, ES3Type_int.Instance);
			writer.WriteProperty("TriggerLoc", instance.TriggerLoc, ES3UserType_LocalizationKeyData.Instance);
			// List types have no fixed serializer in this class, so the type manager resolves one
			// on every write. The matching read calls Read with no serializer and lets the reader
			// resolve the type.
			writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::BaseBranchCheck>)));
			writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		/// <summary>
		/// Fills an existing object. A property missing from the stored data leaves its field
		/// unchanged, and properties can arrive in any order.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (global::RuleModuleStageTriggerData)obj;
            
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsDefaultStage":
						instance.IsDefaultStage = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "StageKey":
						instance.StageKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "TriggerType":
						instance.TriggerType = reader.Read<global::EActionCostTriggerType>(ES3Type_enum.Instance);
						break;
					case "TriggerActionCost":
						instance.TriggerActionCost = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CanClear":
						instance.CanClear = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TriggerLimitCount":
						instance.TriggerLimitCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TriggerLoc":
						instance.TriggerLoc = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Checks":
						instance.Checks = reader.Read<System.Collections.Generic.List<global::BaseBranchCheck>>();
						break;
					case "Opts":
						instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Any key with no case here is skipped, so the remaining properties still
					// load.
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Creates the object with its parameterless constructor and then fills it through the
		/// overload above, so any field that was not stored keeps the constructor's default.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::RuleModuleStageTriggerData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_RuleModuleStageTriggerDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This reads the element type's static Instance, so the element type must already be
		/// constructed or null is passed.
		/// </summary>
		public ES3UserType_RuleModuleStageTriggerDataArray() : base(typeof(global::RuleModuleStageTriggerData[]), ES3UserType_RuleModuleStageTriggerData.Instance)
		{
			Instance = this;
		}
	}
}
