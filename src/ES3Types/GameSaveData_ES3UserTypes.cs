// ES3UserType_MapRoomDesignRoot
namespace ES3Types
{
	/// <summary>
	/// Unity's code stripping keeps this class because of Preserve. MapRoomDesignRoot is a
	/// component, so the converter derives from ES3ComponentType and fills a component it is given
	/// instead of creating one.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Common", "Branchs", "BranchDatas", "serializationData")]
	public class ES3UserType_MapRoomDesignRoot : ES3ComponentType
	{
		/// <summary>
		/// Other converters and the array converter below reach this converter through this field.
		/// It stays null until the constructor has run once.
		/// </summary>
		public static ES3Type Instance = null;

		/// <summary>
		/// The converter stores itself in Instance as soon as it is built. Code that reads
		/// ES3UserType_MapRoomDesignRoot.Instance after this point gets this object.
		/// </summary>
		public ES3UserType_MapRoomDesignRoot() : base(typeof(global::MapRoomDesignRoot))
		{ Instance = this; priority = 1; }


		/// <summary>
		/// The write order does not have to match the reader, because ReadComponent dispatches on
		/// each property name and not on its position.
		/// </summary>
		protected override void WriteComponent(object obj, global::ES3Writer writer)
		{
			// This is a direct cast, so it throws InvalidCastException if obj is not a
			// MapRoomDesignRoot.
			var instance = (global::MapRoomDesignRoot)obj;
			
			// Common is written through WritePropertyByRef, unlike the two lists, and is read back
			// below with the Transform converter.
			writer.WritePropertyByRef("Common", instance.Common);
			// The list converter is looked up by type from ES3TypeMgr on every write instead of
			// being kept in a field.
			writer.WriteProperty("Branchs", instance.Branchs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::System.Collections.Generic.List<UnityEngine.Transform>)));
			writer.WriteProperty("BranchDatas", instance.BranchDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::System.Collections.Generic.List<global::DesignRooBranchData>)));
		}

		/// <summary>
		/// Only the fields named in the stream are assigned. Any field whose name is absent keeps
		/// the value the component already had.
		/// </summary>
		protected override void ReadComponent<T>(global::ES3Reader reader, object obj)
		{
			var instance = (global::MapRoomDesignRoot)obj;
			// Names are handled in stream order. A name that appears twice is read twice, and the
			// later value replaces the earlier one.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Common":
						instance.Common = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
						break;
					case "Branchs":
						// No converter is passed here, so the reader resolves one from the type
						// argument List<Transform>.
						instance.Branchs = reader.Read<global::System.Collections.Generic.List<UnityEngine.Transform>>();
						break;
					case "BranchDatas":
						instance.BranchDatas = reader.Read<global::System.Collections.Generic.List<global::DesignRooBranchData>>();
						break;
					// Skip consumes the value of a name with no case here. The loop can then go on
					// to the next name instead of reading that value as a name.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	/// <summary>
	/// This array converter has no read or write code of its own. It hands the element converter to
	/// ES3ArrayType.
	/// </summary>
	public class ES3UserType_MapRoomDesignRootArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element converter's Instance is read once, here, so ES3UserType_MapRoomDesignRoot
		/// must be constructed before this converter.
		/// </summary>
		public ES3UserType_MapRoomDesignRootArray() : base(typeof(global::MapRoomDesignRoot[]), ES3UserType_MapRoomDesignRoot.Instance)
		{
			Instance = this;
		}
	}
}

// ES3UserType_MapRoomLightRoot
namespace ES3Types
{
	/// <summary>
	/// This converter follows the same component pattern for MapRoomLightRoot: it writes a list and
	/// a Light2D, then reads them back by name into an existing component.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Branchs", "DefaultLight", "serializationData")]
	public class ES3UserType_MapRoomLightRoot : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MapRoomLightRoot() : base(typeof(global::MapRoomLightRoot))
		{ Instance = this; priority = 1; }


