/*
 * Converts a set of game data objects and Unity components to and from Easy Save 3 property
 * streams. Each data type gets two classes. The first is a serializer that writes named
 * properties, each with a chosen ES3Type, and reads them back by matching the same names in a
 * switch. The second is an array serializer built from the first one's static Instance. Object
 * serializers can also create a fresh instance and fill it through the same read path, while
 * component serializers only fill an object handed to them. Nested values are written either with
 * another serializer's static Instance or with one looked up through ES3TypeMgr, so any serializer
 * whose Instance is read must already have been constructed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;
using UnityEngine.Audio;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// PreserveAttribute asks Unity's managed code stripping to keep this class; the ES3Properties
	/// attribute lists the member names this serializer is declared to cover.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"ConfigChecks", "Texture", "Checks"})]
    public class ES3UserType_RoomTextureTriggerData : ES3ObjectType
	{
        // The constructor assigns this field, so it holds the most recently constructed serializer
        // and stays null until one is built; the array serializer below reads it.
        public static ES3Type Instance = null;

		// The base call binds this serializer to RoomTextureTriggerData; the body publishes the
		// shared Instance and sets the inherited priority to 1.
		public ES3UserType_RoomTextureTriggerData() : base(typeof(RoomTextureTriggerData)){ Instance = this; priority = 1;}

		
        // Each property is written as a name plus a value. The names must match the read switch's
        // cases character for character, or the saved values fall to the default branch on load
        // and are lost.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RoomTextureTriggerData)obj;
			// The list serializer is resolved through ES3TypeMgr on every write rather than taken
			// from a static Instance field.
			writer.WriteProperty("ConfigChecks", instance.ConfigChecks, ES3TypeMgr.GetES3Type(typeof(List<BaseBranchCheck>)));
			// This line depends on ES3UserType_TextureResourceReference.Instance having been
			// constructed before any RoomTextureTriggerData is saved.
			writer.WriteProperty("Texture", instance.Texture, ES3UserType_TextureResourceReference.Instance);
        }

        // Fills an object that already exists. Each property name found in the stream selects one
        // field to assign, and the names are handled in whatever order they were saved.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RoomTextureTriggerData)obj;
            // A field whose name never appears keeps the value it already had. If a name appears
            // twice, the field is assigned twice and the later value wins.
            foreach(var propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "ConfigChecks":
						instance.ConfigChecks = reader.Read<List<BaseBranchCheck>>();
						break;
					case "Texture":
						instance.Texture = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "Checks":
						instance.Checks = reader.Read<List<IBranchCheck>>();
						break;
                    // Names with no matching case, such as a renamed or removed field, end up here
                    // instead of raising an error.
                    default:
                        // Skip consumes the unmatched value, so the next pass of the loop reads
                        // the following property name rather than leftover data.
                        reader.Skip();
                        break;
                }
            }
        }

        // Used when there is no target object to fill. It builds a default RoomTextureTriggerData
        // and passes it to the filling overload above, so both read paths share one switch.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RoomTextureTriggerData();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	/// <summary>
	/// Serializes RoomTextureTriggerData[] by handing each element to the element serializer given
	/// to the base constructor.
	/// </summary>
	public class ES3UserType_RoomTextureTriggerDataArray : ES3ArrayType
	{
        public static ES3Type Instance = null;

		/// <summary>
		/// ES3UserType_RoomTextureTriggerData.Instance is read only once, here, so the element
		/// serializer must be constructed first; otherwise the base receives null.
		/// </summary>
		public ES3UserType_RoomTextureTriggerDataArray() : base(typeof(RoomTextureTriggerData[]), ES3UserType_RoomTextureTriggerData.Instance){Instance = this;}
	}




	/// <summary>
	/// Component serializer: unlike the object serializers in this namespace, it has no factory
	/// override, so reads only populate an RTECustomAnimConfig supplied by the base class.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"ConfigName", "PlayAnimName", "UseSpriteSortConfig", "serializationData"})]
    public class ES3UserType_RTECustomAnimConfig : ES3ComponentType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RTECustomAnimConfig() : base(typeof(RTECustomAnimConfig)){ Instance = this; priority = 1;}

		
        // Writes only the three plain fields, each with a fixed built-in serializer, so no
        // ES3TypeMgr lookup happens on this path.
        protected override void WriteComponent(object obj, ES3Writer writer)
        {
            var instance = (RTECustomAnimConfig)obj;
			writer.WriteProperty("ConfigName", instance.ConfigName, ES3Type_string.Instance);
			writer.WriteProperty("PlayAnimName", instance.PlayAnimName, ES3Type_string.Instance);
			writer.WriteProperty("UseSpriteSortConfig", instance.UseSpriteSortConfig, ES3Type_bool.Instance);
        }

        // Assigns straight onto the live component. If an entry is missing, that field of the
        // component keeps its current value.
        protected override void ReadComponent<T>(ES3Reader reader, object obj)
        {
            var instance = (RTECustomAnimConfig)obj;
            foreach(var propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "ConfigName":
						instance.ConfigName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "PlayAnimName":
						instance.PlayAnimName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// The flag is read as System.Boolean to match the bool serializer used on
					// write, so changing the field's type means changing both sides together.
					case "UseSpriteSortConfig":
						instance.UseSpriteSortConfig = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

	}

	/// <summary>
	/// Array serializer for RTECustomAnimConfig[]. It captures the component serializer's Instance
	/// when constructed, so that Instance must already be set.
	/// </summary>
	public class ES3UserType_RTECustomAnimConfigArray : ES3ArrayType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RTECustomAnimConfigArray() : base(typeof(RTECustomAnimConfig[]), ES3UserType_RTECustomAnimConfig.Instance){Instance = this;}
	}




	/// <summary>
	/// Component serializer for RTESceneTemplateConfig; its whole saved state is the single nested
	/// Data value.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Data", "sceneRoot", "artRoot", "cameraRoot", "pathRoot", "lightRoot", "volume", "serializationData"})]
    public class ES3UserType_RTESceneTemplateConfig : ES3ComponentType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RTESceneTemplateConfig() : base(typeof(RTESceneTemplateConfig)){ Instance = this; priority = 1;}

		
        protected override void WriteComponent(object obj, ES3Writer writer)
        {
            var instance = (RTESceneTemplateConfig)obj;
			// Data is delegated to ES3UserType_SceneTemplateData.Instance, so that nested
			// serializer's own property list decides what is actually stored.
			writer.WriteProperty("Data", instance.Data, ES3UserType_SceneTemplateData.Instance);
        }

        // Only a Data entry is recognised; anything else in the stream is skipped without touching
        // the component.
        protected override void ReadComponent<T>(ES3Reader reader, object obj)
        {
            var instance = (RTESceneTemplateConfig)obj;
            foreach(var propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "Data":
						// Reads with the same nested serializer used on write, which keeps both
						// sides agreeing on Data's layout.
						instance.Data = reader.Read<SceneTemplateData>(ES3UserType_SceneTemplateData.Instance);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

	}

	/// <summary>
	/// The element serializer is fixed when this array serializer is constructed; later changes to
	/// its Instance are not picked up.
	/// </summary>
	public class ES3UserType_RTESceneTemplateConfigArray : ES3ArrayType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RTESceneTemplateConfigArray() : base(typeof(RTESceneTemplateConfig[]), ES3UserType_RTESceneTemplateConfig.Instance){Instance = this;}
	}




	/// <summary>
	/// Component serializer that stores an RTE_AutoLoad's two string keys and nothing else.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"ModuleKey", "RoomKey", "serializationData"})]
    public class ES3UserType_RTE_AutoLoad : ES3ComponentType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RTE_AutoLoad() : base(typeof(RTE_AutoLoad)){ Instance = this; priority = 1;}

		
        // Both keys go through the built-in string serializer as they are; no default value is
        // substituted here.
        protected override void WriteComponent(object obj, ES3Writer writer)
        {
            var instance = (RTE_AutoLoad)obj;
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			writer.WriteProperty("RoomKey", instance.RoomKey, ES3Type_string.Instance);
        }

        // ModuleKey and RoomKey may appear in either order, because each name is matched on its
        // own as the loop reaches it.
        protected override void ReadComponent<T>(ES3Reader reader, object obj)
        {
            var instance = (RTE_AutoLoad)obj;
            foreach(var propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RoomKey":
						instance.RoomKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

	}

	/// <summary>
	/// Array form of the RTE_AutoLoad serializer, with each element handled by
	/// ES3UserType_RTE_AutoLoad.Instance.
	/// </summary>
	public class ES3UserType_RTE_AutoLoadArray : ES3ArrayType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RTE_AutoLoadArray() : base(typeof(RTE_AutoLoad[]), ES3UserType_RTE_AutoLoad.Instance){Instance = this;}
	}




	/// <summary>
	/// Object serializer for RTE_BuildTool that mixes plain fields with three settings types nested
	/// inside RTE_BuildTool.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"IsCustomLocalizationType", "LocalizationType", "CustomLocalizationType", "ModuleLocalization", "SheetLocalization", "ModuleVoice"})]
    public class ES3UserType_RTE_BuildTool : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RTE_BuildTool() : base(typeof(RTE_BuildTool)){ Instance = this; priority = 1;}

		
        // The flag and the two strings use fixed built-in serializers, while the three nested
        // settings objects are resolved by type.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RTE_BuildTool)obj;
			writer.WriteProperty("IsCustomLocalizationType", instance.IsCustomLocalizationType, ES3Type_bool.Instance);
			writer.WriteProperty("LocalizationType", instance.LocalizationType, ES3Type_string.Instance);
			writer.WriteProperty("CustomLocalizationType", instance.CustomLocalizationType, ES3Type_string.Instance);
			// GetES3Type looks the serializer up by type on each call, so these three lines depend
			// on no static Instance field in this namespace.
			writer.WriteProperty("ModuleLocalization", instance.ModuleLocalization, ES3TypeMgr.GetES3Type(typeof(RTE_BuildTool.AllModuleLocalization)));
			writer.WriteProperty("SheetLocalization", instance.SheetLocalization, ES3TypeMgr.GetES3Type(typeof(RTE_BuildTool.AllSheetLocalization)));
			writer.WriteProperty("ModuleVoice", instance.ModuleVoice, ES3TypeMgr.GetES3Type(typeof(RTE_BuildTool.AllModuleVoice)));
        }

        // Six names are recognised. The three nested settings objects are replaced whole by newly
        // read values instead of being merged into the existing ones.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RTE_BuildTool)obj;
            foreach(var propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "IsCustomLocalizationType":
						instance.IsCustomLocalizationType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "LocalizationType":
						instance.LocalizationType = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "CustomLocalizationType":
						instance.CustomLocalizationType = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ModuleLocalization":
						// No serializer is passed, so the reader picks one from the generic type
						// argument, matching the type-based lookup used on write.
						instance.ModuleLocalization = reader.Read<RTE_BuildTool.AllModuleLocalization>();
						break;
					case "SheetLocalization":
						instance.SheetLocalization = reader.Read<RTE_BuildTool.AllSheetLocalization>();
						break;
					case "ModuleVoice":
						instance.ModuleVoice = reader.Read<RTE_BuildTool.AllModuleVoice>();
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Creates an RTE_BuildTool with its parameterless constructor before filling it, so any
        // field whose entry is absent keeps the constructor's value.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RTE_BuildTool();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	/// <summary>
	/// Array serializer for RTE_BuildTool[]; it needs ES3UserType_RTE_BuildTool to have been
	/// constructed first.
	/// </summary>
	public class ES3UserType_RTE_BuildToolArray : ES3ArrayType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RTE_BuildToolArray() : base(typeof(RTE_BuildTool[]), ES3UserType_RTE_BuildTool.Instance){Instance = this;}
	}




	/// <summary>
	/// Serializes a room reference as a string key plus an integer branch number;
	/// ES3UserType_RTE_TestConfig also uses it for BornRoom.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"RoomKey", "Branch"})]
    public class ES3UserType_RTE_LevelRoomData : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RTE_LevelRoomData() : base(typeof(RTE_LevelRoomData)){ Instance = this; priority = 1;}

		
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RTE_LevelRoomData)obj;
			writer.WriteProperty("RoomKey", instance.RoomKey, ES3Type_string.Instance);
			// Branch is stored as a 32-bit int through the built-in int serializer.
			writer.WriteProperty("Branch", instance.Branch, ES3Type_int.Instance);
        }

        // RoomKey and Branch are assigned independently, so a stream holding only one of them
        // leaves the other at its prior value.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RTE_LevelRoomData)obj;
            foreach(var propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "RoomKey":
						instance.RoomKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Read back as System.Int32 so the type matches what the int serializer wrote.
					case "Branch":
						instance.Branch = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Because this factory builds a new RTE_LevelRoomData, a nested BornRoom read produces a
        // separate object rather than a reference to an existing one.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RTE_LevelRoomData();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	/// <summary>
	/// Array form of the room serializer, built from ES3UserType_RTE_LevelRoomData.Instance.
	/// </summary>
	public class ES3UserType_RTE_LevelRoomDataArray : ES3ArrayType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RTE_LevelRoomDataArray() : base(typeof(RTE_LevelRoomData[]), ES3UserType_RTE_LevelRoomData.Instance){Instance = this;}
	}




	/// <summary>
	/// Serializer for RTE_ModuleClueData, whose saved form is a single ClueKey string.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"ClueKey"})]
    public class ES3UserType_RTE_ModuleClueData : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RTE_ModuleClueData() : base(typeof(RTE_ModuleClueData)){ Instance = this; priority = 1;}

		
        // A single property is written; an empty or null ClueKey is passed to the string
        // serializer unchanged.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RTE_ModuleClueData)obj;
			writer.WriteProperty("ClueKey", instance.ClueKey, ES3Type_string.Instance);
        }

        // Any entry other than ClueKey is skipped, so extra saved fields do not affect the loaded
        // clue.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RTE_ModuleClueData)obj;
            foreach(var propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "ClueKey":
						instance.ClueKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // A stream with no ClueKey entry yields an object in its default-constructed state.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RTE_ModuleClueData();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	/// <summary>
	/// Array serializer for RTE_ModuleClueData[], built from the single-clue serializer's Instance.
	/// </summary>
	public class ES3UserType_RTE_ModuleClueDataArray : ES3ArrayType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RTE_ModuleClueDataArray() : base(typeof(RTE_ModuleClueData[]), ES3UserType_RTE_ModuleClueData.Instance){Instance = this;}
	}




	/// <summary>
	/// Serializer for RTE_ModuleRecordData, whose saved form is one RecordKey string;
	/// RTE_TestConfig stores lists of these.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"RecordKey"})]
    public class ES3UserType_RTE_ModuleRecordData : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RTE_ModuleRecordData() : base(typeof(RTE_ModuleRecordData)){ Instance = this; priority = 1;}

		
        // Writes the key alone through the built-in string serializer.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RTE_ModuleRecordData)obj;
			writer.WriteProperty("RecordKey", instance.RecordKey, ES3Type_string.Instance);
        }

        // Reads RecordKey and skips every other name in the stream.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RTE_ModuleRecordData)obj;
            foreach(var propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "RecordKey":
						instance.RecordKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Returns a new RTE_ModuleRecordData filled through the overload above.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RTE_ModuleRecordData();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	/// <summary>
	/// The element serializer must exist before this array serializer is constructed.
	/// </summary>
	public class ES3UserType_RTE_ModuleRecordDataArray : ES3ArrayType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RTE_ModuleRecordDataArray() : base(typeof(RTE_ModuleRecordData[]), ES3UserType_RTE_ModuleRecordData.Instance){Instance = this;}
	}




	/// <summary>
	/// Same layout as the RTE_ModuleClueData serializer, a lone ClueKey, but bound to the separate
	/// RTE_RuleModuleClueData type.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"ClueKey"})]
    public class ES3UserType_RTE_RuleModuleClueData : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RTE_RuleModuleClueData() : base(typeof(RTE_RuleModuleClueData)){ Instance = this; priority = 1;}

		
        // The property name ClueKey matches the other clue serializer, but the two are told apart
        // by the type each is registered for, not by this name.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RTE_RuleModuleClueData)obj;
			writer.WriteProperty("ClueKey", instance.ClueKey, ES3Type_string.Instance);
        }

        // Only ClueKey is recognised; other names are passed over with Skip.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RTE_RuleModuleClueData)obj;
            foreach(var propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "ClueKey":
						instance.ClueKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Builds the object with its parameterless constructor and fills it through the shared
        // switch.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RTE_RuleModuleClueData();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	/// <summary>
	/// Array form of the rule clue serializer, captured from its Instance at construction.
	/// </summary>
	public class ES3UserType_RTE_RuleModuleClueDataArray : ES3ArrayType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RTE_RuleModuleClueDataArray() : base(typeof(RTE_RuleModuleClueData[]), ES3UserType_RTE_RuleModuleClueData.Instance){Instance = this;}
	}




	/// <summary>
	/// Top-level serializer that ties together characters, the starting room and three record or
	/// clue lists, handing each nested part to its own serializer.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Charators", "BornRoom", "GlobalRecords", "Clues", "RuleClues"})]
    public class ES3UserType_RTE_TestConfig : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RTE_TestConfig() : base(typeof(RTE_TestConfig)){ Instance = this; priority = 1;}

		
        // The four lists are resolved through ES3TypeMgr, while BornRoom uses the room
        // serializer's static Instance directly.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RTE_TestConfig)obj;
			// The list holds MOD.CharacterData elements, and ES3TypeMgr finds their serializer by
			// type.
			writer.WriteProperty("Charators", instance.Charators, ES3TypeMgr.GetES3Type(typeof(List<MOD.CharacterData>)));
			// This write depends on ES3UserType_RTE_LevelRoomData.Instance having been constructed
			// before any test config is saved.
			writer.WriteProperty("BornRoom", instance.BornRoom, ES3UserType_RTE_LevelRoomData.Instance);
			writer.WriteProperty("GlobalRecords", instance.GlobalRecords, ES3TypeMgr.GetES3Type(typeof(List<RTE_ModuleRecordData>)));
			writer.WriteProperty("Clues", instance.Clues, ES3TypeMgr.GetES3Type(typeof(List<RTE_ModuleClueData>)));
			writer.WriteProperty("RuleClues", instance.RuleClues, ES3TypeMgr.GetES3Type(typeof(List<RTE_RuleModuleClueData>)));
        }

        // Each of the five entries replaces its field wholesale. Lists are read as new objects,
        // not appended to the lists already on the instance.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RTE_TestConfig)obj;
            foreach(var propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "Charators":
						instance.Charators = reader.Read<List<MOD.CharacterData>>();
						break;
					case "BornRoom":
						// BornRoom is read with the same room serializer as on write, so its key
						// and branch come back through that serializer's own read switch.
						instance.BornRoom = reader.Read<RTE_LevelRoomData>(ES3UserType_RTE_LevelRoomData.Instance);
						break;
					case "GlobalRecords":
						instance.GlobalRecords = reader.Read<List<RTE_ModuleRecordData>>();
						break;
					case "Clues":
						instance.Clues = reader.Read<List<RTE_ModuleClueData>>();
						break;
					case "RuleClues":
						instance.RuleClues = reader.Read<List<RTE_RuleModuleClueData>>();
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Creates a default RTE_TestConfig so missing entries keep the constructor's values, then
        // fills it.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RTE_TestConfig();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	/// <summary>
	/// Array serializer for RTE_TestConfig[]; it needs the config serializer to be constructed
	/// first.
	/// </summary>
	public class ES3UserType_RTE_TestConfigArray : ES3ArrayType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RTE_TestConfigArray() : base(typeof(RTE_TestConfig[]), ES3UserType_RTE_TestConfig.Instance){Instance = this;}
	}




	/// <summary>
	/// Serializer for RuleModuleActionCostCheck: a comparison kind, an integer operand and a string
	/// stored under the name _key.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"CompareType", "CompareValue", "_key"})]
    public class ES3UserType_RuleModuleActionCostCheck : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RuleModuleActionCostCheck() : base(typeof(RuleModuleActionCostCheck)){ Instance = this; priority = 1;}

		
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RuleModuleActionCostCheck)obj;
			// CompareType goes through the generic enum serializer, which is why the read side
			// must name MOD.ECompareType to get the right enum back.
			writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
			writer.WriteProperty("CompareValue", instance.CompareValue, ES3Type_int.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
        }

        // Each of the three names maps to one field, and the int and enum reads use the same
        // serializers as the writes above.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RuleModuleActionCostCheck)obj;
            foreach(var propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "CompareType":
						// The type argument supplies the concrete enum; the shared enum serializer
						// by itself does not carry it.
						instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
						break;
					case "CompareValue":
						instance.CompareValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Used when no target object exists: a new RuleModuleActionCostCheck is built and then
        // filled.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RuleModuleActionCostCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	/// <summary>
	/// Array form of the action cost check serializer.
	/// </summary>
	public class ES3UserType_RuleModuleActionCostCheckArray : ES3ArrayType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RuleModuleActionCostCheckArray() : base(typeof(RuleModuleActionCostCheck[]), ES3UserType_RuleModuleActionCostCheck.Instance){Instance = this;}
	}




	/// <summary>
	/// Serializer for RuleModuleClueCheck, covering a clue key, a progress state, two flags and a
	/// string stored as _key.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"ClueKey", "State", "Active", "IsMatched", "_key"})]
    public class ES3UserType_RuleModuleClueCheck : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RuleModuleClueCheck() : base(typeof(RuleModuleClueCheck)){ Instance = this; priority = 1;}

		
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RuleModuleClueCheck)obj;
			writer.WriteProperty("ClueKey", instance.ClueKey, ES3Type_string.Instance);
			// State shares the generic enum serializer, and the concrete enum type is given only
			// by the read call's type argument.
			writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
			writer.WriteProperty("Active", instance.Active, ES3Type_bool.Instance);
			writer.WriteProperty("IsMatched", instance.IsMatched, ES3Type_bool.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
        }

        // The five cases mirror the five writes; an entry under any other name is skipped.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RuleModuleClueCheck)obj;
            foreach(var propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "ClueKey":
						instance.ClueKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "State":
						instance.State = reader.Read<MOD.EModuleProgressEventState>(ES3Type_enum.Instance);
						break;
					case "Active":
						instance.Active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					// IsMatched is saved and restored like any other field, so a loaded check has
					// whatever value it held when written.
					case "IsMatched":
						instance.IsMatched = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Factory path: a new RuleModuleClueCheck is filled through the same switch as the
        // overload above.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RuleModuleClueCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	/// <summary>
	/// Array serializer built from ES3UserType_RuleModuleClueCheck.Instance.
	/// </summary>
	public class ES3UserType_RuleModuleClueCheckArray : ES3ArrayType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RuleModuleClueCheckArray() : base(typeof(RuleModuleClueCheck[]), ES3UserType_RuleModuleClueCheck.Instance){Instance = this;}
	}




	/// <summary>
	/// Serializer for RuleModuleClueConfig, combining two string keys, two localized texts, two
	/// flags and an inheritance state.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"StageKey", "Key", "Name", "Desc", "CanInherit", "IsUrgent", "InheritState"})]
    public class ES3UserType_RuleModuleClueConfig : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RuleModuleClueConfig() : base(typeof(RuleModuleClueConfig)){ Instance = this; priority = 1;}

		
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RuleModuleClueConfig)obj;
			writer.WriteProperty("StageKey", instance.StageKey, ES3Type_string.Instance);
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			// Name and Desc are nested objects written through
			// ES3UserType_LocalizationKeyData.Instance, which must have been constructed by the
			// time this runs.
			writer.WriteProperty("Name", instance.Name, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("Desc", instance.Desc, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("CanInherit", instance.CanInherit, ES3Type_bool.Instance);
			writer.WriteProperty("IsUrgent", instance.IsUrgent, ES3Type_bool.Instance);
			writer.WriteProperty("InheritState", instance.InheritState, ES3Type_enum.Instance);
        }

        // Seven names are recognised. Name and Desc are replaced with newly read
        // LocalizationKeyData objects instead of being updated in place.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RuleModuleClueConfig)obj;
            foreach(var propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "StageKey":
						instance.StageKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Name":
						instance.Name = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Desc":
						instance.Desc = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "CanInherit":
						instance.CanInherit = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsUrgent":
						instance.IsUrgent = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					// InheritState uses the same MOD.EModuleProgressEventState enum as
					// RuleModuleClueCheck.State.
					case "InheritState":
						instance.InheritState = reader.Read<MOD.EModuleProgressEventState>(ES3Type_enum.Instance);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Creates a default RuleModuleClueConfig and fills it, so absent entries keep their
        // constructor values.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RuleModuleClueConfig();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	/// <summary>
	/// Array form of the clue config serializer.
	/// </summary>
	public class ES3UserType_RuleModuleClueConfigArray : ES3ArrayType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RuleModuleClueConfigArray() : base(typeof(RuleModuleClueConfig[]), ES3UserType_RuleModuleClueConfig.Instance){Instance = this;}
	}




	/// <summary>
	/// Serializer for RuleModuleStageKeyCheck: a stage key, a Not flag and a string stored under
	/// the name _key.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"StageKey", "Not", "_key"})]
    public class ES3UserType_RuleModuleStageKeyCheck : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RuleModuleStageKeyCheck() : base(typeof(RuleModuleStageKeyCheck)){ Instance = this; priority = 1;}

		
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RuleModuleStageKeyCheck)obj;
			writer.WriteProperty("StageKey", instance.StageKey, ES3Type_string.Instance);
			// Not is stored as a plain bool; this serializer does not interpret it.
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
        }

        // All three names are matched independently, and anything else is skipped.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RuleModuleStageKeyCheck)obj;
            foreach(var propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "StageKey":
						instance.StageKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Not":
						instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Builds a new RuleModuleStageKeyCheck and fills it with the overload above.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RuleModuleStageKeyCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	/// <summary>
	/// Array serializer for RuleModuleStageKeyCheck[]. It reads the element serializer's Instance
	/// at construction, so that serializer must exist first.
	/// </summary>
	public class ES3UserType_RuleModuleStageKeyCheckArray : ES3ArrayType
	{
        public static ES3Type Instance = null;

		public ES3UserType_RuleModuleStageKeyCheckArray() : base(typeof(RuleModuleStageKeyCheck[]), ES3UserType_RuleModuleStageKeyCheck.Instance){Instance = this;}
	}




}
