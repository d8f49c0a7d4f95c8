/*
 * Saves and loads GamePlayEvent.TriggerEvent objects for Easy Save 3. The data covers trigger-type
 * enums, a distance, stage-point settings, ending and module keys, and lists of checks and
 * options. Scalar fields use fixed serializers such as ES3Type_enum, ES3Type_int and
 * ES3Type_float. When writing, list fields get their serializer from ES3TypeMgr by the full list
 * type. When reading, the reader resolves list types from the generic argument of Read. ReadObject
 * dispatches on each stored name, so order in the data is free and unknown names are skipped. The
 * array type wraps this serializer through its static Instance, which must already be set when
 * that array type is constructed.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	/// <summary>
	/// Each name here needs a matching string in the switch of ReadObject, or that property is
	/// skipped on load.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Type", "NpcTriggerType", "BattleTriggerType", "Distance", "IsContinued", "CheckStagePointRange", "StagePointChangeType", "StagePointChangeValue", "EndingKey", "IsNoAssignModule", "IsDeathFail", "ModuleKey", "ConfigChecks", "ConfigFuncs", "Checks", "Funcs")]
	public class ES3UserType_GamePlayEvent_TriggerEvent : ES3ObjectType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// Priority is set to 1 here, as in the other user type serializers in this set.
		/// </summary>
		public ES3UserType_GamePlayEvent_TriggerEvent() : base(typeof(GamePlayEvent.TriggerEvent)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.TriggerEvent)obj;
			
			// Three enum fields share ES3Type_enum. Their distinct enum types are named only when
			// reading, through the generic argument of each Read call.
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("NpcTriggerType", instance.NpcTriggerType, ES3Type_enum.Instance);
			writer.WriteProperty("BattleTriggerType", instance.BattleTriggerType, ES3Type_enum.Instance);
			writer.WriteProperty("Distance", instance.Distance, ES3Type_float.Instance);
			writer.WriteProperty("IsContinued", instance.IsContinued, ES3Type_bool.Instance);
			writer.WriteProperty("CheckStagePointRange", instance.CheckStagePointRange, ES3Type_bool.Instance);
			writer.WriteProperty("StagePointChangeType", instance.StagePointChangeType, ES3Type_enum.Instance);
			// StagePointChangeValue is a plain Int32 paired with the enum StagePointChangeType
			// just above. Nothing here checks that the two agree.
			writer.WriteProperty("StagePointChangeValue", instance.StagePointChangeValue, ES3Type_int.Instance);
			writer.WriteProperty("EndingKey", instance.EndingKey, ES3Type_string.Instance);
			writer.WriteProperty("IsNoAssignModule", instance.IsNoAssignModule, ES3Type_bool.Instance);
			writer.WriteProperty("IsDeathFail", instance.IsDeathFail, ES3Type_bool.Instance);
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			// The serializers for List<BaseBranchCheck> and List<BaseOption> are looked up from
			// ES3TypeMgr on every write, by their exact closed list types.
			writer.WriteProperty("ConfigChecks", instance.ConfigChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::BaseBranchCheck>)));
			writer.WriteProperty("ConfigFuncs", instance.ConfigFuncs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TriggerEvent)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Type":
						instance.Type = reader.Read<GamePlayEvent.TriggerEvent.ETriggerType>(ES3Type_enum.Instance);
						break;
					case "NpcTriggerType":
						instance.NpcTriggerType = reader.Read<GamePlayEvent.TriggerEvent.ENpcTriggerType>(ES3Type_enum.Instance);
						break;
					case "BattleTriggerType":
						// Unlike the two enums above, which are nested in TriggerEvent,
						// BattleTriggerType is read as EGameEvent_BattleTrigger.
						// StagePointChangeType below is read as MoneyCheck.EType.
						instance.BattleTriggerType = reader.Read<EGameEvent_BattleTrigger>(ES3Type_enum.Instance);
						break;
					case "Distance":
						instance.Distance = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "IsContinued":
						instance.IsContinued = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CheckStagePointRange":
						instance.CheckStagePointRange = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "StagePointChangeType":
						instance.StagePointChangeType = reader.Read<MoneyCheck.EType>(ES3Type_enum.Instance);
						break;
					case "StagePointChangeValue":
						instance.StagePointChangeValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "EndingKey":
						instance.EndingKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsNoAssignModule":
						instance.IsNoAssignModule = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsDeathFail":
						instance.IsDeathFail = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ConfigChecks":
						// No ES3Type is passed for list reads, so the reader picks the serializer
						// from the generic list type. A list missing from the data leaves the
						// field as the constructor set it.
						instance.ConfigChecks = reader.Read<System.Collections.Generic.List<global::BaseBranchCheck>>();
						break;
					case "ConfigFuncs":
						instance.ConfigFuncs = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "Checks":
						// Checks and Funcs are lists of interface types, IBranchCheck and
						// IOptionFunction. They are assigned only when the data has a property
						// with these exact names.
						instance.Checks = reader.Read<System.Collections.Generic.List<global::IBranchCheck>>();
						break;
					case "Funcs":
						instance.Funcs = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
						break;
					// Skip consumes the value of any other name, so data with extra properties
					// still loads the known fields.
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Creates a default TriggerEvent and fills it through the overload above, so the
		/// constructor's values remain for any property the data lacks.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.TriggerEvent();
			this.ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_TriggerEventArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element serializer's Instance at construction time, which gives null if that
		/// serializer was not built first.
		/// </summary>
		public ES3UserType_GamePlayEvent_TriggerEventArray() : base(typeof(GamePlayEvent.TriggerEvent[]), ES3UserType_GamePlayEvent_TriggerEvent.Instance)
		{
			Instance = this;
		}
	}
}
