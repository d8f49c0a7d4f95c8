/*
 * Converts a set of game data classes to and from Easy Save 3 property streams. Each ES3ObjectType
 * subclass writes a fixed list of named fields in WriteObject and reads them back by name in
 * ReadObject. Each ES3ArrayType subclass saves arrays of one class by reusing that class's
 * serializer. Every type stores itself in a static Instance when it is constructed, and array
 * types and cross-type property writes read those Instance fields, so a serializer must be built
 * before anything that uses its Instance. Loading either fills an existing object or creates one
 * and then fills it, and property names no case handles are skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

#pragma warning disable 414, 162

namespace ES3Types
{
	/// <summary>
	/// Keeps Unity's code stripping from removing the class, because nothing in this file
	/// constructs it directly. The ES3PropertiesAttribute below lists the same keys that
	/// WriteObject writes and ReadObject matches.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(
		new string[] {
			"Id", 
			"SourceKey", 
			"CurLayer", 
			"EffectRounds", 
			"AudioRecordId", 
			"IsFirstRound", 
			"BuffRecords", 
		})]
	public class ES3UserType_BuffData : ES3ObjectType
	{
		// Holds the most recently constructed serializer. ES3UserType_BuffDataArray reads it in
		// its constructor, and until this constructor has run it is null.
		public static ES3Type Instance;
		
		// The base constructor registers BuffData as the handled type, and then this object is
		// published through Instance for other serializers to use.
		public ES3UserType_BuffData() : base(typeof(BuffData))
		{ 
			Instance = this;
			priority = 1;
		}

		// Writes seven fields under fixed keys. A key string here must equal its case label in
		// ReadObject: if "Id" were written as "ID", loading would skip it and Id would keep its
		// default.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// The cast throws InvalidCastException if anything other than a BuffData is passed in.
			var dataInstance = (BuffData)obj;
			
			writer.WriteProperty("Id", dataInstance.Id, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", dataInstance.SourceKey, ES3Type_string.Instance);
			writer.WriteProperty("CurLayer", dataInstance.CurLayer, ES3Type_int.Instance);
			writer.WriteProperty("EffectRounds", dataInstance.EffectRounds, ES3Type_int.Instance);
			writer.WriteProperty("AudioRecordId", dataInstance.AudioRecordId, ES3Type_string.Instance);
			writer.WriteProperty("IsFirstRound", dataInstance.IsFirstRound, ES3Type_bool.Instance);
			// The list serializer is fetched from the type manager on every write instead of being
			// cached in a field.
			writer.WriteProperty("BuffRecords", dataInstance.BuffRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MapRecordValue>)));
		}

		// Fills an existing BuffData. Names are matched one at a time in stream order, so the key
		// order in the file does not matter. A key missing from the save leaves its field
		// untouched, and a key that appears twice ends with the later value.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var dataInstance = (BuffData)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						dataInstance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SourceKey":
						dataInstance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "CurLayer":
						dataInstance.CurLayer = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "EffectRounds":
						dataInstance.EffectRounds = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "AudioRecordId":
						dataInstance.AudioRecordId = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsFirstRound":
						dataInstance.IsFirstRound = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "BuffRecords":
						// No ES3Type is passed, so the reader picks the serializer from the
						// generic argument List<MapRecordValue>.
						dataInstance.BuffRecords = reader.Read<System.Collections.Generic.List<MapRecordValue>>();
						break;
					default:
						// Skip consumes the value of an unrecognised key so the next iteration
						// starts at the following name. Older or newer saves with extra keys
						// therefore still load.
						reader.Skip();
						break;
				}
			}
		}

		// Used when no target object exists: a new BuffData is built with its parameterless
		// constructor and filled by the overload above. Any key absent from the save therefore
		// holds the constructor's default.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var dataInstance = new BuffData();
			ReadObject<T>(reader, dataInstance);
			return dataInstance;
		}
	}
	
	/// <summary>
	/// Same registration pattern as above, for BuffInfoCheck with five keys.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(
		new string[] {
			"Target", 
			"BuffId", 
			"LayerCount", 
			"Type", 
			"_key", 
		})]
	public class ES3UserType_BuffInfoCheck : ES3ObjectType
	{
		// Read by ES3UserType_BuffInfoCheckArray at construction, so it must be set before that
		// array type is created.
		public static ES3Type Instance;
		
		public ES3UserType_BuffInfoCheck() : base(typeof(BuffInfoCheck))
		{ 
			Instance = this;
			priority = 1;
		}

		// Target and BuffId are handed to other user types' Instance serializers, and those must
		// already be constructed when this write runs. Type goes through the shared enum
		// serializer.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var dataInstance = (BuffInfoCheck)obj;
			
			writer.WriteProperty("Target", dataInstance.Target, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("BuffId", dataInstance.BuffId, ES3UserType_MOD_NameToId.Instance);
			writer.WriteProperty("LayerCount", dataInstance.LayerCount, ES3Type_int.Instance);
			writer.WriteProperty("Type", dataInstance.Type, ES3Type_enum.Instance);
			// _key is accessed directly as a member here, unlike the _baseKey fields further down,
			// which go through WritePrivateField.
			writer.WriteProperty("_key", dataInstance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var dataInstance = (BuffInfoCheck)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target":
						// Both nested and namespaced user types are read through their own
						// Instance, mirroring the write side.
						dataInstance.Target = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "BuffId":
						dataInstance.BuffId = reader.Read<MOD.NameToId>(ES3UserType_MOD_NameToId.Instance);
						break;
					case "LayerCount":
						dataInstance.LayerCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Type":
						// The enum serializer is shared by all enums, and the concrete enum
						// MOD.EExitAndCompareType comes from the generic argument.
						dataInstance.Type = reader.Read<MOD.EExitAndCompareType>(ES3Type_enum.Instance);
						break;
					case "_key":
						dataInstance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// A fresh BuffInfoCheck is filled here, so a save without LayerCount leaves it at the
		// value new BuffInfoCheck() sets.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var dataInstance = new BuffInfoCheck();
			ReadObject<T>(reader, dataInstance);
			return dataInstance;
		}
	}
	
	/// <summary>
	/// Registers BuyItemData with three keys, whose case must match exactly: "itemId" and "Price"
	/// differ in capitalisation style.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(
		new string[] {
			"itemId", 
			"itemNum", 
			"Price", 
		})]
	public class ES3UserType_BuyItemData : ES3ObjectType
	{
		public static ES3Type Instance;
		
		public ES3UserType_BuyItemData() : base(typeof(BuyItemData))
		{ 
			Instance = this;
			priority = 1;
		}

		// Price is saved as a float, so a value such as 0.1 round-trips as its nearest
		// single-precision value rather than an exact decimal.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var dataInstance = (BuyItemData)obj;
			
			writer.WriteProperty("itemId", dataInstance.itemId, ES3Type_int.Instance);
			writer.WriteProperty("itemNum", dataInstance.itemNum, ES3Type_int.Instance);
			writer.WriteProperty("Price", dataInstance.Price, ES3Type_float.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var dataInstance = (BuyItemData)obj;
			// Keys are compared case-sensitively by the switch, so "ItemId" in a save would fall
			// through to Skip.
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "itemId":
						dataInstance.itemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "itemNum":
						dataInstance.itemNum = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Price":
						dataInstance.Price = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Example: a save holding only itemId 3 and itemNum 2 yields a BuyItemData with those two
		// values, while Price keeps the default from new BuyItemData().
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var dataInstance = new BuyItemData();
			ReadObject<T>(reader, dataInstance);
			return dataInstance;
		}
	}
	
	/// <summary>
	/// Registers the nested class RoomRecordData.CacheNpcData. The serializer's own name leaves out
	/// the outer class.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(
		new string[] {
			"RoleKey", 
			"RoleConfigId", 
			"Type", 
			"Relation", 
			"ModelRes", 
			"OverrideFight", 
			"OverrideModelName", 
		})]
	public class ES3UserType_CacheNpcData : ES3ObjectType
	{
		// Read by ES3UserType_CacheNpcDataArray when it is constructed.
		public static ES3Type Instance;
		
		public ES3UserType_CacheNpcData() : base(typeof(RoomRecordData.CacheNpcData))
		{ 
			Instance = this;
			priority = 1;
		}

		// Relation, ModelRes and OverrideFight are delegated to three other user types, whose
		// Instance fields must be set before a CacheNpcData is written or read.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var dataInstance = (RoomRecordData.CacheNpcData)obj;
			
			writer.WriteProperty("RoleKey", dataInstance.RoleKey, ES3Type_string.Instance);
			writer.WriteProperty("RoleConfigId", dataInstance.RoleConfigId, ES3Type_int.Instance);
			// The ENpcType value goes through the shared enum serializer, and reading recovers the
			// concrete enum from the generic argument.
			writer.WriteProperty("Type", dataInstance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("Relation", dataInstance.Relation, ES3UserType_RoleRelationData.Instance);
			writer.WriteProperty("ModelRes", dataInstance.ModelRes, ES3UserType_PrefabResoureReference.Instance);
			writer.WriteProperty("OverrideFight", dataInstance.OverrideFight, ES3UserType_GamePlayEvent_NPC_EnterFightOption.Instance);
			writer.WriteProperty("OverrideModelName", dataInstance.OverrideModelName, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var dataInstance = (RoomRecordData.CacheNpcData)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RoleKey":
						dataInstance.RoleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RoleConfigId":
						dataInstance.RoleConfigId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Type":
						dataInstance.Type = reader.Read<ENpcType>(ES3Type_enum.Instance);
						break;
					case "Relation":
						dataInstance.Relation = reader.Read<RoleRelationData>(ES3UserType_RoleRelationData.Instance);
						break;
					case "ModelRes":
						dataInstance.ModelRes = reader.Read<PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
						break;
					case "OverrideFight":
						// GamePlayEvent.NPC.EnterFightOption is a doubly nested type, and its
						// serializer name joins the outer names with underscores.
						dataInstance.OverrideFight = reader.Read<GamePlayEvent.NPC.EnterFightOption>(ES3UserType_GamePlayEvent_NPC_EnterFightOption.Instance);
						break;
					case "OverrideModelName":
						dataInstance.OverrideModelName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The nested type is created through its outer class name, the same way the base
			// constructor registered it.
			var dataInstance = new RoomRecordData.CacheNpcData();
			ReadObject<T>(reader, dataInstance);
			return dataInstance;
		}
	}
	
	/// <summary>
	/// Registers CGPrefabData, which mixes a reference field with a list field.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(
		new string[] {
			"Prefab", 
			"Opts", 
		})]
	public class ES3UserType_CGPrefabData : ES3ObjectType
	{
		public static ES3Type Instance;
		
		public ES3UserType_CGPrefabData() : base(typeof(CGPrefabData))
		{ 
			Instance = this;
			priority = 1;
		}

		// Prefab is written by reference, so the save records which UICGAnimElement is pointed to
		// instead of copying its contents. Opts is written by value through the list serializer.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var dataInstance = (CGPrefabData)obj;
			
			writer.WritePropertyByRef("Prefab", dataInstance.Prefab);
			writer.WriteProperty("Opts", dataInstance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var dataInstance = (CGPrefabData)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "Prefab":
						// No ES3Type is given, so the reader resolves the stored entry from the
						// generic argument UICGAnimElement.
						dataInstance.Prefab = reader.Read<UICGAnimElement>();
						break;
					
					case "Opts":
						dataInstance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Prefab and Opts both stay at their constructor defaults when the save lacks them.
			var dataInstance = new CGPrefabData();
			ReadObject<T>(reader, dataInstance);
			return dataInstance;
		}
	}
	
	/// <summary>
	/// Registers CGStoryData with five keys, one of them a reference field.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(
		new string[] {
			"Tex", 
			"TextureReference", 
			"Type", 
			"AnimTime", 
			"Opts", 
		})]
	public class ES3UserType_CGStoryData : ES3ObjectType
	{
		public static ES3Type Instance;
		
		public ES3UserType_CGStoryData() : base(typeof(CGStoryData))
		{ 
			Instance = this;
			priority = 1;
		}

		// Tex goes by reference and TextureReference through its own user type, so the two
		// texture-related fields are stored in different ways.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var dataInstance = (CGStoryData)obj;
			
			writer.WritePropertyByRef("Tex", dataInstance.Tex);
			writer.WriteProperty("TextureReference", dataInstance.TextureReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("Type", dataInstance.Type, ES3Type_enum.Instance);
			// AnimTime is stored with the float serializer, with single-precision rounding.
			writer.WriteProperty("AnimTime", dataInstance.AnimTime, ES3Type_float.Instance);
			writer.WriteProperty("Opts", dataInstance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var dataInstance = (CGStoryData)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "Tex":
						dataInstance.Tex = reader.Read<UnityEngine.Texture>(ES3Type_Texture.Instance);
						break;
					
					case "TextureReference":
						dataInstance.TextureReference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					
					case "Type":
						// CGStoryData.EType is a nested enum, and it is read through the same
						// shared enum serializer as every other enum here.
						dataInstance.Type = reader.Read<CGStoryData.EType>(ES3Type_enum.Instance);
						break;
					
					case "AnimTime":
						dataInstance.AnimTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					
					case "Opts":
						dataInstance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new CGStoryData is the starting point, so a save missing Opts leaves whatever
			// list, or null, its constructor provides.
			var dataInstance = new CGStoryData();
			ReadObject<T>(reader, dataInstance);
			return dataInstance;
		}
	}
	
	/// <summary>
	/// Save type for ChangeValueInitiativeOption. Only the seven fields written below round-trip
	/// through WriteObject and ReadObject.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(
		new string[] {
			"Attribute", 
			"ExtraAttribute", 
			"Skill", 
			"IsTemp", 
			"Value", 
			"IsTrackSource", 
			"_baseKey", 
		})]
	public class ES3UserType_ChangeValueInitiativeOption : ES3ObjectType
	{
		// Read by ES3UserType_ChangeValueInitiativeOptionArray in its constructor.
		public static ES3Type Instance;
		
		public ES3UserType_ChangeValueInitiativeOption() : base(typeof(ChangeValueInitiativeOption))
		{ 
			Instance = this;
			priority = 1;
		}

		// Three different enum types share the single ES3Type_enum serializer. The last key is
		// written by field name through WritePrivateField rather than through member access.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var dataInstance = (ChangeValueInitiativeOption)obj;
			
			writer.WriteProperty("Attribute", dataInstance.Attribute, ES3Type_enum.Instance);
			writer.WriteProperty("ExtraAttribute", dataInstance.ExtraAttribute, ES3Type_enum.Instance);
			writer.WriteProperty("Skill", dataInstance.Skill, ES3Type_enum.Instance);
			writer.WriteProperty("IsTemp", dataInstance.IsTemp, ES3Type_bool.Instance);
			// Value is written with the string serializer and read back as a string.
			writer.WriteProperty("Value", dataInstance.Value, ES3Type_string.Instance);
			writer.WriteProperty("IsTrackSource", dataInstance.IsTrackSource, ES3Type_bool.Instance);
			writer.WritePrivateField("_baseKey", dataInstance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var dataInstance = (ChangeValueInitiativeOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Attribute":
						dataInstance.Attribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "ExtraAttribute":
						dataInstance.ExtraAttribute = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "Skill":
						dataInstance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "IsTemp":
						dataInstance.IsTemp = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Value":
						dataInstance.Value = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsTrackSource":
						dataInstance.IsTrackSource = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						// The string "_baseKey" must be identical in WritePrivateField, in this
						// case label and in SetPrivateField, because the field is located by that
						// name. The value is read as a string from the generic argument.
						reader.SetPrivateField("_baseKey", reader.Read<System.String>(), dataInstance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Fields absent from the save, including _baseKey, keep what new
			// ChangeValueInitiativeOption() assigns.
			var dataInstance = new ChangeValueInitiativeOption();
			ReadObject<T>(reader, dataInstance);
			return dataInstance;
		}
	}
	
	/// <summary>
	/// Registers ChaptMapSaveRecord, whose only saved key is MapDatas.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(
		new string[] {
			"MapDatas", 
		})]
	public class ES3UserType_ChaptMapSaveRecord : ES3ObjectType
	{
		public static ES3Type Instance;
		
		public ES3UserType_ChaptMapSaveRecord() : base(typeof(ChaptMapSaveRecord))
		{ 
			Instance = this;
			priority = 1;
		}

		// The whole record reduces to one list, and its serializer is fetched from the type
		// manager on each write.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var dataInstance = (ChaptMapSaveRecord)obj;
			
			writer.WriteProperty("MapDatas", dataInstance.MapDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MapSaveData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var dataInstance = (ChaptMapSaveRecord)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "MapDatas":
						// The list serializer comes from the generic argument List<MapSaveData>,
						// matching the type the write side looked up.
						dataInstance.MapDatas = reader.Read<System.Collections.Generic.List<MapSaveData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A save with no MapDatas key returns a record whose MapDatas is whatever new
			// ChaptMapSaveRecord() sets.
			var dataInstance = new ChaptMapSaveRecord();
			ReadObject<T>(reader, dataInstance);
			return dataInstance;
		}
	}
	
	/// <summary>
	/// Registers CharacterCreationData with eight keys. The key spellings, such as
	/// HeadIconReferenece, are part of the saved format.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(
		new string[] {
			"Index", 
			"FormUGC", 
			"Name", 
			"RoleModelReference", 
			"RoleModelName", 
			"HeadIcon", 
			"HeadIconReferenece", 
			"EditorSheetKey", 
		})]
	public class ES3UserType_CharacterCreationData : ES3ObjectType
	{
		public static ES3Type Instance;
		
		public ES3UserType_CharacterCreationData() : base(typeof(CharacterCreationData))
		{ 
			Instance = this;
			priority = 1;
		}

		// RoleModelReference and HeadIconReferenece use the same reference user types as
		// CacheNpcData and CGStoryData. HeadIcon and HeadIconReferenece are saved separately.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var dataInstance = (CharacterCreationData)obj;
			
			writer.WriteProperty("Index", dataInstance.Index, ES3Type_int.Instance);
			writer.WriteProperty("FormUGC", dataInstance.FormUGC, ES3Type_bool.Instance);
			writer.WriteProperty("Name", dataInstance.Name, ES3Type_string.Instance);
			writer.WriteProperty("RoleModelReference", dataInstance.RoleModelReference, ES3UserType_PrefabResoureReference.Instance);
			writer.WriteProperty("RoleModelName", dataInstance.RoleModelName, ES3Type_string.Instance);
			writer.WriteProperty("HeadIcon", dataInstance.HeadIcon, ES3Type_string.Instance);
			// The key string and the member share the spelling HeadIconReferenece. If the key were
			// changed, existing saves would skip this field.
			writer.WriteProperty("HeadIconReferenece", dataInstance.HeadIconReferenece, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("EditorSheetKey", dataInstance.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var dataInstance = (CharacterCreationData)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Index":
						dataInstance.Index = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "FormUGC":
						dataInstance.FormUGC = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Name":
						dataInstance.Name = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RoleModelReference":
						// Goes through the same PrefabResoureReference serializer used for
						// CacheNpcData.ModelRes.
						dataInstance.RoleModelReference = reader.Read<PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
						break;
					case "RoleModelName":
						dataInstance.RoleModelName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "HeadIcon":
						dataInstance.HeadIcon = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "HeadIconReferenece":
						dataInstance.HeadIconReferenece = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "EditorSheetKey":
						dataInstance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Index defaults to whatever new CharacterCreationData() assigns when the save lacks
			// it.
			var dataInstance = new CharacterCreationData();
			ReadObject<T>(reader, dataInstance);
			return dataInstance;
		}
	}
	
	/// <summary>
	/// Registers ChatParamData, which has seven string keys.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(
		new string[] {
			"Key", 
			"Path", 
			"AppKey", 
			"OrganizeKey", 
			"Instruction0", 
			"Instruction1", 
			"EditorSheetKey", 
		})]
	public class ES3UserType_ChatParamData : ES3ObjectType
	{
		public static ES3Type Instance;
		
		public ES3UserType_ChatParamData() : base(typeof(ChatParamData))
		{ 
			Instance = this;
			priority = 1;
		}

		// Every field goes through ES3Type_string. Because keys are plain strings, a typo in one
		// compiles fine and only shows up as a skipped property on load.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var dataInstance = (ChatParamData)obj;
			
			writer.WriteProperty("Key", dataInstance.Key, ES3Type_string.Instance);
			writer.WriteProperty("Path", dataInstance.Path, ES3Type_string.Instance);
			writer.WriteProperty("AppKey", dataInstance.AppKey, ES3Type_string.Instance);
			writer.WriteProperty("OrganizeKey", dataInstance.OrganizeKey, ES3Type_string.Instance);
			writer.WriteProperty("Instruction0", dataInstance.Instruction0, ES3Type_string.Instance);
			writer.WriteProperty("Instruction1", dataInstance.Instruction1, ES3Type_string.Instance);
			// EditorSheetKey is also a key in CharacterCreationData, but keys are matched per
			// object, so the two never collide.
			writer.WriteProperty("EditorSheetKey", dataInstance.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var dataInstance = (ChatParamData)obj;
			// Each case reads one string, so this loop touches only strings and unknown keys are
			// skipped.
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Key":
						dataInstance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Path":
						dataInstance.Path = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "AppKey":
						dataInstance.AppKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "OrganizeKey":
						dataInstance.OrganizeKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Instruction0":
						dataInstance.Instruction0 = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Instruction1":
						dataInstance.Instruction1 = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "EditorSheetKey":
						dataInstance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Missing keys leave the strings at the defaults set by new ChatParamData().
			var dataInstance = new ChatParamData();
			ReadObject<T>(reader, dataInstance);
			return dataInstance;
		}
	}
	
	/// <summary>
	/// Registers the nested class TextParserConfig.CheckCommandBindData with three keys.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(
		new string[] {
			"Patterns", 
			"MatchType", 
			"MatchTypeName", 
		})]
	public class ES3UserType_CheckCommandBindData : ES3ObjectType
	{
		public static ES3Type Instance;
		
		public ES3UserType_CheckCommandBindData() : base(typeof(TextParserConfig.CheckCommandBindData))
		{ 
			Instance = this;
			priority = 1;
		}

		// Patterns is written through a List<string> serializer. MatchType is written through the
		// Game.TextParser.BaseCheckCommandConversion user type, and MatchTypeName as a separate
		// string.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var dataInstance = (TextParserConfig.CheckCommandBindData)obj;
			
			writer.WriteProperty("Patterns", dataInstance.Patterns, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("MatchType", dataInstance.MatchType, ES3UserType_Game_TextParser_BaseCheckCommandConversion.Instance);
			writer.WriteProperty("MatchTypeName", dataInstance.MatchTypeName, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var dataInstance = (TextParserConfig.CheckCommandBindData)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "Patterns":
						// The list of strings is resolved from the generic argument, with no
						// explicit serializer.
						dataInstance.Patterns = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					
					case "MatchType":
						// The shared user type for BaseCheckCommandConversion must be constructed
						// before this read, since its Instance is passed directly.
						dataInstance.MatchType = reader.Read<Game.TextParser.BaseCheckCommandConversion>(ES3UserType_Game_TextParser_BaseCheckCommandConversion.Instance);
						break;
					
					case "MatchTypeName":
						dataInstance.MatchTypeName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Built through its outer class name, matching the registration in the constructor.
			var dataInstance = new TextParserConfig.CheckCommandBindData();
			ReadObject<T>(reader, dataInstance);
			return dataInstance;
		}
	}
	
	/// <summary>
	/// Registers CheckInitiativeOption with three lists and one key written by field name.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(
		new string[] {
			"Checks", 
			"SucOpts", 
			"FailOpts", 
			"_baseKey", 
		})]
	public class ES3UserType_CheckInitiativeOption : ES3ObjectType
	{
		public static ES3Type Instance;
		
		public ES3UserType_CheckInitiativeOption() : base(typeof(CheckInitiativeOption))
		{ 
			Instance = this;
			priority = 1;
		}

		// SucOpts and FailOpts have the same list type, so both calls fetch the same serializer
		// from the type manager, each time separately.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var dataInstance = (CheckInitiativeOption)obj;
			
			writer.WriteProperty("Checks", dataInstance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseInitiativeSkillCheck>)));
			writer.WriteProperty("SucOpts", dataInstance.SucOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseInitiativeSkillOption>)));
			writer.WriteProperty("FailOpts", dataInstance.FailOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseInitiativeSkillOption>)));
			// Written by field name through reflection. The same string must appear in the case
			// label and in SetPrivateField below.
			writer.WritePrivateField("_baseKey", dataInstance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var dataInstance = (CheckInitiativeOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "Checks":
						// The element type is BaseInitiativeSkillCheck, and the reader picks the
						// serializer from the generic argument.
						dataInstance.Checks = reader.Read<System.Collections.Generic.List<BaseInitiativeSkillCheck>>();
						break;
					
					case "SucOpts":
						dataInstance.SucOpts = reader.Read<System.Collections.Generic.List<BaseInitiativeSkillOption>>();
						break;
					
					case "FailOpts":
						dataInstance.FailOpts = reader.Read<System.Collections.Generic.List<BaseInitiativeSkillOption>>();
						break;
					case "_baseKey":
						// The value is read as a string and assigned by field name.
						reader.SetPrivateField("_baseKey", reader.Read<System.String>(), dataInstance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Lists missing from the save keep what new CheckInitiativeOption() provides.
			var dataInstance = new CheckInitiativeOption();
			ReadObject<T>(reader, dataInstance);
			return dataInstance;
		}
	}
	
	/// <summary>
	/// Saves BuffData arrays element by element through ES3UserType_BuffData.
	/// </summary>
	public class ES3UserType_BuffDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_BuffData.Instance at this moment, so the element serializer must
		/// already exist, or null is stored as the element type.
		/// </summary>
		public ES3UserType_BuffDataArray() : base(typeof(BuffData[]), ES3UserType_BuffData.Instance)
		{
			Instance = this;
		}
	}
	
	public class ES3UserType_BuffInfoCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on ES3UserType_BuffInfoCheck having been constructed earlier.
		/// </summary>
		public ES3UserType_BuffInfoCheckArray() : base(typeof(BuffInfoCheck[]), ES3UserType_BuffInfoCheck.Instance)
		{
			Instance = this;
		}
	}
	
	public class ES3UserType_BuyItemDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Element handling comes from ES3UserType_BuyItemData.Instance, captured once here.
		/// </summary>
		public ES3UserType_BuyItemDataArray() : base(typeof(BuyItemData[]), ES3UserType_BuyItemData.Instance)
		{
			Instance = this;
		}
	}
	
	public class ES3UserType_CacheNpcDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Array of the nested RoomRecordData.CacheNpcData, using the element serializer captured
		/// at construction.
		/// </summary>
		public ES3UserType_CacheNpcDataArray() : base(typeof(RoomRecordData.CacheNpcData[]), ES3UserType_CacheNpcData.Instance)
		{
			Instance = this;
		}
	}
	
	public class ES3UserType_CGPrefabDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Each CGPrefabData element is written through the element serializer, including its
		/// by-reference Prefab.
		/// </summary>
		public ES3UserType_CGPrefabDataArray() : base(typeof(CGPrefabData[]), ES3UserType_CGPrefabData.Instance)
		{
			Instance = this;
		}
	}
	
	public class ES3UserType_CGStoryDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_CGStoryData.Instance, so construction order matters here as for the
		/// other array types.
		/// </summary>
		public ES3UserType_CGStoryDataArray() : base(typeof(CGStoryData[]), ES3UserType_CGStoryData.Instance)
		{
			Instance = this;
		}
	}
	
	public class ES3UserType_ChangeValueInitiativeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Elements are written through the element serializer, which includes its private _baseKey
		/// field.
		/// </summary>
		public ES3UserType_ChangeValueInitiativeOptionArray() : base(typeof(ChangeValueInitiativeOption[]), ES3UserType_ChangeValueInitiativeOption.Instance)
		{
			Instance = this;
		}
	}
	
	public class ES3UserType_ChaptMapSaveRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Wraps ChaptMapSaveRecord, whose elements each hold a list of MapSaveData.
		/// </summary>
		public ES3UserType_ChaptMapSaveRecordArray() : base(typeof(ChaptMapSaveRecord[]), ES3UserType_ChaptMapSaveRecord.Instance)
		{
			Instance = this;
		}
	}
	
	public class ES3UserType_CharacterCreationDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Requires ES3UserType_CharacterCreationData to exist before this constructor runs.
		/// </summary>
		public ES3UserType_CharacterCreationDataArray() : base(typeof(CharacterCreationData[]), ES3UserType_CharacterCreationData.Instance)
		{
			Instance = this;
		}
	}
	
	public class ES3UserType_ChatParamDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer, captured here, writes only strings.
		/// </summary>
		public ES3UserType_ChatParamDataArray() : base(typeof(ChatParamData[]), ES3UserType_ChatParamData.Instance)
		{
			Instance = this;
		}
	}
	
	public class ES3UserType_CheckCommandBindDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Array of the nested TextParserConfig.CheckCommandBindData, using its Instance from
		/// construction time.
		/// </summary>
		public ES3UserType_CheckCommandBindDataArray() : base(typeof(TextParserConfig.CheckCommandBindData[]), ES3UserType_CheckCommandBindData.Instance)
		{
			Instance = this;
		}
	}
	
	public class ES3UserType_CheckInitiativeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_CheckInitiativeOption.Instance, so that serializer must be built
		/// first.
		/// </summary>
		public ES3UserType_CheckInitiativeOptionArray() : base(typeof(CheckInitiativeOption[]), ES3UserType_CheckInitiativeOption.Instance)
		{
			Instance = this;
		}
	}
}
