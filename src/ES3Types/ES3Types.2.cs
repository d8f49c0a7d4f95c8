/*
 * Each type here serializes one data class from the MOD namespace with the ES3 save system:
 * WriteObject stores every listed field under a string key, and ReadObject restores fields by
 * matching those keys. The array type after each object type reuses that object type as its
 * element serializer. The static Instance fields are shared state: each constructor stores itself
 * there, and other serializers read those fields when they write or read nested values. The string
 * keys are the stored format, so the write list, the attribute list and the read cases must use
 * the same spelling.
 */
using System;

using System.Collections.Generic;

using ES3Internal;

namespace ES3Types
{

/// <summary>
/// Preserve keeps Unity's code stripping from removing this class, which may only ever be reached
/// through reflection; the attribute lists the same key names that WriteObject writes and that
/// ReadObject switches on.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] {"IsSelf","UseFrameEffect","FxPath","FxPathReference","EffectName","EffectAnimName","Duration","PlayCenterPoint","UseSameFx","PointUseFrameEffect","PlayCenterPointFxPath","PointFxPathReference","PointEffectName","PointEffectAnimName","PointType","IsGroupCenter","DelayTime"})]
public class  ES3UserType_MOD_PlayRoleEffectData : ES3ObjectType
{
	// Holds the most recently constructed serializer for PlayRoleEffectData; it stays null until
	// the constructor runs, and the array type below reads it at that point.
	public static ES3Type Instance = null;

	// Registers the handled type with the base class, publishes this object through Instance and
	// sets priority to 1, as every object type in this file does.
	public  ES3UserType_MOD_PlayRoleEffectData() : base(typeof(global::MOD.PlayRoleEffectData)){Instance = this; priority = 1;}
	// Writes the seventeen fields in a fixed order, each under its key and with the serializer for
	// its field type; the order of writes is not required by ReadObject, which matches on names.
	protected override void WriteObject(object obj, ES3Writer writer)
	{
	var instance = (global::MOD.PlayRoleEffectData)obj;
			writer.WriteProperty("IsSelf", instance.IsSelf, ES3Type_bool.Instance);
			writer.WriteProperty("UseFrameEffect", instance.UseFrameEffect, ES3Type_bool.Instance);
			writer.WriteProperty("FxPath", instance.FxPath, ES3Type_string.Instance);
			// Nested reference objects go through another user type's static Instance, so that
			// serializer must already be constructed when this write runs, or a null serializer is
			// passed.
			writer.WriteProperty("FxPathReference", instance.FxPathReference, ES3UserType_PrefabResoureReference.Instance);
			writer.WriteProperty("EffectName", instance.EffectName, ES3Type_string.Instance);
			writer.WriteProperty("EffectAnimName", instance.EffectAnimName, ES3Type_string.Instance);
			writer.WriteProperty("Duration", instance.Duration, ES3Type_float.Instance);
			writer.WriteProperty("PlayCenterPoint", instance.PlayCenterPoint, ES3Type_bool.Instance);
			writer.WriteProperty("UseSameFx", instance.UseSameFx, ES3Type_bool.Instance);
			writer.WriteProperty("PointUseFrameEffect", instance.PointUseFrameEffect, ES3Type_bool.Instance);
			writer.WriteProperty("PlayCenterPointFxPath", instance.PlayCenterPointFxPath, ES3Type_string.Instance);
			writer.WriteProperty("PointFxPathReference", instance.PointFxPathReference, ES3UserType_PrefabResoureReference.Instance);
			writer.WriteProperty("PointEffectName", instance.PointEffectName, ES3Type_string.Instance);
			writer.WriteProperty("PointEffectAnimName", instance.PointEffectAnimName, ES3Type_string.Instance);
			// Enums are written through the shared enum serializer; on read, the generic argument
			// ERolePointType supplies the concrete enum type.
			writer.WriteProperty("PointType", instance.PointType, ES3Type_enum.Instance);
			writer.WriteProperty("IsGroupCenter", instance.IsGroupCenter, ES3Type_bool.Instance);
			writer.WriteProperty("DelayTime", instance.DelayTime, ES3Type_float.Instance);
	}