		/// <summary>
		/// Branchs is written first and DefaultLight second. When reading, the names decide where
		/// each value lands, not this order.
		/// </summary>
		protected override void WriteComponent(object obj, global::ES3Writer writer)
		{
			var instance = (global::MapRoomLightRoot)obj;
			
			writer.WriteProperty("Branchs", instance.Branchs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::System.Collections.Generic.List<global::ArtRoomBranchData>)));
			writer.WritePropertyByRef("DefaultLight", instance.DefaultLight);
		}

		/// <summary>
		/// If the stream has no DefaultLight entry, the component's current light stays in place.
		/// </summary>
		protected override void ReadComponent<T>(global::ES3Reader reader, object obj)
		{
			var instance = (global::MapRoomLightRoot)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Branchs":
						instance.Branchs = reader.Read<global::System.Collections.Generic.List<global::ArtRoomBranchData>>();
						break;
					case "DefaultLight":
						// The Light2D converter is taken from its static Instance at read time. It
						// must be constructed before any load reaches this case.
						instance.DefaultLight = reader.Read<UnityEngine.Rendering.Universal.Light2D>(ES3UserType_Light2D.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3UserType_MapRoomLightRootArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This captures ES3UserType_MapRoomLightRoot.Instance once, so that converter must be
		/// built first.
		/// </summary>
		public ES3UserType_MapRoomLightRootArray() : base(typeof(global::MapRoomLightRoot[]), ES3UserType_MapRoomLightRoot.Instance)
		{
			Instance = this;
		}
	}
}

// ES3UserType_MapSaveData
namespace ES3Types
{
	/// <summary>
	/// MapSaveData is a plain object, so this converter derives from ES3ObjectType. It adds a
	/// factory overload that creates the instance before filling it.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("BigMapKey", "EnterNodeNames", "LastNodeName")]
	public class ES3UserType_MapSaveData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MapSaveData() : base(typeof(global::MapSaveData)){ Instance = this; priority = 1; }


