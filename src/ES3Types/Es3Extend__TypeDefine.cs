/*
 * Pairs a set of game data classes with hand-written Easy Save 3 handlers that decide which of
 * their fields are stored and how each is encoded. On save, each object handler's WriteObject
 * writes named properties through ES3Writer, giving each one an explicit ES3Type or one looked up
 * from ES3TypeMgr. On load, ReadObject walks the stored property names, assigns the ones it
 * recognises and skips the rest, so stored order does not matter and absent names leave
 * constructor defaults in place. Each array handler wraps its element handler's static Instance,
 * so the element handler must be constructed first.
 */
using System.Collections.Generic;
using Battlehub.RTEditor;
using Cinemachine;
using ES3Internal;
using ES3Types;
using UnityEngine;
using UnityEngine.Rendering.Universal;
#pragma warning disable 0219

namespace ES3Types
{
	#region ES3UserType_ArtRoomBranchData
	/// <summary>
	/// Handles ArtRoomBranchData[] by passing the element handler taken from
	/// ES3UserType_ArtRoomBranchData.Instance to ES3ArrayType. That static field is read while this
	/// constructor runs, so the element handler has to exist already or null is passed as the
	/// element type.
	/// </summary>
	public class ES3UserType_ArtRoomBranchDataArray : ES3ArrayType
	{
		/// <summary>
		/// Set by the constructor, so it holds the most recently constructed array handler for this
		/// type.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_ArtRoomBranchDataArray() : base(typeof(ArtRoomBranchData[]), ES3UserType_ArtRoomBranchData.Instance)
		{
			Instance = this;
		}
	}
	#endregion

	#region ES3UserType_AttributeBottomLimitData
	/// <summary>
	/// Preserve keeps Unity's managed code stripping from removing this class and its members from
	/// builds.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SourceKey", "BottomValue")]
	public class ES3UserType_AttributeBottomLimitData : ES3ObjectType
	{
		/// <summary>
		/// Assigned in the constructor. The matching array handler reads it, and so does any
		/// handler that nests this type.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_AttributeBottomLimitData() : base(typeof(AttributeBottomLimitData))
		{ Instance = this; priority = 1;}

		/// <summary>
		/// Each value is written under its name, with the handler that fixes its encoding:
		/// SourceKey as a string and BottomValue as an int. The names must match the case labels in
		/// ReadObject exactly, or the value is skipped on load.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (AttributeBottomLimitData)obj;
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
			writer.WriteProperty("BottomValue", instance.BottomValue, ES3Type_int.Instance);
		}