	// Fills an existing object rather than creating one, so a key absent from the stored data
	// leaves that field unchanged; for example, data holding only "Duration" sets Duration and
	// leaves the other sixteen fields as they were.
	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
	 	var instance = (global::MOD.PlayRoleEffectData)obj;
		// Keys arrive in whatever order they were stored, and each iteration has to consume
		// exactly one value so that the next key lines up.
		foreach(string propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				
				case "IsSelf":
					instance.IsSelf = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "UseFrameEffect":
					instance.UseFrameEffect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "FxPath":
					instance.FxPath = reader.Read<System.String>(ES3Type_string.Instance);
					break;
				case "FxPathReference":
					instance.FxPathReference = reader.Read<global::PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
					break;
				case "EffectName":
					instance.EffectName = reader.Read<System.String>(ES3Type_string.Instance);
					break;
				case "EffectAnimName":
					instance.EffectAnimName = reader.Read<System.String>(ES3Type_string.Instance);
					break;
				case "Duration":
					instance.Duration = reader.Read<System.Single>(ES3Type_float.Instance);
					break;
				case "PlayCenterPoint":
					instance.PlayCenterPoint = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "UseSameFx":
					instance.UseSameFx = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "PointUseFrameEffect":
					instance.PointUseFrameEffect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "PlayCenterPointFxPath":
					instance.PlayCenterPointFxPath = reader.Read<System.String>(ES3Type_string.Instance);
					break;
				case "PointFxPathReference":
					instance.PointFxPathReference = reader.Read<global::PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
					break;
				case "PointEffectName":
					instance.PointEffectName = reader.Read<System.String>(ES3Type_string.Instance);
					break;
				case "PointEffectAnimName":
					instance.PointEffectAnimName = reader.Read<System.String>(ES3Type_string.Instance);
					break;
				case "PointType":
					instance.PointType = reader.Read<global::ERolePointType>(ES3Type_enum.Instance);
					break;
				case "IsGroupCenter":
					instance.IsGroupCenter = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "DelayTime":
					instance.DelayTime = reader.Read<System.Single>(ES3Type_float.Instance);
					break;
				// Consumes the value of an unrecognised key, such as one for a field that no
				// longer exists, so that loading continues instead of desynchronising.
				default:
					reader.Skip();
					break;
			}
		}
	}

	// Builds a fresh object with the parameterless constructor and delegates to the filling
	// overload, so any default set by that constructor survives for missing keys.
	protected override object ReadObject<T>(ES3Reader reader)
	{
	    var instance = new global::MOD.PlayRoleEffectData();
		ReadObject<T>(reader, instance);
		return instance;
	}
}


/// <summary>
/// Serializes PlayRoleEffectData arrays by handing each element to the object serializer above.
/// </summary>
public class ES3UserType_MOD_PlayRoleEffectDataArray : ES3ArrayType
{
	public static ES3Type Instance;

	/// <summary>
	/// The element serializer is read from ES3UserType_MOD_PlayRoleEffectData.Instance at
	/// construction time, so that object type must be constructed first; otherwise the array type
	/// is built with a null element serializer.
	/// </summary>
	public ES3UserType_MOD_PlayRoleEffectDataArray() : base(typeof(global::MOD.PlayRoleEffectData[]), ES3UserType_MOD_PlayRoleEffectData.Instance)
	{
		Instance = this;
	}
}




/// <summary>
/// Serializer for PlaySceneEffectData, following the same key-matching scheme with eleven keys.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] {"UseFrameEffect","FxPath","FxPathReference","EffectName","EffectAnimName","IsLoop","Duration","PointType","RolePointType","OffSet","DelayTime"})]
public class  ES3UserType_MOD_PlaySceneEffectData : ES3ObjectType
{
	public static ES3Type Instance = null;

