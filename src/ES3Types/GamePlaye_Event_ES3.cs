/*
 * Serializes and deserializes nine event option classes from GamePlayEvent.ModuleGamePlay with
 * Easy Save 3. Each class gets an ES3ObjectType subclass, paired with an ES3ArrayType subclass for
 * arrays of that class. Each object type publishes itself through a static Instance field in its
 * constructor, and the paired array type reads that field when it is built, so the element type
 * must be constructed first. Writing emits the listed members as named properties in a fixed
 * order. Reading walks whatever names the stored data holds, assigns the ones it knows and skips
 * the rest.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using System;
using UnityEngine.Scripting;
using ES3Types;
using GamePlayEvent;

#pragma warning disable
namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's managed code stripping from removing this class.
	/// ES3PropertiesAttribute names the same two members that WriteObject writes and ReadObject
	/// recognises, so a new member has to be added in all three places.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Title", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_ModuleGamePlay_ClearAvgShowContent : ES3ObjectType
	{
		// Stays null until the constructor below runs. After that it holds the last instance
		// constructed, and the array type below hands it on as its element serializer.
		public static ES3Type Instance = null;

		// Passes the serialized class to the base and stores this object in Instance. Constructing
		// a second object of this type therefore replaces the value that Instance holds.
		public ES3UserType_GamePlayEvent_ModuleGamePlay_ClearAvgShowContent() : base(typeof(GamePlayEvent.ModuleGamePlay.ClearAvgShowContent)){ Instance = this; priority = 1;}

		// The Title value is formatted by the LocalizationKeyData serializer, so the layout of
		// that nested property is decided there, not here.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// A direct cast with no null or type check, so an object of any other class throws
			// InvalidCastException before anything is written.
			var instance = (GamePlayEvent.ModuleGamePlay.ClearAvgShowContent)obj;
			
			// Each property is written under the same string that the matching case in ReadObject
			// tests. Renaming one side only would make that value unreadable and skipped on load.
			writer.WriteProperty("Title", instance.Title, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		// Fills an existing object from the properties in the order they appear in the data, not
		// in the order WriteObject used. For example, data holding "_baseKey" then "Title" assigns
		// both, while data holding only "Title" leaves _baseKey at the value the object already
		// had.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.ModuleGamePlay.ClearAvgShowContent)obj;
			foreach(string propertyName in reader.Properties)
			{
				// The case labels are exact, case-sensitive string matches, so "title" would fall
				// through to the default branch.
				switch(propertyName)
				{
					
					case "Title":
						instance.Title = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skip discards the value of an unrecognised property so the loop can move
						// on to the next name. This lets data that still holds a removed member
						// load without error.
						reader.Skip();
						break;
				}
			}
		}

		// Creates the object with its parameterless constructor and hands it to the overload
		// above. Any property missing from the data keeps the value set by the constructor or a
		// field initialiser.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.ModuleGamePlay.ClearAvgShowContent();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Serializes arrays of ClearAvgShowContent by delegating each element to the element
	/// serializer it receives at construction.
	/// </summary>
	public class ES3UserType_GamePlayEvent_ModuleGamePlay_ClearAvgShowContentArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ClearAvgShowContent's Instance at this moment. If the element type has not been
		/// constructed yet, null is passed as the element serializer.
		/// </summary>
		public ES3UserType_GamePlayEvent_ModuleGamePlay_ClearAvgShowContentArray() : base(typeof(GamePlayEvent.ModuleGamePlay.ClearAvgShowContent[]), ES3UserType_GamePlayEvent_ModuleGamePlay_ClearAvgShowContent.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// Same pattern as above, for a class with an Index integer and _baseKey.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Index", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_ModuleGamePlay_CompleteTutorialOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_ModuleGamePlay_CompleteTutorialOption() : base(typeof(GamePlayEvent.ModuleGamePlay.CompleteTutorialOption)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.ModuleGamePlay.CompleteTutorialOption)obj;
			
			// Index is stored as a plain int through ES3Type_int, so any value in the Int32 range
			// round-trips unchanged.
			writer.WriteProperty("Index", instance.Index, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.ModuleGamePlay.CompleteTutorialOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Index":
						// The generic argument Int32 matches the ES3Type_int serializer used when
						// writing.
						instance.Index = reader.Read<System.Int32>(ES3Type_int.Instance);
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

		// Builds a fresh CompleteTutorialOption, so an absent Index stays at whatever the class
		// initialises it to, which is 0 if it has no initialiser.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.ModuleGamePlay.CompleteTutorialOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_ModuleGamePlay_CompleteTutorialOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the CompleteTutorialOption serializer as it stands when this constructor runs.
		/// </summary>
		public ES3UserType_GamePlayEvent_ModuleGamePlay_CompleteTutorialOptionArray() : base(typeof(GamePlayEvent.ModuleGamePlay.CompleteTutorialOption[]), ES3UserType_GamePlayEvent_ModuleGamePlay_CompleteTutorialOption.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// Serializes a class whose only persisted member is _baseKey.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "_baseKey" })]
	public class ES3UserType_GamePlayEvent_ModuleGamePlay_FreshRuleModuleMeshMapOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_ModuleGamePlay_FreshRuleModuleMeshMapOption() : base(typeof(GamePlayEvent.ModuleGamePlay.FreshRuleModuleMeshMapOption)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.ModuleGamePlay.FreshRuleModuleMeshMapOption)obj;
			
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		// Only "_baseKey" is recognised here; every other property name in the data is skipped.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.ModuleGamePlay.FreshRuleModuleMeshMapOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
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
			var instance = new GamePlayEvent.ModuleGamePlay.FreshRuleModuleMeshMapOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_ModuleGamePlay_FreshRuleModuleMeshMapOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Element serializer comes from FreshRuleModuleMeshMapOption.Instance, which must already
		/// be set.
		/// </summary>
		public ES3UserType_GamePlayEvent_ModuleGamePlay_FreshRuleModuleMeshMapOptionArray() : base(typeof(GamePlayEvent.ModuleGamePlay.FreshRuleModuleMeshMapOption[]), ES3UserType_GamePlayEvent_ModuleGamePlay_FreshRuleModuleMeshMapOption.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// The attribute lists five names, including Opts, which ReadObject accepts alongside the four
	/// members written below.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "RoomKey", "ConfigOpts", "BackToCurSelect", "_baseKey", "Opts" })]
	public class ES3UserType_GamePlayEvent_ModuleGamePlay_LookAtRuleModuleMapNode : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_ModuleGamePlay_LookAtRuleModuleMapNode() : base(typeof(GamePlayEvent.ModuleGamePlay.LookAtRuleModuleMapNode)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.ModuleGamePlay.LookAtRuleModuleMapNode)obj;
			
			writer.WriteProperty("RoomKey", instance.RoomKey, ES3Type_string.Instance);
			// The list serializer is looked up through ES3TypeMgr on every write rather than held
			// in a static field. The element type is BaseOption, so each element's own type
			// decides how it is stored.
			writer.WriteProperty("ConfigOpts", instance.ConfigOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			// BackToCurSelect is a bool written through ES3Type_bool.
			writer.WriteProperty("BackToCurSelect", instance.BackToCurSelect, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.ModuleGamePlay.LookAtRuleModuleMapNode)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RoomKey":
						instance.RoomKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ConfigOpts":
						// Called without a serializer argument, so the reader resolves one from
						// the List<BaseOption> type argument.
						instance.ConfigOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "BackToCurSelect":
						instance.BackToCurSelect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Fills Opts with a List<IOptionFunction> whenever the stored data contains an
					// "Opts" entry.
					case "Opts":
						instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// A fresh LookAtRuleModuleMapNode is created first, so ConfigOpts and Opts stay at their
		// initial values when the data lacks those entries.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.ModuleGamePlay.LookAtRuleModuleMapNode();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_ModuleGamePlay_LookAtRuleModuleMapNodeArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on LookAtRuleModuleMapNode.Instance having been assigned before this runs.
		/// </summary>
		public ES3UserType_GamePlayEvent_ModuleGamePlay_LookAtRuleModuleMapNodeArray() : base(typeof(GamePlayEvent.ModuleGamePlay.LookAtRuleModuleMapNode[]), ES3UserType_GamePlayEvent_ModuleGamePlay_LookAtRuleModuleMapNode.Instance)
		{
			Instance = this;
		}
	}

	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "_baseKey" })]
	public class ES3UserType_GamePlayEvent_ModuleGamePlay_OpenMeshMapPanelOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_ModuleGamePlay_OpenMeshMapPanelOption() : base(typeof(GamePlayEvent.ModuleGamePlay.OpenMeshMapPanelOption)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.ModuleGamePlay.OpenMeshMapPanelOption)obj;
			
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.ModuleGamePlay.OpenMeshMapPanelOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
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
			var instance = new GamePlayEvent.ModuleGamePlay.OpenMeshMapPanelOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_ModuleGamePlay_OpenMeshMapPanelOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_ModuleGamePlay_OpenMeshMapPanelOptionArray() : base(typeof(GamePlayEvent.ModuleGamePlay.OpenMeshMapPanelOption[]), ES3UserType_GamePlayEvent_ModuleGamePlay_OpenMeshMapPanelOption.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// Persists nine members of RuleModuleIntegrationOption, mixing nested serializers, four lists
	/// and scalar values.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Target_Role", "CustomTitle", "ConfigKey", "ConfigKeys", "AttrChangeDatas", "ItemIds", "BuffList", "IsRemove", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_ModuleGamePlay_RuleModuleIntegrationOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_ModuleGamePlay_RuleModuleIntegrationOption() : base(typeof(GamePlayEvent.ModuleGamePlay.RuleModuleIntegrationOption)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.ModuleGamePlay.RuleModuleIntegrationOption)obj;
			
			// Target_Role and CustomTitle go through the TargetData and LocalizationKeyData
			// serializers, so their nested layout is defined by those types.
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("CustomTitle", instance.CustomTitle, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("ConfigKey", instance.ConfigKey, ES3Type_string.Instance);
			// Each list's serializer is looked up by its closed generic type. ItemIds and BuffList
			// both use List<Int32>, so they resolve through the same lookup.
			writer.WriteProperty("ConfigKeys", instance.ConfigKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			// AttrChangeDatas holds MOD.ChangeAttrData elements, and each element is written by
			// whatever serializer ES3TypeMgr returns for that list type.
			writer.WriteProperty("AttrChangeDatas", instance.AttrChangeDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ChangeAttrData>)));
			writer.WriteProperty("ItemIds", instance.ItemIds, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("BuffList", instance.BuffList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.ModuleGamePlay.RuleModuleIntegrationOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// The cases mirror the write order, but matching is by name, so reordering the
					// writes above does not affect loading.
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "CustomTitle":
						instance.CustomTitle = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "ConfigKey":
						instance.ConfigKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ConfigKeys":
						instance.ConfigKeys = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "AttrChangeDatas":
						// Like the other lists in this class, this read passes no serializer and
						// relies on the type argument for resolution.
						instance.AttrChangeDatas = reader.Read<System.Collections.Generic.List<MOD.ChangeAttrData>>();
						break;
					case "ItemIds":
						instance.ItemIds = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "BuffList":
						instance.BuffList = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					// IsRemove defaults to false on a fresh instance when the data has no such
					// entry, because it is a bool.
					case "IsRemove":
						instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
			var instance = new GamePlayEvent.ModuleGamePlay.RuleModuleIntegrationOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_ModuleGamePlay_RuleModuleIntegrationOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the RuleModuleIntegrationOption element serializer as it stands at construction.
		/// </summary>
		public ES3UserType_GamePlayEvent_ModuleGamePlay_RuleModuleIntegrationOptionArray() : base(typeof(GamePlayEvent.ModuleGamePlay.RuleModuleIntegrationOption[]), ES3UserType_GamePlayEvent_ModuleGamePlay_RuleModuleIntegrationOption.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// Persists a target, a list of scenario records and _baseKey.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Target", "Records", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_ModuleGamePlay_ScenarioConfigOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_ModuleGamePlay_ScenarioConfigOption() : base(typeof(GamePlayEvent.ModuleGamePlay.ScenarioConfigOption)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.ModuleGamePlay.ScenarioConfigOption)obj;
			
			writer.WriteProperty("Target", instance.Target, ES3UserType_GamePlayEvent_TargetData.Instance);
			// Records holds MOD.ScenarioConfig.ScenarioRecord elements, and its list serializer is
			// fetched from ES3TypeMgr on each write.
			writer.WriteProperty("Records", instance.Records, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ScenarioConfig.ScenarioRecord>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.ModuleGamePlay.ScenarioConfigOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target":
						// Reads the target with the same TargetData serializer used in
						// WriteObject, keeping both directions in one format.
						instance.Target = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Records":
						instance.Records = reader.Read<System.Collections.Generic.List<MOD.ScenarioConfig.ScenarioRecord>>();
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
			var instance = new GamePlayEvent.ModuleGamePlay.ScenarioConfigOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_ModuleGamePlay_ScenarioConfigOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs ScenarioConfigOption.Instance to be set before this array type is constructed.
		/// </summary>
		public ES3UserType_GamePlayEvent_ModuleGamePlay_ScenarioConfigOptionArray() : base(typeof(GamePlayEvent.ModuleGamePlay.ScenarioConfigOption[]), ES3UserType_GamePlayEvent_ModuleGamePlay_ScenarioConfigOption.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// The largest class here, with twelve persisted members: flags, two nested check objects,
	/// three enum lists, an int, a bool and a result list.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "EnableNormalDiceCheck", "DiceCheckOpt", "EnableCheckSelect", "CheckData", "UseDefaultSuccessConfig", "Attributes", "Skills", "ExtraAttrs", "SkipValue", "RandomSelect", "Results", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_ModuleGamePlay_SearchRuleModuleRoomOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_ModuleGamePlay_SearchRuleModuleRoomOption() : base(typeof(GamePlayEvent.ModuleGamePlay.SearchRuleModuleRoomOption)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.ModuleGamePlay.SearchRuleModuleRoomOption)obj;
			
			writer.WriteProperty("EnableNormalDiceCheck", instance.EnableNormalDiceCheck, ES3Type_bool.Instance);
			// DiceCheckOpt and CheckData are written whole through their own serializers,
			// regardless of the EnableNormalDiceCheck and EnableCheckSelect flags.
			writer.WriteProperty("DiceCheckOpt", instance.DiceCheckOpt, ES3UserType_GamePlayEvent_DiceCheckOption.Instance);
			writer.WriteProperty("EnableCheckSelect", instance.EnableCheckSelect, ES3Type_bool.Instance);
			writer.WriteProperty("CheckData", instance.CheckData, ES3UserType_CheckSelectOperationData.Instance);
			writer.WriteProperty("UseDefaultSuccessConfig", instance.UseDefaultSuccessConfig, ES3Type_bool.Instance);
			// Attributes, Skills and ExtraAttrs are lists of enum types, each resolved through
			// ES3TypeMgr by its full list type.
			writer.WriteProperty("Attributes", instance.Attributes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<EHeroAttribute>)));
			writer.WriteProperty("Skills", instance.Skills, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.EExploreSkill>)));
			writer.WriteProperty("ExtraAttrs", instance.ExtraAttrs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ERoleExtraAttribute>)));
			// SkipValue is an Int32 written through ES3Type_int.
			writer.WriteProperty("SkipValue", instance.SkipValue, ES3Type_int.Instance);
			writer.WriteProperty("RandomSelect", instance.RandomSelect, ES3Type_bool.Instance);
			// Results holds GamePlayEvent.Check.CheckOption elements, also resolved through
			// ES3TypeMgr.
			writer.WriteProperty("Results", instance.Results, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.Check.CheckOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.ModuleGamePlay.SearchRuleModuleRoomOption)obj;
			// Properties arrive in data order. Of the twelve names, any that are absent leave that
			// member untouched on the passed-in object.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "EnableNormalDiceCheck":
						instance.EnableNormalDiceCheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DiceCheckOpt":
						instance.DiceCheckOpt = reader.Read<GamePlayEvent.DiceCheckOption>(ES3UserType_GamePlayEvent_DiceCheckOption.Instance);
						break;
					case "EnableCheckSelect":
						instance.EnableCheckSelect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CheckData":
						instance.CheckData = reader.Read<CheckSelectOperationData>(ES3UserType_CheckSelectOperationData.Instance);
						break;
					case "UseDefaultSuccessConfig":
						instance.UseDefaultSuccessConfig = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Attributes":
						// The enum lists are read with only a type argument, matching the
						// ES3TypeMgr lookup used on write.
						instance.Attributes = reader.Read<System.Collections.Generic.List<EHeroAttribute>>();
						break;
					case "Skills":
						instance.Skills = reader.Read<System.Collections.Generic.List<GamePlayEvent.EExploreSkill>>();
						break;
					case "ExtraAttrs":
						instance.ExtraAttrs = reader.Read<System.Collections.Generic.List<ERoleExtraAttribute>>();
						break;
					case "SkipValue":
						instance.SkipValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "RandomSelect":
						instance.RandomSelect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Results":
						instance.Results = reader.Read<System.Collections.Generic.List<GamePlayEvent.Check.CheckOption>>();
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

		// A new SearchRuleModuleRoomOption is created first, so flags missing from the data keep
		// their constructor or initialiser values.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.ModuleGamePlay.SearchRuleModuleRoomOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_ModuleGamePlay_SearchRuleModuleRoomOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads SearchRuleModuleRoomOption.Instance at construction time, so ordering matters here
		/// as for every array type in the file.
		/// </summary>
		public ES3UserType_GamePlayEvent_ModuleGamePlay_SearchRuleModuleRoomOptionArray() : base(typeof(GamePlayEvent.ModuleGamePlay.SearchRuleModuleRoomOption[]), ES3UserType_GamePlayEvent_ModuleGamePlay_SearchRuleModuleRoomOption.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// Persists a target, two bool flags, a float Strength and _baseKey for SetBaseLightStenth.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Target", "IsAdd", "IsTemp", "Strength", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_ModuleGamePlay_SetBaseLightStenth : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_ModuleGamePlay_SetBaseLightStenth() : base(typeof(GamePlayEvent.ModuleGamePlay.SetBaseLightStenth)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.ModuleGamePlay.SetBaseLightStenth)obj;
			
			writer.WriteProperty("Target", instance.Target, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("IsAdd", instance.IsAdd, ES3Type_bool.Instance);
			writer.WriteProperty("IsTemp", instance.IsTemp, ES3Type_bool.Instance);
			// Strength is stored as a Single through ES3Type_float. A value such as 0.5f is
			// written and read back as the same float.
			writer.WriteProperty("Strength", instance.Strength, ES3Type_float.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.ModuleGamePlay.SetBaseLightStenth)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target":
						instance.Target = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "IsAdd":
						instance.IsAdd = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsTemp":
						instance.IsTemp = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Strength":
						// Reads Strength as System.Single so it matches the float serializer used
						// above.
						instance.Strength = reader.Read<System.Single>(ES3Type_float.Instance);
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

		// Fills a freshly constructed SetBaseLightStenth through the overload above and returns
		// it.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.ModuleGamePlay.SetBaseLightStenth();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_ModuleGamePlay_SetBaseLightStenthArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The last array type, built from SetBaseLightStenth.Instance. A null there at
		/// construction leaves this serializer with a null element serializer.
		/// </summary>
		public ES3UserType_GamePlayEvent_ModuleGamePlay_SetBaseLightStenthArray() : base(typeof(GamePlayEvent.ModuleGamePlay.SetBaseLightStenth[]), ES3UserType_GamePlayEvent_ModuleGamePlay_SetBaseLightStenth.Instance)
		{
			Instance = this;
		}
	}
}
