/*
 * Teaches Easy Save 3 to write and read a set of battle skill event data classes nested in
 * BattleSkillEvent. Each data class gets its own ES3ObjectType subclass, and most also get an
 * ES3ArrayType subclass for arrays of that class. Writing goes through WriteObject, which emits
 * each listed member as a named property with an explicit ES3 type. Reading goes through
 * ReadObject, which walks the stored property names and assigns each matching member. Every type
 * class stores itself in a static Instance field when constructed, and every array class hands the
 * element class's Instance to its base. Element types must therefore be constructed before their
 * array types.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
/// <summary>
/// Preserve keeps Unity's code stripping from removing this class, which is only reached by
/// reflection. ES3PropertiesAttribute lists the eleven members this type handles, the same names
/// and order WriteObject uses.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute("RoleFilter", "EnableMaxMinFilter", "Attribute", "Skill", "ExtraAttr", "MaxMinType", "EnableDistanceFilter", "DistanceFilterType", "EnableBuffLayerFilter", "BuffId", "BuffLayerMaxMinType")]
public class ES3UserType_BattleSkillEvent_BattleRoleFilter : ES3ObjectType
{
    /// <summary>
    /// Holds the most recently constructed instance of this type. The array class below reads it at
    /// construction, and the Write and Read calls elsewhere can use it to skip a type lookup.
    /// </summary>
    public static ES3Type Instance = null;

    /// <summary>
    /// Registers BattleSkillEvent.BattleRoleFilter as the handled type and publishes this object
    /// through Instance. Until this constructor runs, Instance stays null.
    /// </summary>
    public ES3UserType_BattleSkillEvent_BattleRoleFilter() : base(typeof(BattleSkillEvent.BattleRoleFilter))
    {
        Instance = this;
		// Sets the priority field inherited from the ES3 base type. Every type class in this
		// document uses the same value, 1.
		priority = 1;
    }

    
    /// <summary>
    /// Writes each member as a key/value pair whose key is the member name as a string literal.
    /// Readers match on those exact strings, so renaming a key here without changing the matching
    /// case in ReadObject makes older data fall into the skip branch.
    /// </summary>
    protected override void WriteObject(object obj, ES3Writer writer)
    {
        var instance = (BattleSkillEvent.BattleRoleFilter)obj;
        // The list has no fixed static ES3 type, so one is looked up or built for the exact
        // generic type List<RoleFilterData>. Each element is then written by whatever ES3 type
        // handles RoleFilterData.
        writer.WriteProperty("RoleFilter", instance.RoleFilter, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleSkillEvent.BattleRoleFilter.RoleFilterData>)));
        writer.WriteProperty("EnableMaxMinFilter", instance.EnableMaxMinFilter, ES3Type_bool.Instance);
        // All enum members in this class, Attribute, Skill, ExtraAttr, MaxMinType,
        // DistanceFilterType and BuffLayerMaxMinType, go through the shared enum handler. The
        // concrete enum type comes back only from the generic argument used in ReadObject.
        writer.WriteProperty("Attribute", instance.Attribute, ES3Type_enum.Instance);
        writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
        writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Type_enum.Instance);
        writer.WriteProperty("MaxMinType", instance.MaxMinType, ES3Type_enum.Instance);
        writer.WriteProperty("EnableDistanceFilter", instance.EnableDistanceFilter, ES3Type_bool.Instance);
        writer.WriteProperty("DistanceFilterType", instance.DistanceFilterType, ES3Type_enum.Instance);
        writer.WriteProperty("EnableBuffLayerFilter", instance.EnableBuffLayerFilter, ES3Type_bool.Instance);
        writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
		// MaxMinType and BuffLayerMaxMinType share the enum type EValueMinMaxType but are stored
		// under separate keys, so each round-trips independently.
		writer.WriteProperty("BuffLayerMaxMinType", instance.BuffLayerMaxMinType, ES3Type_enum.Instance);
	}

    /// <summary>
    /// Fills an existing object rather than creating one. Properties may arrive in any order. A
    /// member whose key is absent keeps its current value, and a key that appears twice is assigned
    /// twice, so the last value wins.
    /// </summary>
    protected override void ReadObject<T>(ES3Reader reader, object obj)
    {
        var instance = (BattleSkillEvent.BattleRoleFilter)obj;
        // reader.Properties yields one stored property name at a time. The matching case must
        // consume that property's value, either by Read or by Skip, before the loop moves to the
        // next name.
        foreach(string propertyName in reader.Properties)
        {
            switch(propertyName)
            {
                case "RoleFilter":
                    // Read with no explicit ES3 type resolves the list handler from the generic
                    // argument, mirroring the GetES3Type lookup used when writing.
                    instance.RoleFilter = reader.Read<System.Collections.Generic.List<BattleSkillEvent.BattleRoleFilter.RoleFilterData>>();
                    break;
                case "EnableMaxMinFilter":
                    instance.EnableMaxMinFilter = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                    break;
                case "Attribute":
                    // The generic argument names the enum type that the shared enum handler should
                    // produce. It must match the member's declared type for the assignment to
                    // compile.
                    instance.Attribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
                    break;
                case "Skill":
                    instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
                    break;
                case "ExtraAttr":
                    instance.ExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
                    break;
                case "MaxMinType":
                    instance.MaxMinType = reader.Read<BattleSkillEvent.BattleRoleFilter.EValueMinMaxType>(ES3Type_enum.Instance);
                    break;
                case "EnableDistanceFilter":
                    instance.EnableDistanceFilter = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                    break;
                case "DistanceFilterType":
                    instance.DistanceFilterType = reader.Read<BattleSkillEvent.BattleRoleFilter.EDistanceFilterType>(ES3Type_enum.Instance);
                    break;
                case "EnableBuffLayerFilter":
                    instance.EnableBuffLayerFilter = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                    break;
                case "BuffId":
                    instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
                    break;
				case "BuffLayerMaxMinType":
					instance.BuffLayerMaxMinType = reader.Read<BattleSkillEvent.BattleRoleFilter.EValueMinMaxType>(ES3Type_enum.Instance);
					break;
				// Any stored key not listed above, such as one left from a member that has since
				// been removed, has its value skipped. Without this, the reader would stay
				// positioned on the unread value and the next property name could not be read.
				default:
                    reader.Skip();
                    break;
            }
        }
    }

    /// <summary>
    /// Creates a fresh object through its parameterless constructor and fills it through the
    /// overload above. Any property missing from the data keeps the value that constructor gave it.
    /// </summary>
    protected override object ReadObject<T>(ES3Reader reader)
    {
        var instance = new BattleSkillEvent.BattleRoleFilter();
        ReadObject<T>(reader, instance);
        return instance;
    }
}

/// <summary>
/// Handles BattleRoleFilter[] by delegating each element to the element type's handler.
/// </summary>
public class ES3UserType_BattleSkillEvent_BattleRoleFilterArray : ES3ArrayType
{
    public static ES3Type Instance;

    /// <summary>
    /// The element handler is taken from ES3UserType_BattleSkillEvent_BattleRoleFilter.Instance at
    /// this moment. If that class has not been constructed yet, the value passed is null.
    /// </summary>
    public ES3UserType_BattleSkillEvent_BattleRoleFilterArray() : base(typeof(BattleSkillEvent.BattleRoleFilter[]), ES3UserType_BattleSkillEvent_BattleRoleFilter.Instance)
    {
        Instance = this;
    }
}

/// <summary>
/// Serializer for BattleRoleImmuneBuffCheck, a pair of an integer Id and a boolean IsExist.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute("Id", "IsExist")]
public class ES3UserType_BattleSkillEvent_BattleRoleImmuneBuffCheck : ES3ObjectType
{
    public static ES3Type Instance = null;

    /// <summary>
    /// Registers the handled type and publishes this object as Instance for the array class below.
    /// </summary>
    public ES3UserType_BattleSkillEvent_BattleRoleImmuneBuffCheck() : base(typeof(BattleSkillEvent.BattleRoleImmuneBuffCheck))
    {
        Instance = this;
		priority = 1;
    }

    
    protected override void WriteObject(object obj, ES3Writer writer)
    {
        var instance = (BattleSkillEvent.BattleRoleImmuneBuffCheck)obj;
        writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
        writer.WriteProperty("IsExist", instance.IsExist, ES3Type_bool.Instance);
	}

    /// <summary>
    /// Example trace: stored keys "Id", "Old", "IsExist" hold 7, true and false. Id becomes 7, the
    /// value under "Old" is skipped, and IsExist becomes false.
    /// </summary>
    protected override void ReadObject<T>(ES3Reader reader, object obj)
    {
        var instance = (BattleSkillEvent.BattleRoleImmuneBuffCheck)obj;
        foreach(string propertyName in reader.Properties)
        {
            switch(propertyName)
            {
                case "Id":
                    instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
                    break;
                case "IsExist":
                    instance.IsExist = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                    break;
				default:
                    reader.Skip();
                    break;
            }
        }
    }

    /// <summary>
    /// Builds a new BattleRoleImmuneBuffCheck and fills it. If the data is missing "IsExist", the
    /// object keeps the constructor's value for that member.
    /// </summary>
    protected override object ReadObject<T>(ES3Reader reader)
    {
        var instance = new BattleSkillEvent.BattleRoleImmuneBuffCheck();
        ReadObject<T>(reader, instance);
        return instance;
    }
}

public class ES3UserType_BattleSkillEvent_BattleRoleImmuneBuffCheckArray : ES3ArrayType
{
    public static ES3Type Instance;

    /// <summary>
    /// Captures the element handler's Instance when constructed, so
    /// ES3UserType_BattleSkillEvent_BattleRoleImmuneBuffCheck must be constructed first.
    /// </summary>
    public ES3UserType_BattleSkillEvent_BattleRoleImmuneBuffCheckArray() : base(typeof(BattleSkillEvent.BattleRoleImmuneBuffCheck[]), ES3UserType_BattleSkillEvent_BattleRoleImmuneBuffCheck.Instance)
    {
        Instance = this;
    }
}

/// <summary>
/// An empty property list means no members of BattleSkillBaseCheck are serialized. Only the object
/// itself is recorded, and its members come from its constructor on load.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[]{})]
public class ES3UserType_BattleSkillEvent_BattleSkillBaseCheck : ES3ObjectType
{
    public static ES3Type Instance = null;

    public ES3UserType_BattleSkillEvent_BattleSkillBaseCheck() : base(typeof(BattleSkillEvent.BattleSkillBaseCheck))
    {
        Instance = this;
		priority = 1;
    }

    
    // The cast throws InvalidCastException if obj is not a BattleSkillBaseCheck. Otherwise nothing
    // is written.
    protected override void WriteObject(object obj, ES3Writer writer)
    {
        var instance = (BattleSkillEvent.BattleSkillBaseCheck)obj;
	}

    // With no named cases, every stored property is skipped. Data written by a type that did have
    // members therefore loads without error but leaves all members at their current values.
    protected override void ReadObject<T>(ES3Reader reader, object obj)
    {
        var instance = (BattleSkillEvent.BattleSkillBaseCheck)obj;
        foreach(string propertyName in reader.Properties)
        {
            switch(propertyName)
            {
				default:
                    reader.Skip();
                    break;
            }
        }
    }

    // The result is always a freshly constructed BattleSkillBaseCheck, because no stored value is
    // ever assigned to it.
    protected override object ReadObject<T>(ES3Reader reader)
    {
        var instance = new BattleSkillEvent.BattleSkillBaseCheck();
        ReadObject<T>(reader, instance);
        return instance;
    }
}

public class ES3UserType_BattleSkillEvent_BattleSkillBaseCheckArray : ES3ArrayType
{
    public static ES3Type Instance;

    public ES3UserType_BattleSkillEvent_BattleSkillBaseCheckArray() : base(typeof(BattleSkillEvent.BattleSkillBaseCheck[]), ES3UserType_BattleSkillEvent_BattleSkillBaseCheck.Instance)
    {
        Instance = this;
    }
}

/// <summary>
/// Like the base check above, BattleSkillBaseOption serializes no members. WriteObject writes
/// nothing, and ReadObject skips every stored property.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[]{})]
public class ES3UserType_BattleSkillEvent_BattleSkillBaseOption : ES3ObjectType
{
    public static ES3Type Instance = null;

    public ES3UserType_BattleSkillEvent_BattleSkillBaseOption() : base(typeof(BattleSkillEvent.BattleSkillBaseOption))
    {
        Instance = this;
		priority = 1;
    }

    
    protected override void WriteObject(object obj, ES3Writer writer)
    {
        var instance = (BattleSkillEvent.BattleSkillBaseOption)obj;
	}

    protected override void ReadObject<T>(ES3Reader reader, object obj)
    {
        // Every stored key reaches the default case, so reading only advances the reader past the
        // data.
        var instance = (BattleSkillEvent.BattleSkillBaseOption)obj;
        foreach(string propertyName in reader.Properties)
        {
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
        // Loaded options are always default-constructed BattleSkillBaseOption objects.
        var instance = new BattleSkillEvent.BattleSkillBaseOption();
        ReadObject<T>(reader, instance);
        return instance;
    }
}

public class ES3UserType_BattleSkillEvent_BattleSkillBaseOptionArray : ES3ArrayType
{
    public static ES3Type Instance;

    public ES3UserType_BattleSkillEvent_BattleSkillBaseOptionArray() : base(typeof(BattleSkillEvent.BattleSkillBaseOption[]), ES3UserType_BattleSkillEvent_BattleSkillBaseOption.Instance)
    {
        Instance = this;
    }
}

/// <summary>
/// Serializer for BattleSkillRandom, whose only stored member is the ConfigData list of
/// BattleSkillRandomData.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute("ConfigData")]
public class ES3UserType_BattleSkillEvent_BattleSkillRandom : ES3ObjectType
{
    public static ES3Type Instance = null;

    public ES3UserType_BattleSkillEvent_BattleSkillRandom() : base(typeof(BattleSkillEvent.BattleSkillRandom))
    {
        Instance = this;
		priority = 1;
    }

    
    protected override void WriteObject(object obj, ES3Writer writer)
    {
        var instance = (BattleSkillEvent.BattleSkillRandom)obj;
        // Each list element is written by the ES3 type resolved for BattleSkillRandomData, which
        // is the RandomData handler defined below if that class is the one registered for it.
        writer.WriteProperty("ConfigData", instance.ConfigData, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleSkillEvent.BattleSkillRandomData>)));
	}

    protected override void ReadObject<T>(ES3Reader reader, object obj)
    {
        var instance = (BattleSkillEvent.BattleSkillRandom)obj;
        foreach(string propertyName in reader.Properties)
        {
            switch(propertyName)
            {
                case "ConfigData":
                    // A null or absent list is handled inside ES3's list reading. If the key is
                    // absent, ConfigData keeps its constructed value.
                    instance.ConfigData = reader.Read<System.Collections.Generic.List<BattleSkillEvent.BattleSkillRandomData>>();
                    break;
				default:
                    reader.Skip();
                    break;
            }
        }
    }

    protected override object ReadObject<T>(ES3Reader reader)
    {
        var instance = new BattleSkillEvent.BattleSkillRandom();
        ReadObject<T>(reader, instance);
        return instance;
    }
}

public class ES3UserType_BattleSkillEvent_BattleSkillRandomArray : ES3ArrayType
{
    public static ES3Type Instance;

    public ES3UserType_BattleSkillEvent_BattleSkillRandomArray() : base(typeof(BattleSkillEvent.BattleSkillRandom[]), ES3UserType_BattleSkillEvent_BattleSkillRandom.Instance)
    {
        Instance = this;
    }
}

/// <summary>
/// Serializer for BattleSkillRandomData, which stores an integer TarRandomValue and a list of
/// BattleSkillBaseOption under SkillOpts.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute("TarRandomValue", "SkillOpts")]
public class ES3UserType_BattleSkillEvent_BattleSkillRandomData : ES3ObjectType
{
    public static ES3Type Instance = null;

    public ES3UserType_BattleSkillEvent_BattleSkillRandomData() : base(typeof(BattleSkillEvent.BattleSkillRandomData))
    {
        Instance = this;
		priority = 1;
    }

    
    protected override void WriteObject(object obj, ES3Writer writer)
    {
        var instance = (BattleSkillEvent.BattleSkillRandomData)obj;
        writer.WriteProperty("TarRandomValue", instance.TarRandomValue, ES3Type_int.Instance);
        // The list type is resolved from List<BattleSkillBaseOption>, so each element is handled
        // by the ES3 type registered for that element type.
        writer.WriteProperty("SkillOpts", instance.SkillOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>)));
	}

    protected override void ReadObject<T>(ES3Reader reader, object obj)
    {
        var instance = (BattleSkillEvent.BattleSkillRandomData)obj;
        foreach(string propertyName in reader.Properties)
        {
            switch(propertyName)
            {
                case "TarRandomValue":
                    // TarRandomValue is read back as a plain 32-bit integer. No range is checked
                    // here, so any stored int, including negative values, is assigned as is.
                    instance.TarRandomValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                    break;
                case "SkillOpts":
                    // Replaces the whole SkillOpts list with the one read from the data rather
                    // than appending to the existing list.
                    instance.SkillOpts = reader.Read<System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>>();
                    break;
				default:
                    reader.Skip();
                    break;
            }
        }
    }

    protected override object ReadObject<T>(ES3Reader reader)
    {
        var instance = new BattleSkillEvent.BattleSkillRandomData();
        ReadObject<T>(reader, instance);
        return instance;
    }
}

public class ES3UserType_BattleSkillEvent_BattleSkillRandomDataArray : ES3ArrayType
{
    public static ES3Type Instance;

    public ES3UserType_BattleSkillEvent_BattleSkillRandomDataArray() : base(typeof(BattleSkillEvent.BattleSkillRandomData[]), ES3UserType_BattleSkillEvent_BattleSkillRandomData.Instance)
    {
        Instance = this;
    }
}

/// <summary>
/// Serializer for BattleSkill_DisableBuffOption, which stores a list of MOD.DisableBuffElementData
/// under Datas and an ETargetType enum under TargetType.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute("Datas", "TargetType")]
public class ES3UserType_BattleSkillEvent_BattleSkill_DisableBuffOption : ES3ObjectType
{
    public static ES3Type Instance = null;

    public ES3UserType_BattleSkillEvent_BattleSkill_DisableBuffOption() : base(typeof(BattleSkillEvent.BattleSkill_DisableBuffOption))
    {
        Instance = this;
		priority = 1;
    }

    
    protected override void WriteObject(object obj, ES3Writer writer)
    {
        var instance = (BattleSkillEvent.BattleSkill_DisableBuffOption)obj;
        // The element type lives in the MOD namespace. Its ES3 handler is resolved through the
        // type manager, not through a class defined here.
        writer.WriteProperty("Datas", instance.Datas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.DisableBuffElementData>)));
        writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
	}

    protected override void ReadObject<T>(ES3Reader reader, object obj)
    {
        var instance = (BattleSkillEvent.BattleSkill_DisableBuffOption)obj;
        foreach(string propertyName in reader.Properties)
        {
            switch(propertyName)
            {
                case "Datas":
                    instance.Datas = reader.Read<System.Collections.Generic.List<MOD.DisableBuffElementData>>();
                    break;
                case "TargetType":
                    // TargetType shares the BattleSkillEvent.ETargetType enum with
                    // BuffChangeOption below, and both go through the same shared enum handler.
                    instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
                    break;
				default:
                    reader.Skip();
                    break;
            }
        }
    }

    protected override object ReadObject<T>(ES3Reader reader)
    {
        var instance = new BattleSkillEvent.BattleSkill_DisableBuffOption();
        ReadObject<T>(reader, instance);
        return instance;
    }
}

public class ES3UserType_BattleSkillEvent_BattleSkill_DisableBuffOptionArray : ES3ArrayType
{
    public static ES3Type Instance;

    public ES3UserType_BattleSkillEvent_BattleSkill_DisableBuffOptionArray() : base(typeof(BattleSkillEvent.BattleSkill_DisableBuffOption[]), ES3UserType_BattleSkillEvent_BattleSkill_DisableBuffOption.Instance)
    {
        Instance = this;
    }
}

/// <summary>
/// Serializer for BattleTraitFilter, whose only stored member is a list of nested
/// SelfTraitFilterData entries.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute("TraitFilter")]
public class ES3UserType_BattleSkillEvent_BattleTraitFilter : ES3ObjectType
{
    public static ES3Type Instance = null;

	public ES3UserType_BattleSkillEvent_BattleTraitFilter() : base(typeof(BattleSkillEvent.BattleTraitFilter))
    {
        Instance = this;
		priority = 1;
    }

    
    protected override void WriteObject(object obj, ES3Writer writer)
    {
        var instance = (BattleSkillEvent.BattleTraitFilter)obj;
        // The list handler is looked up on each write, not cached in a field.
        writer.WriteProperty("TraitFilter", instance.TraitFilter, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleSkillEvent.BattleTraitFilter.SelfTraitFilterData>)));
	}

    protected override void ReadObject<T>(ES3Reader reader, object obj)
    {
        var instance = (BattleSkillEvent.BattleTraitFilter)obj;
        foreach(string propertyName in reader.Properties)
        {
            switch(propertyName)
            {
                case "TraitFilter":
                    // The list element type must be the nested
                    // BattleTraitFilter.SelfTraitFilterData, matching the type used on write, so
                    // that the elements are rebuilt as the same type.
                    instance.TraitFilter = reader.Read<System.Collections.Generic.List<BattleSkillEvent.BattleTraitFilter.SelfTraitFilterData>>();
                    break;
				default:
                    reader.Skip();
                    break;
            }
        }
    }

    protected override object ReadObject<T>(ES3Reader reader)
    {
        var instance = new BattleSkillEvent.BattleTraitFilter();
        ReadObject<T>(reader, instance);
        return instance;
    }
}

public class ES3UserType_BattleSkillEvent_BattleTraitFilterArray : ES3ArrayType
{
    public static ES3Type Instance;

    public ES3UserType_BattleSkillEvent_BattleTraitFilterArray() : base(typeof(BattleSkillEvent.BattleTraitFilter[]), ES3UserType_BattleSkillEvent_BattleTraitFilter.Instance)
    {
        Instance = this;
    }
}

/// <summary>
/// Serializer for BattleTriggerKeyCheck, which stores a string Key and a boolean Not.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute("Key", "Not")]
public class ES3UserType_BattleSkillEvent_BattleTriggerKeyCheck : ES3ObjectType
{
    public static ES3Type Instance = null;

	public ES3UserType_BattleSkillEvent_BattleTriggerKeyCheck() : base(typeof(BattleSkillEvent.BattleTriggerKeyCheck))
    {
        Instance = this;
		priority = 1;
    }

    
    protected override void WriteObject(object obj, ES3Writer writer)
    {
        var instance = (BattleSkillEvent.BattleTriggerKeyCheck)obj;
        // Key is written through the string handler. Because only the value is passed on, an empty
        // key and a null key are stored separately only if that handler itself keeps them apart.
        writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
	}

    protected override void ReadObject<T>(ES3Reader reader, object obj)
    {
        var instance = (BattleSkillEvent.BattleTriggerKeyCheck)obj;
        foreach(string propertyName in reader.Properties)
        {
            switch(propertyName)
            {
                case "Key":
                    instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
                    break;
                case "Not":
                    // Not is stored and restored as given. Its effect on the check is applied by
                    // code that reads this object, not here.
                    instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                    break;
				default:
                    reader.Skip();
                    break;
            }
        }
    }

    protected override object ReadObject<T>(ES3Reader reader)
    {
        var instance = new BattleSkillEvent.BattleTriggerKeyCheck();
        ReadObject<T>(reader, instance);
        return instance;
    }
}

public class ES3UserType_BattleSkillEvent_BattleTriggerKeyCheckArray : ES3ArrayType
{
    public static ES3Type Instance;

    public ES3UserType_BattleSkillEvent_BattleTriggerKeyCheckArray() : base(typeof(BattleSkillEvent.BattleTriggerKeyCheck[]), ES3UserType_BattleSkillEvent_BattleTriggerKeyCheck.Instance)
    {
        Instance = this;
    }
}

/// <summary>
/// Serializer for BuffChangeOption. It stores eleven members: three enums, two ints, five bools,
/// one string and one list of ints.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute("ChangeType", "BuffId", "TargetType", "LayerValue", "IgnoreLayerChangeOnFirstRound", "IsTemp", "CustomChangeCount", "ChangeCount", "RemoveByEffectType", "BuffEffectType", "ExceptList")]
public class ES3UserType_BattleSkillEvent_BuffChangeOption : ES3ObjectType
{
    public static ES3Type Instance = null;

    public ES3UserType_BattleSkillEvent_BuffChangeOption() : base(typeof(BattleSkillEvent.BuffChangeOption))
    {
        Instance = this;
		priority = 1;
    }

    
    protected override void WriteObject(object obj, ES3Writer writer)
    {
        var instance = (BattleSkillEvent.BuffChangeOption)obj;
        // ChangeType is MOD.EAddChangeMode and BuffEffectType is MOD.EBuffEffectType. Both enums
        // go through the same shared enum handler, and each is told apart only by the generic
        // argument in ReadObject.
        writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
        writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
        writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
        writer.WriteProperty("LayerValue", instance.LayerValue, ES3Type_int.Instance);
        writer.WriteProperty("IgnoreLayerChangeOnFirstRound", instance.IgnoreLayerChangeOnFirstRound, ES3Type_bool.Instance);
        writer.WriteProperty("IsTemp", instance.IsTemp, ES3Type_bool.Instance);
        writer.WriteProperty("CustomChangeCount", instance.CustomChangeCount, ES3Type_bool.Instance);
        // ChangeCount is written as a string, not a number, so whatever text it holds round-trips
        // unchanged. Any parsing of it happens outside this serializer.
        writer.WriteProperty("ChangeCount", instance.ChangeCount, ES3Type_string.Instance);
        writer.WriteProperty("RemoveByEffectType", instance.RemoveByEffectType, ES3Type_bool.Instance);
        writer.WriteProperty("BuffEffectType", instance.BuffEffectType, ES3Type_enum.Instance);
        // ExceptList is a List<int> whose handler comes from the type manager. Writing the list
        // stores each int in order, so duplicates and order are kept on load.
        writer.WriteProperty("ExceptList", instance.ExceptList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
    }

    /// <summary>
    /// Example trace: stored data holds "BuffId" = 12, "ChangeCount" = "3" and "LayerValue" = 2.
    /// BuffId becomes 12, ChangeCount becomes the string "3", LayerValue becomes 2, and the other
    /// eight members keep their current values.
    /// </summary>
    protected override void ReadObject<T>(ES3Reader reader, object obj)
    {
        var instance = (BattleSkillEvent.BuffChangeOption)obj;
        foreach(string propertyName in reader.Properties)
        {
            switch(propertyName)
            {
                case "ChangeType":
                    instance.ChangeType = reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
                    break;
                case "BuffId":
                    instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
                    break;
                case "TargetType":
                    instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
                    break;
                case "LayerValue":
                    instance.LayerValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                    break;
                case "IgnoreLayerChangeOnFirstRound":
                    instance.IgnoreLayerChangeOnFirstRound = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                    break;
                case "IsTemp":
                    instance.IsTemp = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                    break;
                case "CustomChangeCount":
                    // CustomChangeCount and ChangeCount are stored as separate keys. Loading one
                    // never sets or clears the other.
                    instance.CustomChangeCount = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                    break;
                case "ChangeCount":
                    instance.ChangeCount = reader.Read<System.String>(ES3Type_string.Instance);
                    break;
                case "RemoveByEffectType":
                    instance.RemoveByEffectType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                    break;
                case "BuffEffectType":
                    instance.BuffEffectType = reader.Read<MOD.EBuffEffectType>(ES3Type_enum.Instance);
                    break;
                case "ExceptList":
                    // Assigns a new list from the data in place of the existing ExceptList, so
                    // items previously in that list are not kept.
                    instance.ExceptList = reader.Read<System.Collections.Generic.List<System.Int32>>();
                    break;
				default:
                    reader.Skip();
                    break;
            }
        }
    }

    protected override object ReadObject<T>(ES3Reader reader)
    {
        var instance = new BattleSkillEvent.BuffChangeOption();
        ReadObject<T>(reader, instance);
        return instance;
    }
}

public class ES3UserType_BattleSkillEvent_BuffChangeOptionArray : ES3ArrayType
{
    public static ES3Type Instance;

    public ES3UserType_BattleSkillEvent_BuffChangeOptionArray() : base(typeof(BattleSkillEvent.BuffChangeOption[]), ES3UserType_BattleSkillEvent_BuffChangeOption.Instance)
    {
        Instance = this;
    }
}

/// <summary>
/// Serializer for BuffCheck, which stores an integer Id and two booleans under the keys "IsExit"
/// and "IsTarget".
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute("Id", "IsExit", "IsTarget")]
public class ES3UserType_BattleSkillEvent_BuffCheck : ES3ObjectType
{
    public static ES3Type Instance = null;

	public ES3UserType_BattleSkillEvent_BuffCheck() : base(typeof(BattleSkillEvent.BuffCheck))
    {
        Instance = this;
		priority = 1;
    }

    
    protected override void WriteObject(object obj, ES3Writer writer)
    {
        var instance = (BattleSkillEvent.BuffCheck)obj;
        writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
        // The key "IsExit" is the literal member name. Data saved under any other spelling falls
        // into the default case and is skipped on load.
        writer.WriteProperty("IsExit", instance.IsExit, ES3Type_bool.Instance);
        writer.WriteProperty("IsTarget", instance.IsTarget, ES3Type_bool.Instance);
	}

    protected override void ReadObject<T>(ES3Reader reader, object obj)
    {
        var instance = (BattleSkillEvent.BuffCheck)obj;
        foreach(string propertyName in reader.Properties)
        {
            switch(propertyName)
            {
                case "Id":
                    instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
                    break;
                case "IsExit":
                    instance.IsExit = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                    break;
                case "IsTarget":
                    instance.IsTarget = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                    break;
				default:
                    reader.Skip();
                    break;
            }
        }
    }

    /// <summary>
    /// Returns a new BuffCheck filled from the data. A key missing from the data leaves that member
    /// at its constructor value.
    /// </summary>
    protected override object ReadObject<T>(ES3Reader reader)
    {
        var instance = new BattleSkillEvent.BuffCheck();
        ReadObject<T>(reader, instance);
        return instance;
    }
}

public class ES3UserType_BattleSkillEvent_BuffCheckArray : ES3ArrayType
{
    public static ES3Type Instance;

    public ES3UserType_BattleSkillEvent_BuffCheckArray() : base(typeof(BattleSkillEvent.BuffCheck[]), ES3UserType_BattleSkillEvent_BuffCheck.Instance)
    {
        Instance = this;
    }
}

/// <summary>
/// Serializer for BuffLayerDamageOption, which stores two integers, Damage and BuffId.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute("Damage", "BuffId")]
public class ES3UserType_BattleSkillEvent_BuffLayerDamageOption : ES3ObjectType
{
    public static ES3Type Instance = null;

    public ES3UserType_BattleSkillEvent_BuffLayerDamageOption() : base(typeof(BattleSkillEvent.BuffLayerDamageOption))
    {
        Instance = this;
		priority = 1;
    }

    
    protected override void WriteObject(object obj, ES3Writer writer)
    {
        var instance = (BattleSkillEvent.BuffLayerDamageOption)obj;
        // Damage and BuffId are both plain ints written with the same handler. Their keys, not
        // their order, decide which member each value returns to.
        writer.WriteProperty("Damage", instance.Damage, ES3Type_int.Instance);
        writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
	}

    protected override void ReadObject<T>(ES3Reader reader, object obj)
    {
        var instance = (BattleSkillEvent.BuffLayerDamageOption)obj;
        foreach(string propertyName in reader.Properties)
        {
            switch(propertyName)
            {
                case "Damage":
                    instance.Damage = reader.Read<System.Int32>(ES3Type_int.Instance);
                    break;
                case "BuffId":
                    instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
                    break;
				default:
                    reader.Skip();
                    break;
            }
        }
    }

    protected override object ReadObject<T>(ES3Reader reader)
    {
        var instance = new BattleSkillEvent.BuffLayerDamageOption();
        ReadObject<T>(reader, instance);
        return instance;
    }
}

public class ES3UserType_BattleSkillEvent_BuffLayerDamageOptionArray : ES3ArrayType
{
    public static ES3Type Instance;

    /// <summary>
    /// Gives BuffLayerDamageOption[] an element handler taken from the element class's Instance at
    /// construction time.
    /// </summary>
    public ES3UserType_BattleSkillEvent_BuffLayerDamageOptionArray() : base(typeof(BattleSkillEvent.BuffLayerDamageOption[]), ES3UserType_BattleSkillEvent_BuffLayerDamageOption.Instance)
    {
        Instance = this;
    }
}

/// <summary>
/// Serializer for Buff_RoleBehaviourCheck, which stores an integer Id and the booleans ActionNull
/// and ActionNotFinish.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute("Id", "ActionNull", "ActionNotFinish")]
public class ES3UserType_BattleSkillEvent_Buff_RoleBehaviourCheck : ES3ObjectType
{
    public static ES3Type Instance = null;

	public ES3UserType_BattleSkillEvent_Buff_RoleBehaviourCheck() : base(typeof(BattleSkillEvent.Buff_RoleBehaviourCheck))
    {
        Instance = this;
		priority = 1;
    }

    
    protected override void WriteObject(object obj, ES3Writer writer)
    {
        var instance = (BattleSkillEvent.Buff_RoleBehaviourCheck)obj;
        // The three values are written under their member names and read back by matching those
        // names, in whatever order they appear.
        writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
        writer.WriteProperty("ActionNull", instance.ActionNull, ES3Type_bool.Instance);
        writer.WriteProperty("ActionNotFinish", instance.ActionNotFinish, ES3Type_bool.Instance);
	}

    protected override void ReadObject<T>(ES3Reader reader, object obj)
    {
        var instance = (BattleSkillEvent.Buff_RoleBehaviourCheck)obj;
        foreach(string propertyName in reader.Properties)
        {
            switch(propertyName)
            {
                case "Id":
                    instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
                    break;
                case "ActionNull":
                    instance.ActionNull = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                    break;
                case "ActionNotFinish":
                    instance.ActionNotFinish = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                    break;
				default:
                    // Keys for members that Buff_RoleBehaviourCheck no longer handles are skipped,
                    // so older data still loads its known members.
                    reader.Skip();
                    break;
            }
        }
    }

    /// <summary>
    /// Creates a new Buff_RoleBehaviourCheck with its parameterless constructor, then assigns
    /// whichever of the three keys the data holds.
    /// </summary>
    protected override object ReadObject<T>(ES3Reader reader)
    {
        var instance = new BattleSkillEvent.Buff_RoleBehaviourCheck();
        ReadObject<T>(reader, instance);
        return instance;
    }
}
}