	// As with the other types, construction must happen before the matching array type is built,
	// because that array type copies Instance.
	public  ES3UserType_MOD_PlaySceneEffectData() : base(typeof(global::MOD.PlaySceneEffectData)){Instance = this; priority = 1;}
	protected override void WriteObject(object obj, ES3Writer writer)
	{
	var instance = (global::MOD.PlaySceneEffectData)obj;
			writer.WriteProperty("UseFrameEffect", instance.UseFrameEffect, ES3Type_bool.Instance);
			writer.WriteProperty("FxPath", instance.FxPath, ES3Type_string.Instance);
			writer.WriteProperty("FxPathReference", instance.FxPathReference, ES3UserType_PrefabResoureReference.Instance);
			writer.WriteProperty("EffectName", instance.EffectName, ES3Type_string.Instance);
			writer.WriteProperty("EffectAnimName", instance.EffectAnimName, ES3Type_string.Instance);
			writer.WriteProperty("IsLoop", instance.IsLoop, ES3Type_bool.Instance);
			writer.WriteProperty("Duration", instance.Duration, ES3Type_float.Instance);
			writer.WriteProperty("PointType", instance.PointType, ES3Type_enum.Instance);
			writer.WriteProperty("RolePointType", instance.RolePointType, ES3Type_enum.Instance);
			// OffSet is stored as a Unity Vector3 through the built-in Vector3 serializer, not as
			// three separate floats.
			writer.WriteProperty("OffSet", instance.OffSet, ES3Type_Vector3.Instance);
			writer.WriteProperty("DelayTime", instance.DelayTime, ES3Type_float.Instance);
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
	 	var instance = (global::MOD.PlaySceneEffectData)obj;
		foreach(string propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				
				case "UseFrameEffect":
					instance.UseFrameEffect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "FxPath":
					instance.FxPath = reader.Read<System.String>(ES3Type_string.Instance);
					break;
				case "FxPathReference":
					instance.FxPathReference = reader.Read<global::PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
					break;
				case "EffectName":
					instance.EffectName = reader.Read<System.String>(ES3Type_string.Instance);
					break;
				case "EffectAnimName":
					instance.EffectAnimName = reader.Read<System.String>(ES3Type_string.Instance);
					break;
				case "IsLoop":
					instance.IsLoop = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "Duration":
					instance.Duration = reader.Read<System.Single>(ES3Type_float.Instance);
					break;
				case "PointType":
					// PointType and RolePointType both use the shared enum serializer but are read
					// as different enum types, EScenePointType and ERolePointType, so each case
					// must keep its own generic argument.
					instance.PointType = reader.Read<global::EScenePointType>(ES3Type_enum.Instance);
					break;
				case "RolePointType":
					instance.RolePointType = reader.Read<global::ERolePointType>(ES3Type_enum.Instance);
					break;
				case "OffSet":
					instance.OffSet = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
					break;
				case "DelayTime":
					instance.DelayTime = reader.Read<System.Single>(ES3Type_float.Instance);
					break;
				default:
					reader.Skip();
					break;
			}
		}
	}

	// Creates a PlaySceneEffectData and fills it; keys absent from the stored data keep the values
	// from construction.
	protected override object ReadObject<T>(ES3Reader reader)
	{
	    var instance = new global::MOD.PlaySceneEffectData();
		ReadObject<T>(reader, instance);
		return instance;
	}
}


public class ES3UserType_MOD_PlaySceneEffectDataArray : ES3ArrayType
{
	public static ES3Type Instance;

	/// <summary>
	/// Uses the PlaySceneEffectData serializer's Instance as the element serializer, which has the
	/// same construction-order requirement as the other array types.
	/// </summary>
	public ES3UserType_MOD_PlaySceneEffectDataArray() : base(typeof(global::MOD.PlaySceneEffectData[]), ES3UserType_MOD_PlaySceneEffectData.Instance)
	{
		Instance = this;
	}
}




/// <summary>
/// Serializer for PlaySoundData with four keys; the clip itself is delegated to the AudioClipData
/// user type.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] {"AudioClip","IsLoop","StopOnBattleFinish","DelayTime"})]
public class  ES3UserType_MOD_PlaySoundData : ES3ObjectType
{
	public static ES3Type Instance = null;