		/// <summary>
		/// Both strings go through the shared string converter. The node-name list goes through a
		/// list converter looked up by its generic type.
		/// </summary>
		protected override void WriteObject(object obj, global::ES3Writer writer)
		{
			var instance = (global::MapSaveData)obj;
			
			writer.WriteProperty("BigMapKey", instance.BigMapKey, ES3Type_string.Instance);
			writer.WriteProperty("EnterNodeNames", instance.EnterNodeNames, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("LastNodeName", instance.LastNodeName, ES3Type_string.Instance);
		}

		/// <summary>
		/// This overload holds all the field-by-field reading. The factory overload below also
		/// calls it.
		/// </summary>
		protected override void ReadObject<T>(global::ES3Reader reader, object obj)
		{
			var instance = (global::MapSaveData)obj;
			// If the stream has no properties, every field stays as it was. For a freshly created
			// object, that means the values set by MapSaveData's constructor and field
			// initialisers.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "BigMapKey":
						instance.BigMapKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "EnterNodeNames":
						// The field is reassigned to the list the reader returns, so entries in
						// any previous list are not merged in.
						instance.EnterNodeNames = reader.Read<global::System.Collections.Generic.List<System.String>>();
						break;
					case "LastNodeName":
						instance.LastNodeName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// This overload is used when no target object is supplied. It builds a MapSaveData with
		/// its parameterless constructor and then hands it to the filling overload, so both paths
		/// share one switch.
		/// </summary>
		protected override object ReadObject<T>(global::ES3Reader reader)
		{
			var instance = new global::MapSaveData();
			// T is passed through, so the caller's type argument follows the shared read path.
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MapSaveDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_MapSaveData.Instance must already be set when this array converter is
		/// constructed.
		/// </summary>
		public ES3UserType_MapSaveDataArray() : base(typeof(global::MapSaveData[]), ES3UserType_MapSaveData.Instance)
		{
			Instance = this;
		}
	}
}

// ES3UserType_MeshRoomConfig
namespace ES3Types
{
	/// <summary>
	/// MeshRoomConfig is the widest type in this file, with nineteen named members: a position,
	/// flags, an enum, string keys, nested trigger objects and lists.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Position", "InitHide", "ShowOnNotVisit", "RoomType", "RoomTipConfigData", "ResTrigger", "ModuleKey", "RoomKey", "Localization_RoomName", "Auido", "Battlefield", "IsActiveTransferMap", "NodeKeys", "NpcKeys", "DoorKeys", "WayKeys", "PerformaceStatusKeys", "DefaultBattleScene", "OverrideBattleScenes")]
	public class ES3UserType_MeshRoomConfig : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MeshRoomConfig() : base(typeof(global::MeshRoomConfig)){ Instance = this; priority = 1; }


		/// <summary>
		/// Each nested object is written with the static Instance of its own converter. Every one
		/// of those converters must therefore be constructed before a MeshRoomConfig is saved.
		/// </summary>
		protected override void WriteObject(object obj, global::ES3Writer writer)
		{
			var instance = (global::MeshRoomConfig)obj;
			
			writer.WriteProperty("Position", instance.Position, ES3Type_Vector2.Instance);
			writer.WriteProperty("InitHide", instance.InitHide, ES3Type_bool.Instance);
			writer.WriteProperty("ShowOnNotVisit", instance.ShowOnNotVisit, ES3Type_bool.Instance);
			// RoomType goes through the general enum converter. The concrete enum type is
			// recovered from the type argument given to Read below.
			writer.WriteProperty("RoomType", instance.RoomType, ES3Type_enum.Instance);
			writer.WriteProperty("RoomTipConfigData", instance.RoomTipConfigData, ES3UserType_MOD_MeshRoomTipConfigData.Instance);
			writer.WriteProperty("ResTrigger", instance.ResTrigger, ES3UserType_MOD_RuleModuleTrigger.Instance);
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			writer.WriteProperty("RoomKey", instance.RoomKey, ES3Type_string.Instance);
			writer.WriteProperty("Localization_RoomName", instance.Localization_RoomName, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("Auido", instance.Auido, ES3UserType_AudioTrigger.Instance);
			writer.WriteProperty("Battlefield", instance.Battlefield, ES3UserType_BattlefieldTrigger.Instance);
			writer.WriteProperty("IsActiveTransferMap", instance.IsActiveTransferMap, ES3Type_bool.Instance);
			// The five key lists share one element type. Each property still looks up its list
			// converter separately.
			writer.WriteProperty("NodeKeys", instance.NodeKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("NpcKeys", instance.NpcKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("DoorKeys", instance.DoorKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("WayKeys", instance.WayKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("PerformaceStatusKeys", instance.PerformaceStatusKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("DefaultBattleScene", instance.DefaultBattleScene, ES3Type_string.Instance);
			writer.WriteProperty("OverrideBattleScenes", instance.OverrideBattleScenes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::System.Collections.Generic.List<global::BattleSceneTrigger>)));
		}

		/// <summary>
		/// Any subset of the nineteen names is accepted, in any order. Members absent from the
		/// stream keep their current values.
		/// </summary>
		protected override void ReadObject<T>(global::ES3Reader reader, object obj)
		{
			var instance = (global::MeshRoomConfig)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Position":
						instance.Position = reader.Read<UnityEngine.Vector2>(ES3Type_Vector2.Instance);
						break;
					case "InitHide":
						instance.InitHide = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ShowOnNotVisit":
						instance.ShowOnNotVisit = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RoomType":
						// The nested enum MeshRoomConfig.EMeshRoomType is given as the type
						// argument so the shared enum converter rebuilds the right enum.
						instance.RoomType = reader.Read<global::MeshRoomConfig.EMeshRoomType>(ES3Type_enum.Instance);
						break;
					case "RoomTipConfigData":
						// Nested objects are read with the same converter instances used when
						// writing, which keeps both directions in step.
						instance.RoomTipConfigData = reader.Read<global::MOD.MeshRoomTipConfigData>(ES3UserType_MOD_MeshRoomTipConfigData.Instance);
						break;
					case "ResTrigger":
						instance.ResTrigger = reader.Read<global::MOD.RuleModuleTrigger>(ES3UserType_MOD_RuleModuleTrigger.Instance);
						break;
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RoomKey":
						instance.RoomKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Localization_RoomName":
						instance.Localization_RoomName = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Auido":
						instance.Auido = reader.Read<global::AudioTrigger>(ES3UserType_AudioTrigger.Instance);
						break;
					case "Battlefield":
						instance.Battlefield = reader.Read<global::BattlefieldTrigger>(ES3UserType_BattlefieldTrigger.Instance);
						break;
					case "IsActiveTransferMap":
						instance.IsActiveTransferMap = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "NodeKeys":
						instance.NodeKeys = reader.Read<global::System.Collections.Generic.List<System.String>>();
						break;
					case "NpcKeys":
						instance.NpcKeys = reader.Read<global::System.Collections.Generic.List<System.String>>();
						break;
					case "DoorKeys":
						instance.DoorKeys = reader.Read<global::System.Collections.Generic.List<System.String>>();
						break;
					case "WayKeys":
						instance.WayKeys = reader.Read<global::System.Collections.Generic.List<System.String>>();
						break;
					case "PerformaceStatusKeys":
						instance.PerformaceStatusKeys = reader.Read<global::System.Collections.Generic.List<System.String>>();
						break;
					case "DefaultBattleScene":
						instance.DefaultBattleScene = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "OverrideBattleScenes":
						// OverrideBattleScenes passes no converter, so like the key lists it
						// resolves one from the type argument.
						instance.OverrideBattleScenes = reader.Read<global::System.Collections.Generic.List<global::BattleSceneTrigger>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// MeshRoomConfig is created with its parameterless constructor and filled above. Members
		/// missing from the stream keep the defaults that constructor sets.
		/// </summary>
		protected override object ReadObject<T>(global::ES3Reader reader)
		{
			var instance = new global::MeshRoomConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MeshRoomConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_MeshRoomConfig must be built first, because its Instance is captured only
		/// here.
		/// </summary>
		public ES3UserType_MeshRoomConfigArray() : base(typeof(global::MeshRoomConfig[]), ES3UserType_MeshRoomConfig.Instance)
		{
			Instance = this;
		}
	}
}

// ES3UserType_ModuleClearCheck
namespace ES3Types
{
	/// <summary>
	/// ModuleClearCheck holds a flag and a key. The converter uses the member name _key exactly as
	/// it appears on the type.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Active", "_key")]
	public class ES3UserType_ModuleClearCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ModuleClearCheck() : base(typeof(global::ModuleClearCheck)){ Instance = this; priority = 1; }


		/// <summary>
		/// Both members use the shared bool and string converters, so no nested converter has to
		/// exist before saving.
		/// </summary>
		protected override void WriteObject(object obj, global::ES3Writer writer)
		{
			var instance = (global::ModuleClearCheck)obj;
			
			writer.WriteProperty("Active", instance.Active, ES3Type_bool.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		/// <summary>
		/// Only Active and _key are recognised here. Any other name is skipped.
		/// </summary>
		protected override void ReadObject<T>(global::ES3Reader reader, object obj)
		{
			var instance = (global::ModuleClearCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Active":
						instance.Active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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

		/// <summary>
		/// A new ModuleClearCheck is filled by the overload above.
		/// </summary>
		protected override object ReadObject<T>(global::ES3Reader reader)
		{
			var instance = new global::ModuleClearCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ModuleClearCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ModuleClearCheckArray() : base(typeof(global::ModuleClearCheck[]), ES3UserType_ModuleClearCheck.Instance)
		{
			Instance = this;
		}
	}
}

// ES3UserType_ModuleClueCheck
namespace ES3Types
{
	/// <summary>
	/// ModuleClueCheck carries only _key, so this converter writes and reads a single string
	/// property.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_key")]
	public class ES3UserType_ModuleClueCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ModuleClueCheck() : base(typeof(global::ModuleClueCheck)){ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, global::ES3Writer writer)
		{
			var instance = (global::ModuleClueCheck)obj;
			
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		/// <summary>
		/// If the stream has no _key entry, the loop assigns nothing and _key keeps its prior
		/// value.
		/// </summary>
		protected override void ReadObject<T>(global::ES3Reader reader, object obj)
		{
			var instance = (global::ModuleClueCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// A ModuleClueCheck is built with its parameterless constructor and then filled by name.
		/// </summary>
		protected override object ReadObject<T>(global::ES3Reader reader)
		{
			var instance = new global::ModuleClueCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ModuleClueCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ModuleClueCheckArray() : base(typeof(global::ModuleClueCheck[]), ES3UserType_ModuleClueCheck.Instance)
		{
			Instance = this;
		}
	}
}

// ES3UserType_ModuleCompleteCheck
namespace ES3Types
{
	/// <summary>
	/// ModuleCompleteCheck has the same single-key layout as ModuleClueCheck. The two converters
	/// differ only in the type they cast to and construct.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_key")]
	public class ES3UserType_ModuleCompleteCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ModuleCompleteCheck() : base(typeof(global::ModuleCompleteCheck)){ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, global::ES3Writer writer)
		{
			var instance = (global::ModuleCompleteCheck)obj;
			
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		/// <summary>
		/// Because of the cast to ModuleCompleteCheck, this converter cannot fill a
		/// ModuleClueCheck, even though the stored layout is identical.
		/// </summary>
		protected override void ReadObject<T>(global::ES3Reader reader, object obj)
		{
			var instance = (global::ModuleCompleteCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(global::ES3Reader reader)
		{
			var instance = new global::ModuleCompleteCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ModuleCompleteCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ModuleCompleteCheckArray() : base(typeof(global::ModuleCompleteCheck[]), ES3UserType_ModuleCompleteCheck.Instance)
		{
			Instance = this;
		}
	}
}

// ES3UserType_ModuleConfig
namespace ES3Types
{
	/// <summary>
	/// ModuleConfig mixes ints, flags, an enum, string keys, several nested pack objects and two
	/// lists.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("PersonDialog", "EditionKey", "ShowOrder", "IsLock", "IsGuide", "IsTutorial", "IsTransferMapOn", "TeamLimit", "ModuleKey", "Type", "IntroduceConfig", "Stages", "TransferMap", "Map", "MeshMap", "Shop", "EditorSheetKey")]
	public class ES3UserType_ModuleConfig : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ModuleConfig() : base(typeof(global::ModuleConfig)){ Instance = this; priority = 1; }


		/// <summary>
		/// Five nested members are written through their converters' Instance fields: PersonDialog,
		/// IntroduceConfig, TransferMap, Map and MeshMap. Those five converters must be constructed
		/// before a ModuleConfig is saved.
		/// </summary>
		protected override void WriteObject(object obj, global::ES3Writer writer)
		{
			var instance = (global::ModuleConfig)obj;
			
			writer.WriteProperty("PersonDialog", instance.PersonDialog, ES3UserType_MOD_Pack_PersonDialog.Instance);
			// Integer members use the shared int converter and are restored below as System.Int32.
			// No range is checked in this class.
			writer.WriteProperty("EditionKey", instance.EditionKey, ES3Type_int.Instance);
			writer.WriteProperty("ShowOrder", instance.ShowOrder, ES3Type_int.Instance);
			writer.WriteProperty("IsLock", instance.IsLock, ES3Type_bool.Instance);
			writer.WriteProperty("IsGuide", instance.IsGuide, ES3Type_bool.Instance);
			writer.WriteProperty("IsTutorial", instance.IsTutorial, ES3Type_bool.Instance);
			writer.WriteProperty("IsTransferMapOn", instance.IsTransferMapOn, ES3Type_bool.Instance);
			writer.WriteProperty("TeamLimit", instance.TeamLimit, ES3Type_int.Instance);
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			// Type is stored through the enum converter and restored as EModuleType by the
			// matching case below.
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("IntroduceConfig", instance.IntroduceConfig, ES3UserType_ModuleIntroduceConfig.Instance);
			// Stages and Shop are lists whose converters are looked up by their generic list type
			// on each write.
			writer.WriteProperty("Stages", instance.Stages, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::System.Collections.Generic.List<global::MOD_Pack_Stage>)));
			writer.WriteProperty("TransferMap", instance.TransferMap, ES3UserType_MOD_Pack_TransferMap.Instance);
			writer.WriteProperty("Map", instance.Map, ES3UserType_MOD_Pack_Map.Instance);
			writer.WriteProperty("MeshMap", instance.MeshMap, ES3UserType_MOD_Pack_MeshMap.Instance);
			writer.WriteProperty("Shop", instance.Shop, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::System.Collections.Generic.List<global::MOD_Pack_Shop>)));
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		/// <summary>
		/// An existing ModuleConfig is filled by name. For example, a stream without TeamLimit
		/// leaves TeamLimit untouched.
		/// </summary>
		protected override void ReadObject<T>(global::ES3Reader reader, object obj)
		{
			var instance = (global::ModuleConfig)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "PersonDialog":
						instance.PersonDialog = reader.Read<global::MOD_Pack_PersonDialog>(ES3UserType_MOD_Pack_PersonDialog.Instance);
						break;
					case "EditionKey":
						instance.EditionKey = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ShowOrder":
						instance.ShowOrder = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsLock":
						instance.IsLock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsGuide":
						instance.IsGuide = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsTutorial":
						instance.IsTutorial = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsTransferMapOn":
						instance.IsTransferMapOn = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TeamLimit":
						instance.TeamLimit = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<global::EModuleType>(ES3Type_enum.Instance);
						break;
					case "IntroduceConfig":
						instance.IntroduceConfig = reader.Read<global::ModuleIntroduceConfig>(ES3UserType_ModuleIntroduceConfig.Instance);
						break;
					case "Stages":
						instance.Stages = reader.Read<global::System.Collections.Generic.List<global::MOD_Pack_Stage>>();
						break;
					case "TransferMap":
						instance.TransferMap = reader.Read<global::MOD_Pack_TransferMap>(ES3UserType_MOD_Pack_TransferMap.Instance);
						break;
					case "Map":
						instance.Map = reader.Read<global::MOD_Pack_Map>(ES3UserType_MOD_Pack_Map.Instance);
						break;
					case "MeshMap":
						instance.MeshMap = reader.Read<global::MOD_Pack_MeshMap>(ES3UserType_MOD_Pack_MeshMap.Instance);
						break;
					case "Shop":
						instance.Shop = reader.Read<global::System.Collections.Generic.List<global::MOD_Pack_Shop>>();
						break;
					case "EditorSheetKey":
						instance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// A ModuleConfig is created and filled through the shared read overload above.
		/// </summary>
		protected override object ReadObject<T>(global::ES3Reader reader)
		{
			var instance = new global::ModuleConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ModuleConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This captures ES3UserType_ModuleConfig.Instance once, so the element converter must
		/// exist first.
		/// </summary>
		public ES3UserType_ModuleConfigArray() : base(typeof(global::ModuleConfig[]), ES3UserType_ModuleConfig.Instance)
		{
			Instance = this;
		}
	}
}

// ES3UserType_ModuleEndingCheck
namespace ES3Types
{
	/// <summary>
	/// ModuleEndingCheck holds two string keys, a localisation key object, an exit flag and _key.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ModuleKey", "EndingKey", "Localization_Name", "IsExit", "_key")]
	public class ES3UserType_ModuleEndingCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ModuleEndingCheck() : base(typeof(global::ModuleEndingCheck)){ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, global::ES3Writer writer)
		{
			var instance = (global::ModuleEndingCheck)obj;
			
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			writer.WriteProperty("EndingKey", instance.EndingKey, ES3Type_string.Instance);
			// Localization_Name is the only nested member.
			// ES3UserType_LocalizationKeyData.Instance must be set before this property is written
			// or read.
			writer.WriteProperty("Localization_Name", instance.Localization_Name, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("IsExit", instance.IsExit, ES3Type_bool.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		/// <summary>
		/// The five members are restored by name. If a name appears twice in the stream, the last
		/// occurrence wins.
		/// </summary>
		protected override void ReadObject<T>(global::ES3Reader reader, object obj)
		{
			var instance = (global::ModuleEndingCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "EndingKey":
						instance.EndingKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Localization_Name":
						instance.Localization_Name = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "IsExit":
						instance.IsExit = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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

		/// <summary>
		/// A ModuleEndingCheck is built with its parameterless constructor and filled above.
		/// </summary>
		protected override object ReadObject<T>(global::ES3Reader reader)
		{
			var instance = new global::ModuleEndingCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ModuleEndingCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ModuleEndingCheckArray() : base(typeof(global::ModuleEndingCheck[]), ES3UserType_ModuleEndingCheck.Instance)
		{
			Instance = this;
		}
	}
}

// ES3UserType_ModuleEndingConfig
namespace ES3Types
{
	/// <summary>
	/// ModuleEndingConfig pairs a string Key with two nested objects, Name and ClearText, and each
	/// is handled by its own converter.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Key", "Name", "ClearText")]
	public class ES3UserType_ModuleEndingConfig : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ModuleEndingConfig() : base(typeof(global::ModuleEndingConfig)){ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, global::ES3Writer writer)
		{
			var instance = (global::ModuleEndingConfig)obj;
			
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WriteProperty("Name", instance.Name, ES3UserType_LocalizationKeyData.Instance);
			// ClearText depends on ES3UserType_ClearTextData.Instance, just as Name depends on the
			// localisation-key converter. Both must exist before this type is saved or loaded.
			writer.WriteProperty("ClearText", instance.ClearText, ES3UserType_ClearTextData.Instance);
		}

		/// <summary>
		/// Key, Name and ClearText are read in stream order, and any other name is skipped.
		/// </summary>
		protected override void ReadObject<T>(global::ES3Reader reader, object obj)
		{
			var instance = (global::ModuleEndingConfig)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Name":
						instance.Name = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "ClearText":
						instance.ClearText = reader.Read<global::ClearTextData>(ES3UserType_ClearTextData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// A ModuleEndingConfig is created with its parameterless constructor and filled through
		/// the shared read overload.
		/// </summary>
		protected override object ReadObject<T>(global::ES3Reader reader)
		{
			var instance = new global::ModuleEndingConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ModuleEndingConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Like the other array converters, this one publishes itself through Instance once it is
		/// built.
		/// </summary>
		public ES3UserType_ModuleEndingConfigArray() : base(typeof(global::ModuleEndingConfig[]), ES3UserType_ModuleEndingConfig.Instance)
		{
			Instance = this;
		}
	}
}