		/// <summary>
		/// Fills an object that already exists, either one supplied by the library or one created
		/// by the parameterless overload below. Each stored property replaces the matching field,
		/// and fields with no stored property keep their current values.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (AttributeBottomLimitData)obj;
			// Yields each stored name in file order. The switch matches by name, so a file that
			// stores BottomValue before SourceKey loads the same way.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "BottomValue":
						// Read back with the int handler, matching the encoding used in
						// WriteObject.
						instance.BottomValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						// Skip consumes the value of a name this handler does not know, so the
						// reader lands on the next name instead of misreading the leftover data.
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Creates a fresh instance through the parameterless constructor and fills it with the
		/// overload above. Every object handler in this file returns its result this way.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new AttributeBottomLimitData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array handler built on ES3UserType_AttributeBottomLimitData.Instance, so that handler must
	/// be constructed before this one.
	/// </summary>
	public class ES3UserType_AttributeBottomLimitDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_AttributeBottomLimitDataArray() : base(typeof(AttributeBottomLimitData[]), ES3UserType_AttributeBottomLimitData.Instance)
		{
			Instance = this;
		}
	}
	#endregion

	#region ES3UserType_AudioClipData
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("AudioRes", "AudioReference", "Volume", "FadeTime")]
	public class ES3UserType_AudioClipData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// Priority 1, as with the other object handlers here.
		/// </summary>
		public ES3UserType_AudioClipData() : base(typeof(AudioClipData))
		{ Instance = this; priority = 1;}

		/// <summary>
		/// Writes four fields. AudioReference is written through
		/// ES3UserType_AudioResourceReference, so that handler's WriteObject decides which of the
		/// reference's fields end up in the file.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (AudioClipData)obj;
			writer.WriteProperty("AudioRes", instance.AudioRes, ES3Type_string.Instance);
			// A nested object is written through its own handler instead of being flattened into
			// this one's properties.
			writer.WriteProperty("AudioReference", instance.AudioReference, ES3UserType_AudioResourceReference.Instance);
			writer.WriteProperty("Volume", instance.Volume, ES3Type_float.Instance);
			writer.WriteProperty("FadeTime", instance.FadeTime, ES3Type_float.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (AudioClipData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "AudioRes":
						instance.AudioRes = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "AudioReference":
						// Reads through the same nested handler, which builds a new
						// AudioResourceReference and replaces the field instead of merging into
						// the existing reference.
						instance.AudioReference = reader.Read<AudioResourceReference>(ES3UserType_AudioResourceReference.Instance);
						break;
					case "Volume":
						// Volume and FadeTime are both read as floats, matching the float handler
						// used when they were written.
						instance.Volume = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "FadeTime":
						instance.FadeTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Builds a default AudioClipData and lets the filling overload assign the stored
		/// properties.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new AudioClipData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_AudioClipDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes ES3UserType_AudioClipData.Instance as its element handler, so the order of
		/// construction matters as it does for the other array handlers.
		/// </summary>
		public ES3UserType_AudioClipDataArray() : base(typeof(AudioClipData[]), ES3UserType_AudioClipData.Instance)
		{
			Instance = this;
		}
	}
	#endregion

	#region ES3UserType_AudioResourceReference
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ReferenceType", "Key", "_cacheObj")]
	public class ES3UserType_AudioResourceReference : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_AudioResourceReference() : base(typeof(AudioResourceReference))
		{ Instance = this; priority = 1;}

		/// <summary>
		/// Stores only ReferenceType, through the generic enum handler, and Key as a string. No
		/// other field of AudioResourceReference is written.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (AudioResourceReference)obj;
			writer.WriteProperty("ReferenceType", instance.ReferenceType, ES3Type_enum.Instance);
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (AudioResourceReference)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "ReferenceType":
						// The generic enum handler reads the value back as EAudioReferenceType,
						// the type given in the generic argument.
						instance.ReferenceType = reader.Read<EAudioReferenceType>(ES3Type_enum.Instance);
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Any other stored property is skipped, so the only fields restored are the
					// two that WriteObject writes.
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Used when an AudioResourceReference is loaded alone, and also when AudioClipData reads
		/// its nested AudioReference.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new AudioResourceReference();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_AudioResourceReferenceArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_AudioResourceReferenceArray() : base(typeof(AudioResourceReference[]), ES3UserType_AudioResourceReference.Instance)
		{
			Instance = this;
		}
	}
	#endregion

	#region ES3UserType_AudioTrigger
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("DefaultAudio", "AudioTriggers")]
	public class ES3UserType_AudioTrigger : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_AudioTrigger() : base(typeof(AudioTrigger))
		{ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (AudioTrigger)obj;
			// DefaultAudio is handed to the AudioClipData handler, which in turn hands its own
			// reference field to the AudioResourceReference handler.
			writer.WriteProperty("DefaultAudio", instance.DefaultAudio, ES3UserType_AudioClipData.Instance);
			// No static handler is referenced for List<RoomAudioTriggerData>, so the type manager
			// resolves one from the Type each time a write happens.
			writer.WriteProperty("AudioTriggers", instance.AudioTriggers, ES3TypeMgr.GetES3Type(typeof(List<RoomAudioTriggerData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (AudioTrigger)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "DefaultAudio":
						instance.DefaultAudio = reader.Read<AudioClipData>(ES3UserType_AudioClipData.Instance);
						break;
					case "AudioTriggers":
						// No handler is passed here, so the reader resolves one from the generic
						// argument, the same list type that WriteObject looked up through the type
						// manager.
						instance.AudioTriggers = reader.Read<System.Collections.Generic.List<RoomAudioTriggerData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Returns a new AudioTrigger filled from the stream. Lists that were never stored stay
			// whatever the constructor gave them.
			var instance = new AudioTrigger();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_AudioTriggerArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_AudioTriggerArray() : base(typeof(AudioTrigger[]), ES3UserType_AudioTrigger.Instance)
		{
			Instance = this;
		}
	}
	#endregion

	#region ES3UserType_AutoAddCameraStack
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Cam", "CameraData", "_isInit", "serializationData")]
	public class ES3UserType_AutoAddCameraStack : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3UserType_AutoAddCameraStack() : base(typeof(AutoAddCameraStack))
		{ Instance = this; priority = 1;}

		/// <summary>
		/// Both fields are written by reference, which stores a reference to the Camera and its
		/// UniversalAdditionalCameraData rather than serialising their contents.
		/// </summary>
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (AutoAddCameraStack)obj;
			// Only Cam and CameraData are written. Any other field of the component is left out of
			// the save.
			writer.WritePropertyByRef("Cam", instance.Cam);
			writer.WritePropertyByRef("CameraData", instance.CameraData);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (AutoAddCameraStack)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "Cam":
						// Reads the Camera back with the library's built-in Camera handler.
						instance.Cam = reader.Read<UnityEngine.Camera>(ES3Type_Camera.Instance);
						break;
					case "CameraData":
						// There is no static handler for the URP camera data, so the type manager
						// finds one by Type when the value is read.
						instance.CameraData = reader.Read<UniversalAdditionalCameraData>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(UniversalAdditionalCameraData)));
						break;
					default:
						// Unknown names are skipped, so the component keeps whatever values the
						// library's read process already gave it for those members.
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_AutoAddCameraStackArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element handler comes from ES3UserType_AutoAddCameraStack.Instance. An array of
		/// components is handled by the same ES3ArrayType base as the plain data arrays.
		/// </summary>
		public ES3UserType_AutoAddCameraStackArray() : base(typeof(AutoAddCameraStack[]), ES3UserType_AutoAddCameraStack.Instance)
		{
			Instance = this;
		}
	}
	#endregion

	#region ES3UserType_AvgModuleHistoryData
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ModuleKey", "TextRecordDatas")]
	public class ES3UserType_AvgModuleHistoryData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_AvgModuleHistoryData() : base(typeof(AvgModuleHistoryData))
		{ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (AvgModuleHistoryData)obj;
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			// The list of BasePlotViewData goes through whatever handler the type manager returns
			// for that list type, and that handler decides how each element is encoded.
			writer.WriteProperty("TextRecordDatas", instance.TextRecordDatas, ES3TypeMgr.GetES3Type(typeof(List<BasePlotViewData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (AvgModuleHistoryData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "TextRecordDatas":
						// Replaces TextRecordDatas with the list that was read, resolving the
						// handler from the generic argument as on the write side.
						instance.TextRecordDatas = reader.Read<System.Collections.Generic.List<BasePlotViewData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new AvgModuleHistoryData. ModuleKey and TextRecordDatas are set only if they were
			// stored.
			var instance = new AvgModuleHistoryData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_AvgModuleHistoryDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_AvgModuleHistoryDataArray() : base(typeof(AvgModuleHistoryData[]), ES3UserType_AvgModuleHistoryData.Instance)
		{
			Instance = this;
		}
	}
	#endregion

	#region ES3UserType_BaseAttribute
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("AttrDict")]
	public class ES3UserType_BaseAttribute : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BaseAttribute() : base(typeof(BaseAttribute))
		{ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BaseAttribute)obj;
			// The dictionary handler comes from the type manager and has to cover both the
			// EHeroAttribute keys and the DiceVariableData values.
			writer.WriteProperty("AttrDict", instance.AttrDict, ES3TypeMgr.GetES3Type(typeof(Dictionary<EHeroAttribute, DiceVariableData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BaseAttribute)obj;
			foreach(string propertyName in reader.Properties)
			{
                // With a single known property, an if/else does what the switch does in the other
                // handlers: a name that matches is read, and anything else is skipped.
                if (propertyName == "AttrDict")
                {
                    // Assigns a whole new dictionary, so any entries the instance held before are
                    // discarded rather than merged.
                    instance.AttrDict = reader.Read<System.Collections.Generic.Dictionary<EHeroAttribute, DiceVariableData>>();
                }
				else
				{
					reader.Skip();
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The result holds only the stored dictionary, or the constructor's default if
			// AttrDict was not in the stream.
			var instance = new BaseAttribute();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BaseAttributeArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BaseAttributeArray() : base(typeof(BaseAttribute[]), ES3UserType_BaseAttribute.Instance)
		{
			Instance = this;
		}
	}
	#endregion

	#region ES3UserType_BaseBranchCheck
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_key")]
	public class ES3UserType_BaseBranchCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BaseBranchCheck() : base(typeof(BaseBranchCheck))
		{ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BaseBranchCheck)obj;
			// _key is the only field written. It is reached directly on the instance, so it must
			// stay accessible from this namespace for the handler to build.
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BaseBranchCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
                if (propertyName == "_key")
                {
                    // Restores _key as a string. Every other stored name falls through to Skip.
                    instance._key = reader.Read<System.String>(ES3Type_string.Instance);
                }
				else
				{
					reader.Skip();
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Default-constructs a BaseBranchCheck before its _key is filled in.
			var instance = new BaseBranchCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BaseBranchCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BaseBranchCheckArray() : base(typeof(BaseBranchCheck[]), ES3UserType_BaseBranchCheck.Instance)
		{
			Instance = this;
		}
	}
	#endregion

	#region ES3UserType_BaseChooseRoleCheck
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_baseKey")]
	public class ES3UserType_BaseChooseRoleCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BaseChooseRoleCheck() : base(typeof(BaseChooseRoleCheck))
		{ Instance = this; priority = 1;}
		/// <summary>
		/// Writes no properties, so every BaseChooseRoleCheck is saved as an empty object, and on
		/// load it differs from a new instance only by what the library itself restores.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BaseChooseRoleCheck)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BaseChooseRoleCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				// The switch has only a default branch, so every stored property is skipped. Data
				// saved with extra fields still loads without error.
				switch(propertyName)
				{
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The returned object carries only the values set by its constructor.
			var instance = new BaseChooseRoleCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BaseChooseRoleCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BaseChooseRoleCheckArray() : base(typeof(BaseChooseRoleCheck[]), ES3UserType_BaseChooseRoleCheck.Instance)
		{
			Instance = this;
		}
	}
	#endregion

	#region ES3UserType_BaseInitiativeSkillCheck
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_baseKey")]
	public class ES3UserType_BaseInitiativeSkillCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BaseInitiativeSkillCheck() : base(typeof(BaseInitiativeSkillCheck))
		{ Instance = this; priority = 1;}
		/// <summary>
		/// As with BaseChooseRoleCheck, nothing is written, so the saved form has no fields.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BaseInitiativeSkillCheck)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BaseInitiativeSkillCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				// Every name is skipped, so a loaded BaseInitiativeSkillCheck always equals a
				// freshly constructed one.
				switch(propertyName)
				{
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BaseInitiativeSkillCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BaseInitiativeSkillCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Wraps ES3UserType_BaseInitiativeSkillCheck.Instance, which must already be assigned when
		/// this runs.
		/// </summary>
		public ES3UserType_BaseInitiativeSkillCheckArray() : base(typeof(BaseInitiativeSkillCheck[]), ES3UserType_BaseInitiativeSkillCheck.Instance)
		{
			Instance = this;
		}
	}
	#endregion

	#region ES3UserType_BaseInitiativeSkillOption
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_baseKey")]
	public class ES3UserType_BaseInitiativeSkillOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BaseInitiativeSkillOption() : base(typeof(BaseInitiativeSkillOption))
		{ Instance = this; priority = 1;}
		/// <summary>
		/// Writes nothing. The handler still exists so the library has a handler of priority 1 for
		/// BaseInitiativeSkillOption.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BaseInitiativeSkillOption)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BaseInitiativeSkillOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				// Consumes and discards each stored property, keeping the stream aligned for
				// whatever follows this object.
				switch(propertyName)
				{
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Returns a default-constructed BaseInitiativeSkillOption.
			var instance = new BaseInitiativeSkillOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BaseInitiativeSkillOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BaseInitiativeSkillOptionArray() : base(typeof(BaseInitiativeSkillOption[]), ES3UserType_BaseInitiativeSkillOption.Instance)
		{
			Instance = this;
		}
	}
	#endregion

	#region ES3UserType_BaseMapNodeData
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("MapDataKey", "Name", "ParentMapKey", "IsRoot", "NodeList")]
	public class ES3UserType_BaseMapNodeData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BaseMapNodeData() : base(typeof(BaseMapNodeData))
		{ Instance = this; priority = 1;}

		/// <summary>
		/// Writes five fields. Name goes through the LocalizationKeyData handler, and NodeList goes
		/// through a list handler that the type manager looks up from the Type.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BaseMapNodeData)obj;
			writer.WriteProperty("MapDataKey", instance.MapDataKey, ES3Type_string.Instance);
			// A nested LocalizationKeyData is encoded by its own handler, so changes to that
			// handler change how Name is stored.
			writer.WriteProperty("Name", instance.Name, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("ParentMapKey", instance.ParentMapKey, ES3Type_string.Instance);
			writer.WriteProperty("IsRoot", instance.IsRoot, ES3Type_bool.Instance);
			writer.WriteProperty("NodeList", instance.NodeList, ES3TypeMgr.GetES3Type(typeof(List<TransferMapNodeData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BaseMapNodeData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "MapDataKey":
						instance.MapDataKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Name":
						// Reads Name back through the same LocalizationKeyData handler that wrote
						// it.
						instance.Name = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "ParentMapKey":
						instance.ParentMapKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsRoot":
						// Reads IsRoot as a bool. If the property is missing, the field keeps the
						// constructor's value.
						instance.IsRoot = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "NodeList":
						// Replaces NodeList with a new list of TransferMapNodeData, resolving the
						// list handler from the generic type.
						instance.NodeList = reader.Read<System.Collections.Generic.List<TransferMapNodeData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new BaseMapNodeData is filled with whichever of the five properties the stream
			// holds, in any order.
			var instance = new BaseMapNodeData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BaseMapNodeDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BaseMapNodeDataArray() : base(typeof(BaseMapNodeData[]), ES3UserType_BaseMapNodeData.Instance)
		{
			Instance = this;
		}
	}
	#endregion

	#region ES3UserType_BaseModuleEndingCheck
	[UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute()]
	public class ES3UserType_BaseModuleEndingCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BaseModuleEndingCheck() : base(typeof(BaseModuleEndingCheck))
		{ Instance = this; priority = 1;}
		/// <summary>
		/// Writes no properties, so a BaseModuleEndingCheck is stored with no field data.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BaseModuleEndingCheck)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BaseModuleEndingCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				// Every stored name is skipped, and loading yields the constructor's state.
				switch(propertyName)
				{
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BaseModuleEndingCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BaseModuleEndingCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BaseModuleEndingCheckArray() : base(typeof(BaseModuleEndingCheck[]), ES3UserType_BaseModuleEndingCheck.Instance)
		{
			Instance = this;
		}
	}
	#endregion

	#region ES3UserType_BaseModuleEndingOption
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_baseKey")]
	public class ES3UserType_BaseModuleEndingOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BaseModuleEndingOption() : base(typeof(BaseModuleEndingOption))
		{ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BaseModuleEndingOption)obj;
			// _baseKey is written as a string and is the only field stored for
			// BaseModuleEndingOption.
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BaseModuleEndingOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				// Only _baseKey is matched. Any other name is skipped, so the field keeps its
				// constructor value if it was never written.
				if (propertyName == "_baseKey")
				{
					instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                }
				else
				{
					reader.Skip();
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Default-constructs the option and then restores _baseKey, if it was stored.
			var instance = new BaseModuleEndingOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BaseModuleEndingOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BaseModuleEndingOptionArray() : base(typeof(BaseModuleEndingOption[]), ES3UserType_BaseModuleEndingOption.Instance)
		{
			Instance = this;
		}
	}
	#endregion

	#region ES3UserType_BaseModuleRecordData
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
    public class ES3UserType_BaseModuleRecordData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BaseModuleRecordData() : base(typeof(BaseModuleRecordData))
		{ Instance = this; priority = 1;}
		/// <summary>
		/// Writes nothing. A BaseModuleRecordData saved through this handler keeps no field data.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BaseModuleRecordData)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BaseModuleRecordData)obj;
			foreach(string propertyName in reader.Properties)
			{
				// Only the default branch exists, so the loop just skips each stored property.
				switch(propertyName)
				{
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The result is always a plain new BaseModuleRecordData.
			var instance = new BaseModuleRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BaseModuleRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BaseModuleRecordDataArray() : base(typeof(BaseModuleRecordData[]), ES3UserType_BaseModuleRecordData.Instance)
		{
			Instance = this;
		}
	}
	#endregion

	#region ES3UserType_BasePartnerCheck
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_key")]
	public class ES3UserType_BasePartnerCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BasePartnerCheck() : base(typeof(BasePartnerCheck))
		{ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BasePartnerCheck)obj;
			// Writes _key as a string, in the same way as BaseBranchCheck.
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BasePartnerCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				// _key is the only name that is read. Everything else is skipped to keep the
				// reader aligned.
				if (propertyName == "_key")
				{
					instance._key = reader.Read<System.String>(ES3Type_string.Instance);
				}
				else
				{
					reader.Skip();
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// New BasePartnerCheck, with _key assigned only if it was present.
			var instance = new BasePartnerCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BasePartnerCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BasePartnerCheckArray() : base(typeof(BasePartnerCheck[]), ES3UserType_BasePartnerCheck.Instance)
		{
			Instance = this;
		}
	}
	#endregion

	#region ES3UserType_BasePlotViewData
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_BasePlotViewData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BasePlotViewData() : base(typeof(BasePlotViewData))
		{ Instance = this; priority = 1;}
		/// <summary>
		/// No fields are written, so lists of BasePlotViewData carry no per-element data through
		/// this handler.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BasePlotViewData)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BasePlotViewData)obj;
			foreach(string propertyName in reader.Properties)
			{
				// Every stored property is skipped, and the element comes back
				// default-constructed.
				switch(propertyName)
				{
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BasePlotViewData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BasePlotViewDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BasePlotViewDataArray() : base(typeof(BasePlotViewData[]), ES3UserType_BasePlotViewData.Instance)
		{
			Instance = this;
		}
	}
	#endregion

	#region ES3UserType_BaseRecordData
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("RecordType", "Key")]
	public class ES3UserType_BaseRecordData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BaseRecordData() : base(typeof(BaseRecordData))
		{ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BaseRecordData)obj;
			// RecordType is written through the generic enum handler and Key as a string. Both
			// names must match the case labels below.
			writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BaseRecordData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "RecordType":
						// Converts the stored enum value back to EGameRecordType.
						instance.RecordType = reader.Read<EGameRecordType>(ES3Type_enum.Instance);
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new BaseRecordData with RecordType and Key restored when they are present.
			var instance = new BaseRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BaseRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BaseRecordDataArray() : base(typeof(BaseRecordData[]), ES3UserType_BaseRecordData.Instance)
		{
			Instance = this;
		}
	}
	#endregion

	#region ES3UserType_BaseResourceReference
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Key", "_cacheObj")]
	public class ES3UserType_BaseResourceReference : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BaseResourceReference() : base(typeof(BaseResourceReference))
		{ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BaseResourceReference)obj;
			// Key is the only field written. The reference is saved as its key alone.
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BaseResourceReference)obj;
			foreach(string propertyName in reader.Properties)
			{
				// Restores Key and skips every other name, so fields that were not saved stay at
				// their constructor values after a load.
				if (propertyName == "Key")
				{
					instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
				}
				else
				{
					reader.Skip();
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Default-constructs the reference and fills in its Key.
			var instance = new BaseResourceReference();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BaseResourceReferenceArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Wraps ES3UserType_BaseResourceReference.Instance, so that handler must be constructed
		/// before this array handler.
		/// </summary>
		public ES3UserType_BaseResourceReferenceArray() : base(typeof(BaseResourceReference[]), ES3UserType_BaseResourceReference.Instance)
		{
			Instance = this;
		}
	}
	#endregion
}
#pragma warning restore 0219