	public  ES3UserType_MOD_PlaySoundData() : base(typeof(global::MOD.PlaySoundData)){Instance = this; priority = 1;}
	protected override void WriteObject(object obj, ES3Writer writer)
	{
	var instance = (global::MOD.PlaySoundData)obj;
			// AudioClip is written through ES3UserType_AudioClipData.Instance, so that serializer
			// must exist before any PlaySoundData is saved.
			writer.WriteProperty("AudioClip", instance.AudioClip, ES3UserType_AudioClipData.Instance);
			writer.WriteProperty("IsLoop", instance.IsLoop, ES3Type_bool.Instance);
			writer.WriteProperty("StopOnBattleFinish", instance.StopOnBattleFinish, ES3Type_bool.Instance);
			writer.WriteProperty("DelayTime", instance.DelayTime, ES3Type_float.Instance);
	}

	// Restores the four keys by name; an unknown key is skipped, and a missing one leaves the
	// current field value.
	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
	 	var instance = (global::MOD.PlaySoundData)obj;
		foreach(string propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				
				case "AudioClip":
					instance.AudioClip = reader.Read<global::AudioClipData>(ES3UserType_AudioClipData.Instance);
					break;
				case "IsLoop":
					instance.IsLoop = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "StopOnBattleFinish":
					instance.StopOnBattleFinish = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "DelayTime":
					instance.DelayTime = reader.Read<System.Single>(ES3Type_float.Instance);
					break;
				default:
					reader.Skip();
					break;
			}
		}
	}

	// Creates a PlaySoundData with its parameterless constructor before filling it.
	protected override object ReadObject<T>(ES3Reader reader)
	{
	    var instance = new global::MOD.PlaySoundData();
		ReadObject<T>(reader, instance);
		return instance;
	}
}


public class ES3UserType_MOD_PlaySoundDataArray : ES3ArrayType
{
	public static ES3Type Instance;

	/// <summary>
	/// Builds the PlaySoundData array serializer from the element serializer's current Instance.
	/// </summary>
	public ES3UserType_MOD_PlaySoundDataArray() : base(typeof(global::MOD.PlaySoundData[]), ES3UserType_MOD_PlaySoundData.Instance)
	{
		Instance = this;
	}
}




/// <summary>
/// Serializer for RelationSkillData, which nests four other user types and stores an integer Id
/// plus a string key.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] {"Id","Name","Des","RelationSprite","CheckSelectOperation","CanRemedy","RuleModuleActionCostLimit","EditorSheetKey"})]
public class  ES3UserType_MOD_RelationSkillData : ES3ObjectType
{
	public static ES3Type Instance = null;

	public  ES3UserType_MOD_RelationSkillData() : base(typeof(global::MOD.RelationSkillData)){Instance = this; priority = 1;}
	protected override void WriteObject(object obj, ES3Writer writer)
	{
	var instance = (global::MOD.RelationSkillData)obj;
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			// Name and Des use the same localization key serializer, so a change to that type's
			// stored format affects both fields.
			writer.WriteProperty("Name", instance.Name, ES3UserType_LocalizationRealtionSKillKeyData.Instance);
			writer.WriteProperty("Des", instance.Des, ES3UserType_LocalizationRealtionSKillKeyData.Instance);
			writer.WriteProperty("RelationSprite", instance.RelationSprite, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("CheckSelectOperation", instance.CheckSelectOperation, ES3UserType_CheckSelectOperationData.Instance);
			writer.WriteProperty("CanRemedy", instance.CanRemedy, ES3Type_bool.Instance);
			// RuleModuleActionCostLimit is delegated to the ActionCostLimitData serializer in the
			// same namespace, so its keys are handled there and not here.
			writer.WriteProperty("RuleModuleActionCostLimit", instance.RuleModuleActionCostLimit, ES3UserType_MOD_ActionCostLimitData.Instance);
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
	}

	// Reads each key into the matching field; Id is read as a 32-bit integer, the type it was
	// written with.
	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
	 	var instance = (global::MOD.RelationSkillData)obj;
		foreach(string propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				
				case "Id":
					instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
					break;
				case "Name":
					instance.Name = reader.Read<global::LocalizationRealtionSKillKeyData>(ES3UserType_LocalizationRealtionSKillKeyData.Instance);
					break;
				case "Des":
					instance.Des = reader.Read<global::LocalizationRealtionSKillKeyData>(ES3UserType_LocalizationRealtionSKillKeyData.Instance);
					break;
				case "RelationSprite":
					instance.RelationSprite = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
					break;
				case "CheckSelectOperation":
					instance.CheckSelectOperation = reader.Read<global::CheckSelectOperationData>(ES3UserType_CheckSelectOperationData.Instance);
					break;
				case "CanRemedy":
					instance.CanRemedy = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "RuleModuleActionCostLimit":
					instance.RuleModuleActionCostLimit = reader.Read<global::MOD.ActionCostLimitData>(ES3UserType_MOD_ActionCostLimitData.Instance);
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

	// Creates a RelationSkillData and populates it from the reader.
	protected override object ReadObject<T>(ES3Reader reader)
	{
	    var instance = new global::MOD.RelationSkillData();
		ReadObject<T>(reader, instance);
		return instance;
	}
}


public class ES3UserType_MOD_RelationSkillDataArray : ES3ArrayType
{
	public static ES3Type Instance;

	/// <summary>
	/// Element serializer taken from ES3UserType_MOD_RelationSkillData.Instance when this array
	/// type is constructed.
	/// </summary>
	public ES3UserType_MOD_RelationSkillDataArray() : base(typeof(global::MOD.RelationSkillData[]), ES3UserType_MOD_RelationSkillData.Instance)
	{
		Instance = this;
	}
}




/// <summary>
/// Serializer for ReplaceChargingConfigData: two simple fields plus two lists.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] {"DisableTrigger","TriggerType","ItemCheckList","BaseOptions"})]
public class  ES3UserType_MOD_ReplaceChargingConfigData : ES3ObjectType
{
	public static ES3Type Instance = null;

	public  ES3UserType_MOD_ReplaceChargingConfigData() : base(typeof(global::MOD.ReplaceChargingConfigData)){Instance = this; priority = 1;}
	protected override void WriteObject(object obj, ES3Writer writer)
	{
	var instance = (global::MOD.ReplaceChargingConfigData)obj;
			writer.WriteProperty("DisableTrigger", instance.DisableTrigger, ES3Type_bool.Instance);
			writer.WriteProperty("TriggerType", instance.TriggerType, ES3Type_enum.Instance);
			// List fields have no fixed serializer instance here; the serializer is looked up by
			// type at the moment of each write.
			writer.WriteProperty("ItemCheckList", instance.ItemCheckList, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::ItemEvent.BaseItemCheck>)));
			writer.WriteProperty("BaseOptions", instance.BaseOptions, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.ItemBaseOption>)));
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
	 	var instance = (global::MOD.ReplaceChargingConfigData)obj;
		foreach(string propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				
				case "DisableTrigger":
					instance.DisableTrigger = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "TriggerType":
					instance.TriggerType = reader.Read<global::MOD.EUseTriggerType>(ES3Type_enum.Instance);
					break;
				case "ItemCheckList":
					// The list read passes no serializer and depends on the generic argument, so
					// it must name the same list type used in the lookup on the write side.
					instance.ItemCheckList = reader.Read<System.Collections.Generic.List<global::ItemEvent.BaseItemCheck>>();
					break;
				case "BaseOptions":
					instance.BaseOptions = reader.Read<System.Collections.Generic.List<global::MOD.ItemBaseOption>>();
					break;
				default:
					reader.Skip();
					break;
			}
		}
	}

	// Creates a ReplaceChargingConfigData and fills it; a list key absent from the data leaves
	// that list as the constructor set it.
	protected override object ReadObject<T>(ES3Reader reader)
	{
	    var instance = new global::MOD.ReplaceChargingConfigData();
		ReadObject<T>(reader, instance);
		return instance;
	}
}


public class ES3UserType_MOD_ReplaceChargingConfigDataArray : ES3ArrayType
{
	public static ES3Type Instance;

	/// <summary>
	/// Array serializer for ReplaceChargingConfigData, built from the object serializer's Instance.
	/// </summary>
	public ES3UserType_MOD_ReplaceChargingConfigDataArray() : base(typeof(global::MOD.ReplaceChargingConfigData[]), ES3UserType_MOD_ReplaceChargingConfigData.Instance)
	{
		Instance = this;
	}
}




/// <summary>
/// Serializer for ResultFuncData: a flag plus four lists of GamePlayEvent.BaseOption, one for each
/// outcome key.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] {"IgnoreGreatResult","GreatSuccessOpts","SuccessOpts","FailOpts","GreatFailOpts"})]
public class  ES3UserType_MOD_ResultFuncData : ES3ObjectType
{
	public static ES3Type Instance = null;

	public  ES3UserType_MOD_ResultFuncData() : base(typeof(global::MOD.ResultFuncData)){Instance = this; priority = 1;}
	protected override void WriteObject(object obj, ES3Writer writer)
	{
	var instance = (global::MOD.ResultFuncData)obj;
			writer.WriteProperty("IgnoreGreatResult", instance.IgnoreGreatResult, ES3Type_bool.Instance);
			// Each of the four list writes looks up the serializer for List of BaseOption again,
			// using the same type each time.
			writer.WriteProperty("GreatSuccessOpts", instance.GreatSuccessOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::GamePlayEvent.BaseOption>)));
			writer.WriteProperty("SuccessOpts", instance.SuccessOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::GamePlayEvent.BaseOption>)));
			writer.WriteProperty("FailOpts", instance.FailOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::GamePlayEvent.BaseOption>)));
			writer.WriteProperty("GreatFailOpts", instance.GreatFailOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::GamePlayEvent.BaseOption>)));
	}

	// Reads the flag and any of the four outcome lists present in the data, in stored order.
	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
	 	var instance = (global::MOD.ResultFuncData)obj;
		foreach(string propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				
				case "IgnoreGreatResult":
					instance.IgnoreGreatResult = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "GreatSuccessOpts":
					instance.GreatSuccessOpts = reader.Read<System.Collections.Generic.List<global::GamePlayEvent.BaseOption>>();
					break;
				case "SuccessOpts":
					instance.SuccessOpts = reader.Read<System.Collections.Generic.List<global::GamePlayEvent.BaseOption>>();
					break;
				case "FailOpts":
					instance.FailOpts = reader.Read<System.Collections.Generic.List<global::GamePlayEvent.BaseOption>>();
					break;
				case "GreatFailOpts":
					instance.GreatFailOpts = reader.Read<System.Collections.Generic.List<global::GamePlayEvent.BaseOption>>();
					break;
				default:
					reader.Skip();
					break;
			}
		}
	}

	// Creates a ResultFuncData and populates it through the filling overload.
	protected override object ReadObject<T>(ES3Reader reader)
	{
	    var instance = new global::MOD.ResultFuncData();
		ReadObject<T>(reader, instance);
		return instance;
	}
}


public class ES3UserType_MOD_ResultFuncDataArray : ES3ArrayType
{
	public static ES3Type Instance;

	/// <summary>
	/// Uses ES3UserType_MOD_ResultFuncData.Instance as the element serializer for ResultFuncData
	/// arrays.
	/// </summary>
	public ES3UserType_MOD_ResultFuncDataArray() : base(typeof(global::MOD.ResultFuncData[]), ES3UserType_MOD_ResultFuncData.Instance)
	{
		Instance = this;
	}
}




/// <summary>
/// Uses the same five key names as ResultFuncData, but the lists hold ItemBaseOption, so the data
/// class being read decides the element type, not the keys.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] {"IgnoreGreatResult","GreatSuccessOpts","SuccessOpts","FailOpts","GreatFailOpts"})]
public class  ES3UserType_MOD_ResultItemFuncData : ES3ObjectType
{
	public static ES3Type Instance = null;

	public  ES3UserType_MOD_ResultItemFuncData() : base(typeof(global::MOD.ResultItemFuncData)){Instance = this; priority = 1;}
	protected override void WriteObject(object obj, ES3Writer writer)
	{
	var instance = (global::MOD.ResultItemFuncData)obj;
			writer.WriteProperty("IgnoreGreatResult", instance.IgnoreGreatResult, ES3Type_bool.Instance);
			// The serializer lookup names List of ItemBaseOption; the matching reads below must
			// keep that same generic argument.
			writer.WriteProperty("GreatSuccessOpts", instance.GreatSuccessOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.ItemBaseOption>)));
			writer.WriteProperty("SuccessOpts", instance.SuccessOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.ItemBaseOption>)));
			writer.WriteProperty("FailOpts", instance.FailOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.ItemBaseOption>)));
			writer.WriteProperty("GreatFailOpts", instance.GreatFailOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.ItemBaseOption>)));
	}

	// Same key handling as the other result types, with the lists read as ItemBaseOption lists.
	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
	 	var instance = (global::MOD.ResultItemFuncData)obj;
		foreach(string propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				
				case "IgnoreGreatResult":
					instance.IgnoreGreatResult = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "GreatSuccessOpts":
					instance.GreatSuccessOpts = reader.Read<System.Collections.Generic.List<global::MOD.ItemBaseOption>>();
					break;
				case "SuccessOpts":
					instance.SuccessOpts = reader.Read<System.Collections.Generic.List<global::MOD.ItemBaseOption>>();
					break;
				case "FailOpts":
					instance.FailOpts = reader.Read<System.Collections.Generic.List<global::MOD.ItemBaseOption>>();
					break;
				case "GreatFailOpts":
					instance.GreatFailOpts = reader.Read<System.Collections.Generic.List<global::MOD.ItemBaseOption>>();
					break;
				default:
					reader.Skip();
					break;
			}
		}
	}

	// Creates a ResultItemFuncData and fills it from the reader.
	protected override object ReadObject<T>(ES3Reader reader)
	{
	    var instance = new global::MOD.ResultItemFuncData();
		ReadObject<T>(reader, instance);
		return instance;
	}
}


public class ES3UserType_MOD_ResultItemFuncDataArray : ES3ArrayType
{
	public static ES3Type Instance;

	/// <summary>
	/// Array serializer built from the ResultItemFuncData serializer's Instance.
	/// </summary>
	public ES3UserType_MOD_ResultItemFuncDataArray() : base(typeof(global::MOD.ResultItemFuncData[]), ES3UserType_MOD_ResultItemFuncData.Instance)
	{
		Instance = this;
	}
}




/// <summary>
/// Third variant with the same five keys, where the outcome lists hold TraitEvent.BaseTraitOption
/// elements.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] {"IgnoreGreatResult","GreatSuccessOpts","SuccessOpts","FailOpts","GreatFailOpts"})]
public class  ES3UserType_MOD_ResultTraitFuncData : ES3ObjectType
{
	public static ES3Type Instance = null;

	public  ES3UserType_MOD_ResultTraitFuncData() : base(typeof(global::MOD.ResultTraitFuncData)){Instance = this; priority = 1;}
	protected override void WriteObject(object obj, ES3Writer writer)
	{
	var instance = (global::MOD.ResultTraitFuncData)obj;
			writer.WriteProperty("IgnoreGreatResult", instance.IgnoreGreatResult, ES3Type_bool.Instance);
			// The list serializer for BaseTraitOption is found by type at each write rather than
			// stored in a field.
			writer.WriteProperty("GreatSuccessOpts", instance.GreatSuccessOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.TraitEvent.BaseTraitOption>)));
			writer.WriteProperty("SuccessOpts", instance.SuccessOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.TraitEvent.BaseTraitOption>)));
			writer.WriteProperty("FailOpts", instance.FailOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.TraitEvent.BaseTraitOption>)));
			writer.WriteProperty("GreatFailOpts", instance.GreatFailOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.TraitEvent.BaseTraitOption>)));
	}

	// Restores the flag and trait option lists by key, skipping any key it does not handle.
	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
	 	var instance = (global::MOD.ResultTraitFuncData)obj;
		foreach(string propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				
				case "IgnoreGreatResult":
					instance.IgnoreGreatResult = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "GreatSuccessOpts":
					instance.GreatSuccessOpts = reader.Read<System.Collections.Generic.List<global::MOD.TraitEvent.BaseTraitOption>>();
					break;
				case "SuccessOpts":
					instance.SuccessOpts = reader.Read<System.Collections.Generic.List<global::MOD.TraitEvent.BaseTraitOption>>();
					break;
				case "FailOpts":
					instance.FailOpts = reader.Read<System.Collections.Generic.List<global::MOD.TraitEvent.BaseTraitOption>>();
					break;
				case "GreatFailOpts":
					instance.GreatFailOpts = reader.Read<System.Collections.Generic.List<global::MOD.TraitEvent.BaseTraitOption>>();
					break;
				default:
					reader.Skip();
					break;
			}
		}
	}

	// Creates a ResultTraitFuncData and populates it.
	protected override object ReadObject<T>(ES3Reader reader)
	{
	    var instance = new global::MOD.ResultTraitFuncData();
		ReadObject<T>(reader, instance);
		return instance;
	}
}


public class ES3UserType_MOD_ResultTraitFuncDataArray : ES3ArrayType
{
	public static ES3Type Instance;

	/// <summary>
	/// Element serializer for ResultTraitFuncData arrays, read from the object serializer's
	/// Instance at construction.
	/// </summary>
	public ES3UserType_MOD_ResultTraitFuncDataArray() : base(typeof(global::MOD.ResultTraitFuncData[]), ES3UserType_MOD_ResultTraitFuncData.Instance)
	{
		Instance = this;
	}
}




/// <summary>
/// Serializer for RoleAttrData, whose three fields are all enums.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] {"ExtrAttr","Attr","SystemAttr"})]
public class  ES3UserType_MOD_RoleAttrData : ES3ObjectType
{
	public static ES3Type Instance = null;

	public  ES3UserType_MOD_RoleAttrData() : base(typeof(global::MOD.RoleAttrData)){Instance = this; priority = 1;}
	protected override void WriteObject(object obj, ES3Writer writer)
	{
	var instance = (global::MOD.RoleAttrData)obj;
			// All three enums share one enum serializer instance when written; only the read side
			// names the separate enum types.
			writer.WriteProperty("ExtrAttr", instance.ExtrAttr, ES3Type_enum.Instance);
			writer.WriteProperty("Attr", instance.Attr, ES3Type_enum.Instance);
			writer.WriteProperty("SystemAttr", instance.SystemAttr, ES3Type_enum.Instance);
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
	 	var instance = (global::MOD.RoleAttrData)obj;
		foreach(string propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				
				case "ExtrAttr":
					// ExtrAttr, Attr and SystemAttr are read as ERoleExtraAttribute,
					// EHeroAttribute and ERoleSystemAttribute; swapping these generic arguments
					// would read values into the wrong enum type.
					instance.ExtrAttr = reader.Read<global::ERoleExtraAttribute>(ES3Type_enum.Instance);
					break;
				case "Attr":
					instance.Attr = reader.Read<global::EHeroAttribute>(ES3Type_enum.Instance);
					break;
				case "SystemAttr":
					instance.SystemAttr = reader.Read<global::ERoleSystemAttribute>(ES3Type_enum.Instance);
					break;
				default:
					reader.Skip();
					break;
			}
		}
	}

	// Creates a RoleAttrData and fills whichever of the three keys are present.
	protected override object ReadObject<T>(ES3Reader reader)
	{
	    var instance = new global::MOD.RoleAttrData();
		ReadObject<T>(reader, instance);
		return instance;
	}
}


/// <summary>
/// Serializes RoleAttrData arrays by delegating each element to the object serializer above.
/// </summary>
public class ES3UserType_MOD_RoleAttrDataArray : ES3ArrayType
{
	public static ES3Type Instance;

	/// <summary>
	/// Instance is assigned only after the base constructor has captured the element serializer, so
	/// this type can be looked up through Instance only once construction finishes.
	/// </summary>
	public ES3UserType_MOD_RoleAttrDataArray() : base(typeof(global::MOD.RoleAttrData[]), ES3UserType_MOD_RoleAttrData.Instance)
	{
		Instance = this;
	}
}

}
