/*
 * Holds save and load converters for the ES3 serializer: one object or component converter per
 * game data type, each with a matching array converter. Each converter stores itself in a static
 * Instance when it is constructed. Each array converter reads its element converter's Instance
 * during its own construction, so the element converter has to be built first. Writing emits a
 * fixed set of named properties through a given ES3Type or one looked up in ES3TypeMgr. Reading
 * walks the names found in the data, assigns the ones it recognises and skips the rest, so stored
 * order does not matter.
 */
using System;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Converter for MOD.DisableBuffElementData. It covers exactly the three names listed in the
	/// attribute: two ints (Id and Round) and one bool (AlwaysDisable).
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]
	{
		"Id", 
		"AlwaysDisable", 
		"Round"
	})]
	public class ES3UserType_MOD_DisableBuffElementData : ES3ObjectType
	{
	    // Assigning this to the static Instance is how the array converter below and other code
	    // reach the converter. Building a second converter replaces the reference held there.
	    public ES3UserType_MOD_DisableBuffElementData() : base(typeof(MOD.DisableBuffElementData))
	    {
	        ES3UserType_MOD_DisableBuffElementData.Instance = this;
	        // Sets the inherited priority to 1, the same value every converter in this file uses.
	        this.priority = 1;
	    }

	    // Writes Id, AlwaysDisable and Round in that order, each through its primitive ES3Type.
	    // obj must be a MOD.DisableBuffElementData, or the cast throws InvalidCastException.
	    protected override void WriteObject(object obj, ES3Writer writer)
	    {
	        var instance = (MOD.DisableBuffElementData)obj;
	        writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
	        writer.WriteProperty("AlwaysDisable", instance.AlwaysDisable, ES3Type_bool.Instance);
	        writer.WriteProperty("Round", instance.Round, ES3Type_int.Instance);
	    }

	    // Fills an object that already exists. For each property name in the data, the matching
	    // branch reads the value and continues to the next name, so the stored order can differ
	    // from the write order. If a name appears twice, it is read twice and the later value
	    // wins.
	    protected override void ReadObject<T>(ES3Reader reader, object obj)
	    {
	        var instance = (MOD.DisableBuffElementData)obj;
	        foreach (string text in reader.Properties)
	        {
	            string key = text;
	            // A null name does not enter this block and falls through to Skip, the same as any
	            // name that matches no branch.
	            if (key != null)
	            {
	                {
	                    if (key == "Id")
	                    {
	                        instance.Id = reader.Read<int>(ES3Type_int.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "AlwaysDisable")
	                    {
	                        instance.AlwaysDisable = reader.Read<bool>(ES3Type_bool.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "Round")
	                    {
	                        instance.Round = reader.Read<int>(ES3Type_int.Instance);
	                        continue;
	                    }
	                }
	            }

	            // Skip consumes the value of an unrecognised property, so the next iteration
	            // starts at the following property name rather than inside that value.
	            reader.Skip();
	        }
	    }

	    // Creates the object with its parameterless constructor, then fills it through the
	    // overload above. Properties missing from the data keep what the constructor gave them.
	    // For example, data holding only Id leaves AlwaysDisable and Round at their initial
	    // values.
	    protected override object ReadObject<T>(ES3Reader reader)
	    {
	        var instance = new MOD.DisableBuffElementData();
	        ReadObject<T>(reader, instance);
	        return instance;
	    }

	    // Set by the constructor, and null until the first converter of this type has been built.
	    public static ES3Type Instance;
	}

	/// <summary>
	/// Array converter for MOD.DisableBuffElementData[]. Each element is handed to the element
	/// converter.
	/// </summary>
	public class ES3UserType_MOD_DisableBuffElementDataArray : ES3ArrayType
	{
	    /// <summary>
	    /// The element converter is taken from its static Instance when this constructor runs. If
	    /// ES3UserType_MOD_DisableBuffElementData has not been constructed yet, the base receives
	    /// null as the element type.
	    /// </summary>
	    public ES3UserType_MOD_DisableBuffElementDataArray() : base(typeof(MOD.DisableBuffElementData[]), ES3UserType_MOD_DisableBuffElementData.Instance)
	    {
	        ES3UserType_MOD_DisableBuffElementDataArray.Instance = this;
	    }

	    public static ES3Type Instance;
	}
    
	/// <summary>
	/// Converter for MOD_Dynamic_Career: an int Id, a string SourceKey, three int indices and two
	/// values of the enum GamePlayEvent.EExploreSkill.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]
	{
		"Id", 
		"SourceKey", 
		"UnlockItemIndex", 
		"UnlockBattleSkillIndex", 
		"UnlockFocusSkill1Index", 
		"UnlockFocusSkill1", 
		"UnlockFocusSkill2Index", 
		"UnlockFocusSkill2"
	})]
	public class ES3UserType_MOD_Dynamic_Career : ES3ObjectType
	{
	    public ES3UserType_MOD_Dynamic_Career() : base(typeof(MOD_Dynamic_Career))
	    {
	        ES3UserType_MOD_Dynamic_Career.Instance = this;
	        this.priority = 1;
	    }

	    // Writes all eight attribute names in attribute order. The two skill values go through the
	    // shared ES3Type_enum, which is not given the concrete enum type on this side.
	    protected override void WriteObject(object obj, ES3Writer writer)
	    {
	        var instance = (MOD_Dynamic_Career)obj;
	        writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
	        writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
	        writer.WriteProperty("UnlockItemIndex", instance.UnlockItemIndex, ES3Type_int.Instance);
	        writer.WriteProperty("UnlockBattleSkillIndex", instance.UnlockBattleSkillIndex, ES3Type_int.Instance);
	        writer.WriteProperty("UnlockFocusSkill1Index", instance.UnlockFocusSkill1Index, ES3Type_int.Instance);
	        writer.WriteProperty("UnlockFocusSkill1", instance.UnlockFocusSkill1, ES3Type_enum.Instance);
	        writer.WriteProperty("UnlockFocusSkill2Index", instance.UnlockFocusSkill2Index, ES3Type_int.Instance);
	        writer.WriteProperty("UnlockFocusSkill2", instance.UnlockFocusSkill2, ES3Type_enum.Instance);
	    }

	    // Mirrors WriteObject name by name. The enum branches pass GamePlayEvent.EExploreSkill as
	    // the generic argument, and that is the type returned and assigned to UnlockFocusSkill1
	    // and UnlockFocusSkill2.
	    protected override void ReadObject<T>(ES3Reader reader, object obj)
	    {
	        var instance = (MOD_Dynamic_Career)obj;
	        foreach (string text in reader.Properties)
	        {
	            string key = text;
	            if (key != null)
	            {
	                {
	                    if (key == "Id")
	                    {
	                        instance.Id = reader.Read<int>(ES3Type_int.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "SourceKey")
	                    {
	                        instance.SourceKey = reader.Read<string>(ES3Type_string.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "UnlockItemIndex")
	                    {
	                        instance.UnlockItemIndex = reader.Read<int>(ES3Type_int.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "UnlockBattleSkillIndex")
	                    {
	                        instance.UnlockBattleSkillIndex = reader.Read<int>(ES3Type_int.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "UnlockFocusSkill1Index")
	                    {
	                        instance.UnlockFocusSkill1Index = reader.Read<int>(ES3Type_int.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "UnlockFocusSkill1")
	                    {
	                        instance.UnlockFocusSkill1 = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "UnlockFocusSkill2Index")
	                    {
	                        instance.UnlockFocusSkill2Index = reader.Read<int>(ES3Type_int.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "UnlockFocusSkill2")
	                    {
	                        instance.UnlockFocusSkill2 = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
	                        continue;
	                    }
	                }
	            }

	            // Any name other than the eight handled above, including null, arrives here.
	            reader.Skip();
	        }
	    }

	    // Builds a new MOD_Dynamic_Career and fills it. Unlock indices absent from the data keep
	    // their constructor values.
	    protected override object ReadObject<T>(ES3Reader reader)
	    {
	        var instance = new MOD_Dynamic_Career();
	        ReadObject<T>(reader, instance);
	        return instance;
	    }

	    public static ES3Type Instance;
	}

	public class ES3UserType_MOD_Dynamic_CareerArray : ES3ArrayType
	{
	    /// <summary>
	    /// Depends on ES3UserType_MOD_Dynamic_Career.Instance already being set when this runs, for
	    /// the same reason as the other array converters.
	    /// </summary>
	    public ES3UserType_MOD_Dynamic_CareerArray() : base(typeof(MOD_Dynamic_Career[]), ES3UserType_MOD_Dynamic_Career.Instance)
	    {
	        ES3UserType_MOD_Dynamic_CareerArray.Instance = this;
	    }

	    public static ES3Type Instance;
	}
    
	/// <summary>
	/// Converter for MOD_Dynamic_Item. The attribute names 18 properties, but only 16 are written
	/// and read. _itemDescTipElements and _itemNumElementData are never assigned here, so if they
	/// appear in the data they reach Skip.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]
	{
		"Id", 
		"SourceKey", 
		"InState", 
		"DamageDice", 
		"IsFixedDamageType", 
		"FixedDamageType", 
		"IsLockedOnNpc", 
		"GetTimeStamp", 
		"_itemDescTipElements", 
		"LastMagicId", 
		"ExtraContinuousAttackCount", 
		"CanUse", 
		"ToRemove", 
		"Charge", 
		"ItemDes", 
		"Record", 
		"ItemDynamicAffixList", 
		"_itemNumElementData"
	})]
	public class ES3UserType_MOD_Dynamic_Item : ES3ObjectType
	{
	    public ES3UserType_MOD_Dynamic_Item() : base(typeof(MOD_Dynamic_Item))
	    {
	        ES3UserType_MOD_Dynamic_Item.Instance = this;
	        this.priority = 1;
	    }

	    // DamageDice, ExtraContinuousAttackCount and ItemDynamicAffixList have no fixed converter;
	    // each is found through ES3TypeMgr.GetES3Type on every write. Record uses the
	    // ItemRecordData user converter directly, and the rest use primitive or enum converters.
	    protected override void WriteObject(object obj, ES3Writer writer)
	    {
	        var instance = (MOD_Dynamic_Item)obj;
	        writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
	        writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
	        writer.WriteProperty("InState", instance.InState, ES3Type_enum.Instance);
	        writer.WriteProperty("DamageDice", instance.DamageDice, ES3TypeMgr.GetES3Type(typeof(DiceValueData)));
	        writer.WriteProperty("IsFixedDamageType", instance.IsFixedDamageType, ES3Type_bool.Instance);
	        writer.WriteProperty("FixedDamageType", instance.FixedDamageType, ES3Type_enum.Instance);
	        writer.WriteProperty("IsLockedOnNpc", instance.IsLockedOnNpc, ES3Type_bool.Instance);
	        // GetTimeStamp is written with ES3Type_long and read back as long, so the full 64-bit
	        // value is kept.
	        writer.WriteProperty("GetTimeStamp", instance.GetTimeStamp, ES3Type_long.Instance);
	        writer.WriteProperty("LastMagicId", instance.LastMagicId, ES3Type_int.Instance);
	        writer.WriteProperty("ExtraContinuousAttackCount", instance.ExtraContinuousAttackCount, ES3TypeMgr.GetES3Type(typeof(VariableData<int>)));
	        writer.WriteProperty("CanUse", instance.CanUse, ES3Type_bool.Instance);
	        writer.WriteProperty("ToRemove", instance.ToRemove, ES3Type_bool.Instance);
	        writer.WriteProperty("Charge", instance.Charge, ES3Type_int.Instance);
	        writer.WriteProperty("ItemDes", instance.ItemDes, ES3Type_string.Instance);
	        writer.WriteProperty("Record", instance.Record, ES3UserType_ItemRecordData.Instance);
	        writer.WriteProperty("ItemDynamicAffixList", instance.ItemDynamicAffixList, ES3TypeMgr.GetES3Type(typeof(List<MOD.ItemAffixData>)));
	    }

	    // Same name-matching loop as the other converters, across sixteen branches. None of the
	    // branches depend on another, so for example IsFixedDamageType and FixedDamageType can
	    // arrive in either order.
	    protected override void ReadObject<T>(ES3Reader reader, object obj)
	    {
	        var instance = (MOD_Dynamic_Item)obj;
	        foreach (string text in reader.Properties)
	        {
	            string key = text;
	            if (key != null)
	            {
	                {
	                    if (key == "Id")
	                    {
	                        instance.Id = reader.Read<int>(ES3Type_int.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "SourceKey")
	                    {
	                        instance.SourceKey = reader.Read<string>(ES3Type_string.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "InState")
	                    {
	                        instance.InState = reader.Read<EItemInState>(ES3Type_enum.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "DamageDice")
	                    {
	                        // No converter is passed here, unlike the write side, which looked one
	                        // up in ES3TypeMgr. The reader works from the type argument
	                        // DiceValueData alone.
	                        instance.DamageDice = reader.Read<DiceValueData>();
	                        continue;
	                    }
	                }
	                {
	                    if (key == "IsFixedDamageType")
	                    {
	                        instance.IsFixedDamageType = reader.Read<bool>(ES3Type_bool.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "FixedDamageType")
	                    {
	                        // FixedDamageType comes back as Game.SkillData.EDamageType through the
	                        // shared enum converter.
	                        instance.FixedDamageType = reader.Read<Game.SkillData.EDamageType>(ES3Type_enum.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "IsLockedOnNpc")
	                    {
	                        instance.IsLockedOnNpc = reader.Read<bool>(ES3Type_bool.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "GetTimeStamp")
	                    {
	                        instance.GetTimeStamp = reader.Read<long>(ES3Type_long.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "LastMagicId")
	                    {
	                        instance.LastMagicId = reader.Read<int>(ES3Type_int.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "ExtraContinuousAttackCount")
	                    {
	                        // The type argument is VariableData<int>, the same closed generic type
	                        // that was used for the ES3TypeMgr lookup when writing.
	                        instance.ExtraContinuousAttackCount = reader.Read<VariableData<int>>();
	                        continue;
	                    }
	                }
	                {
	                    if (key == "CanUse")
	                    {
	                        instance.CanUse = reader.Read<bool>(ES3Type_bool.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "ToRemove")
	                    {
	                        instance.ToRemove = reader.Read<bool>(ES3Type_bool.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "Charge")
	                    {
	                        instance.Charge = reader.Read<int>(ES3Type_int.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "ItemDes")
	                    {
	                        instance.ItemDes = reader.Read<string>(ES3Type_string.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "Record")
	                    {
	                        // Record is read through the same ItemRecordData converter instance
	                        // that wrote it.
	                        instance.Record = reader.Read<ItemRecordData>(ES3UserType_ItemRecordData.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "ItemDynamicAffixList")
	                    {
	                        // Assigns the list the reader produces, replacing any list the item
	                        // already held rather than adding to it.
	                        instance.ItemDynamicAffixList = reader.Read<List<MOD.ItemAffixData>>();
	                        continue;
	                    }
	                }
	            }

	            // Unhandled names, including the two underscore fields named in the attribute, are
	            // consumed here.
	            reader.Skip();
	        }
	    }

	    // Creates a new MOD_Dynamic_Item and fills it. Any of the sixteen properties missing from
	    // the data keep their constructor values.
	    protected override object ReadObject<T>(ES3Reader reader)
	    {
	        var instance = new MOD_Dynamic_Item();
	        ReadObject<T>(reader, instance);
	        return instance;
	    }

	    public static ES3Type Instance;
	}

	public class ES3UserType_MOD_Dynamic_ItemArray : ES3ArrayType
	{
	    /// <summary>
	    /// The element converter must be built before this array converter, or null is passed to
	    /// the base.
	    /// </summary>
	    public ES3UserType_MOD_Dynamic_ItemArray() : base(typeof(MOD_Dynamic_Item[]), ES3UserType_MOD_Dynamic_Item.Instance)
	    {
	        ES3UserType_MOD_Dynamic_ItemArray.Instance = this;
	    }

	    public static ES3Type Instance;
	}
    
	/// <summary>
	/// Converter for MOD_Dynamic_MythicalItem, which saves a single int, Index.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]
	{
		"Index"
	})]
	public class ES3UserType_MOD_Dynamic_MythicalItem : ES3ObjectType
	{
	    public ES3UserType_MOD_Dynamic_MythicalItem() : base(typeof(MOD_Dynamic_MythicalItem))
	    {
	        ES3UserType_MOD_Dynamic_MythicalItem.Instance = this;
	        this.priority = 1;
	    }

	    protected override void WriteObject(object obj, ES3Writer writer)
	    {
	        var instance = (MOD_Dynamic_MythicalItem)obj;
	        writer.WriteProperty("Index", instance.Index, ES3Type_int.Instance);
	    }

	    // With only one property, the loop uses a plain if/else instead of the continue chain.
	    // Index is read; every other name, including null, is skipped. A repeated Index leaves the
	    // last value read.
	    protected override void ReadObject<T>(ES3Reader reader, object obj)
	    {
	        var instance = (MOD_Dynamic_MythicalItem)obj;
	        foreach (string text in reader.Properties)
	        {
	            string key = text;
	            if (key != null && key == "Index")
	            {
	                instance.Index = reader.Read<int>(ES3Type_int.Instance);
	            }
	            else
	            {
	                reader.Skip();
	            }
	        }
	    }

	    // Creates a new instance and fills it. If Index is missing from the data, it keeps its
	    // constructor value.
	    protected override object ReadObject<T>(ES3Reader reader)
	    {
	        var instance = new MOD_Dynamic_MythicalItem();
	        ReadObject<T>(reader, instance);
	        return instance;
	    }

	    public static ES3Type Instance;
	}

	public class ES3UserType_MOD_Dynamic_MythicalItemArray : ES3ArrayType
	{
	    /// <summary>
	    /// Takes ES3UserType_MOD_Dynamic_MythicalItem.Instance as the element converter, so that
	    /// converter must already exist.
	    /// </summary>
	    public ES3UserType_MOD_Dynamic_MythicalItemArray() : base(typeof(MOD_Dynamic_MythicalItem[]), ES3UserType_MOD_Dynamic_MythicalItem.Instance)
	    {
	        ES3UserType_MOD_Dynamic_MythicalItemArray.Instance = this;
	    }

	    public static ES3Type Instance;
	}
    
	/// <summary>
	/// Converter for MOD_Dynamic_Trait: an id, a source key, two ETraitState values, a repeat
	/// count, an init flag and three record lists.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]
	{
		"Id", 
		"SourceKey", 
		"FutureState", 
		"CurrentState", 
		"RepeatCount", 
		"IsInitGet", 
		"Records", 
		"ConceptTriggerRecords", 
		"CrazyTriggerRecords"
	})]
	public class ES3UserType_MOD_Dynamic_Trait : ES3ObjectType
	{
	    public ES3UserType_MOD_Dynamic_Trait() : base(typeof(MOD_Dynamic_Trait))
	    {
	        ES3UserType_MOD_Dynamic_Trait.Instance = this;
	        this.priority = 1;
	    }

	    // The three lists are written with converters looked up in ES3TypeMgr on each call, keyed
	    // by their concrete List<> types.
	    protected override void WriteObject(object obj, ES3Writer writer)
	    {
	        var instance = (MOD_Dynamic_Trait)obj;
	        writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
	        writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
	        writer.WriteProperty("FutureState", instance.FutureState, ES3Type_enum.Instance);
	        writer.WriteProperty("CurrentState", instance.CurrentState, ES3Type_enum.Instance);
	        writer.WriteProperty("RepeatCount", instance.RepeatCount, ES3Type_int.Instance);
	        writer.WriteProperty("IsInitGet", instance.IsInitGet, ES3Type_bool.Instance);
	        writer.WriteProperty("Records", instance.Records, ES3TypeMgr.GetES3Type(typeof(List<MapRecordValue>)));
	        writer.WriteProperty("ConceptTriggerRecords", instance.ConceptTriggerRecords, ES3TypeMgr.GetES3Type(typeof(List<ConceptTraitTriggerRecord>)));
	        writer.WriteProperty("CrazyTriggerRecords", instance.CrazyTriggerRecords, ES3TypeMgr.GetES3Type(typeof(List<CrazyTraitTriggerRecord>)));
	    }

	    // FutureState and CurrentState share the enum type ETraitState but are stored under
	    // separate names, so each branch matches only its own key.
	    protected override void ReadObject<T>(ES3Reader reader, object obj)
	    {
	        var instance = (MOD_Dynamic_Trait)obj;
	        foreach (string text in reader.Properties)
	        {
	            string key = text;
	            if (key != null)
	            {
	                {
	                    if (key == "Id")
	                    {
	                        instance.Id = reader.Read<int>(ES3Type_int.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "SourceKey")
	                    {
	                        instance.SourceKey = reader.Read<string>(ES3Type_string.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "FutureState")
	                    {
	                        instance.FutureState = reader.Read<ETraitState>(ES3Type_enum.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "CurrentState")
	                    {
	                        instance.CurrentState = reader.Read<ETraitState>(ES3Type_enum.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "RepeatCount")
	                    {
	                        instance.RepeatCount = reader.Read<int>(ES3Type_int.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "IsInitGet")
	                    {
	                        instance.IsInitGet = reader.Read<bool>(ES3Type_bool.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "Records")
	                    {
	                        // Replaces the instance's Records with the list the reader returns
	                        // rather than merging into the existing one. The two trigger-record
	                        // lists below behave the same way.
	                        instance.Records = reader.Read<List<MapRecordValue>>();
	                        continue;
	                    }
	                }
	                {
	                    if (key == "ConceptTriggerRecords")
	                    {
	                        instance.ConceptTriggerRecords = reader.Read<List<ConceptTraitTriggerRecord>>();
	                        continue;
	                    }
	                }
	                {
	                    if (key == "CrazyTriggerRecords")
	                    {
	                        instance.CrazyTriggerRecords = reader.Read<List<CrazyTraitTriggerRecord>>();
	                        continue;
	                    }
	                }
	            }

	            // Skips names that are not among the nine properties listed for this type, and
	            // null names.
	            reader.Skip();
	        }
	    }

	    // Creates a new MOD_Dynamic_Trait and fills it. Lists absent from the data keep whatever
	    // the constructor assigned.
	    protected override object ReadObject<T>(ES3Reader reader)
	    {
	        var instance = new MOD_Dynamic_Trait();
	        ReadObject<T>(reader, instance);
	        return instance;
	    }

	    public static ES3Type Instance;
	}

	public class ES3UserType_MOD_Dynamic_TraitArray : ES3ArrayType
	{
	    /// <summary>
	    /// Captures the trait converter's Instance at construction, so the trait converter must be
	    /// created first.
	    /// </summary>
	    public ES3UserType_MOD_Dynamic_TraitArray() : base(typeof(MOD_Dynamic_Trait[]), ES3UserType_MOD_Dynamic_Trait.Instance)
	    {
	        ES3UserType_MOD_Dynamic_TraitArray.Instance = this;
	    }

	    public static ES3Type Instance;
	}
    
	/// <summary>
	/// Converter for MOD.EffectShowBaseData, which holds a single float, DelayTime.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]
	{
		"DelayTime"
	})]
	public class ES3UserType_MOD_EffectShowBaseData : ES3ObjectType
	{
	    public ES3UserType_MOD_EffectShowBaseData() : base(typeof(MOD.EffectShowBaseData))
	    {
	        ES3UserType_MOD_EffectShowBaseData.Instance = this;
	        this.priority = 1;
	    }

	    protected override void WriteObject(object obj, ES3Writer writer)
	    {
	        var instance = (MOD.EffectShowBaseData)obj;
	        writer.WriteProperty("DelayTime", instance.DelayTime, ES3Type_float.Instance);
	    }

	    // A single if/else handles the one property: DelayTime is read as float, and any other
	    // name is skipped.
	    protected override void ReadObject<T>(ES3Reader reader, object obj)
	    {
	        var instance = (MOD.EffectShowBaseData)obj;
	        foreach (string text in reader.Properties)
	        {
	            string key = text;
	            if (key != null && key == "DelayTime")
	            {
	                instance.DelayTime = reader.Read<float>(ES3Type_float.Instance);
	            }
	            else
	            {
	                reader.Skip();
	            }
	        }
	    }

	    // Creates a new instance and fills it. DelayTime keeps its constructor value when absent
	    // from the data.
	    protected override object ReadObject<T>(ES3Reader reader)
	    {
	        var instance = new MOD.EffectShowBaseData();
	        ReadObject<T>(reader, instance);
	        return instance;
	    }

	    public static ES3Type Instance;
	}
    
	public class ES3UserType_MOD_EffectShowBaseDataArray : ES3ArrayType
	{
	    /// <summary>
	    /// Requires ES3UserType_MOD_EffectShowBaseData to have been constructed already, since its
	    /// Instance is read here.
	    /// </summary>
	    public ES3UserType_MOD_EffectShowBaseDataArray() : base(typeof(MOD.EffectShowBaseData[]), ES3UserType_MOD_EffectShowBaseData.Instance)
	    {
	        ES3UserType_MOD_EffectShowBaseDataArray.Instance = this;
	    }

	    public static ES3Type Instance;
	}
    
	/// <summary>
	/// Converter for MOD.EffectShowData. The attribute also names _isWaitCount, but only Duration
	/// and EffectShows are written and read, so a stored _isWaitCount would be skipped.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]
	{
		"Duration", 
		"EffectShows", 
		"_isWaitCount"
	})]
	public class ES3UserType_MOD_EffectShowData : ES3ObjectType
	{
	    public ES3UserType_MOD_EffectShowData() : base(typeof(MOD.EffectShowData))
	    {
	        ES3UserType_MOD_EffectShowData.Instance = this;
	        this.priority = 1;
	    }

	    // EffectShows is written as List<MOD.EffectShowBaseData>, using the converter that
	    // ES3TypeMgr returns for that type.
	    protected override void WriteObject(object obj, ES3Writer writer)
	    {
	        var instance = (MOD.EffectShowData)obj;
	        writer.WriteProperty("Duration", instance.Duration, ES3Type_float.Instance);
	        writer.WriteProperty("EffectShows", instance.EffectShows, ES3TypeMgr.GetES3Type(typeof(List<MOD.EffectShowBaseData>)));
	    }

	    protected override void ReadObject<T>(ES3Reader reader, object obj)
	    {
	        var instance = (MOD.EffectShowData)obj;
	        foreach (string text in reader.Properties)
	        {
	            string key = text;
	            if (key != null)
	            {
	                {
	                    if (key == "Duration")
	                    {
	                        instance.Duration = reader.Read<float>(ES3Type_float.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "EffectShows")
	                    {
	                        // The list read from the data replaces the instance's current
	                        // EffectShows.
	                        instance.EffectShows = reader.Read<List<MOD.EffectShowBaseData>>();
	                        continue;
	                    }
	                }
	            }

	            reader.Skip();
	        }
	    }

	    // Creates a new MOD.EffectShowData and fills it. With no EffectShows in the data, the
	    // constructor's value stays.
	    protected override object ReadObject<T>(ES3Reader reader)
	    {
	        var instance = new MOD.EffectShowData();
	        ReadObject<T>(reader, instance);
	        return instance;
	    }

	    public static ES3Type Instance;
	}

	public class ES3UserType_MOD_EffectShowDataArray : ES3ArrayType
	{
	    /// <summary>
	    /// The element converter Instance must be set before this runs.
	    /// </summary>
	    public ES3UserType_MOD_EffectShowDataArray() : base(typeof(MOD.EffectShowData[]), ES3UserType_MOD_EffectShowData.Instance)
	    {
	        ES3UserType_MOD_EffectShowDataArray.Instance = this;
	    }

	    public static ES3Type Instance;
	}
    
	/// <summary>
	/// Converter for MOD.EnterModuleTeammateData: an EEnterModuleTeammateType enum, a string Key,
	/// and a HeroRoleData handled by its own user converter.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]
	{
		"Type", 
		"Key", 
		"Data"
	})]
	public class ES3UserType_MOD_EnterModuleTeammateData : ES3ObjectType
	{
	    public ES3UserType_MOD_EnterModuleTeammateData() : base(typeof(MOD.EnterModuleTeammateData))
	    {
	        ES3UserType_MOD_EnterModuleTeammateData.Instance = this;
	        this.priority = 1;
	    }

	    protected override void WriteObject(object obj, ES3Writer writer)
	    {
	        var instance = (MOD.EnterModuleTeammateData)obj;
	        writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
	        writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
	        // Passes whatever ES3UserType_HeroRoleData.Instance holds at the moment of the call,
	        // so that converter needs to have been constructed before a write.
	        writer.WriteProperty("Data", instance.Data, ES3UserType_HeroRoleData.Instance);
	    }

	    protected override void ReadObject<T>(ES3Reader reader, object obj)
	    {
	        var instance = (MOD.EnterModuleTeammateData)obj;
	        foreach (string text in reader.Properties)
	        {
	            string key = text;
	            if (key != null)
	            {
	                {
	                    if (key == "Type")
	                    {
	                        instance.Type = reader.Read<MOD.EEnterModuleTeammateType>(ES3Type_enum.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "Key")
	                    {
	                        instance.Key = reader.Read<string>(ES3Type_string.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "Data")
	                    {
	                        // Data is read through the same HeroRoleData converter instance that
	                        // the write path uses.
	                        instance.Data = reader.Read<HeroRoleData>(ES3UserType_HeroRoleData.Instance);
	                        continue;
	                    }
	                }
	            }

	            reader.Skip();
	        }
	    }

	    // Creates a new MOD.EnterModuleTeammateData and fills it from the data.
	    protected override object ReadObject<T>(ES3Reader reader)
	    {
	        var instance = new MOD.EnterModuleTeammateData();
	        ReadObject<T>(reader, instance);
	        return instance;
	    }

	    public static ES3Type Instance;
	}

	public class ES3UserType_MOD_EnterModuleTeammateDataArray : ES3ArrayType
	{
	    /// <summary>
	    /// Captures the element converter's Instance at construction, so the element converter must
	    /// be built first.
	    /// </summary>
	    public ES3UserType_MOD_EnterModuleTeammateDataArray() : base(typeof(MOD.EnterModuleTeammateData[]), ES3UserType_MOD_EnterModuleTeammateData.Instance)
	    {
	        ES3UserType_MOD_EnterModuleTeammateDataArray.Instance = this;
	    }

	    public static ES3Type Instance;
	}
    
	/// <summary>
	/// Component converter for MOD_Entity_BaseUnit. It has no overload that creates an instance;
	/// ReadComponent only fills the component it is given. Of the seven attribute names, only Key,
	/// Data and FxList are handled. The underscore fields and serializationData are skipped if
	/// present.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]
	{
		"Key", 
		"Data", 
		"FxList", 
		"_cacheBindNpc", 
		"_isActionTipActive", 
		"_fxObj", 
		"serializationData"
	})]
	public class ES3UserType_MOD_Entity_BaseUnit : ES3ComponentType
	{
	    public ES3UserType_MOD_Entity_BaseUnit() : base(typeof(MOD_Entity_BaseUnit))
	    {
	        ES3UserType_MOD_Entity_BaseUnit.Instance = this;
	        this.priority = 1;
	    }

	    // Data goes through WritePropertyByRef, the writer's by-reference path, instead of a fixed
	    // converter. FxList is a list of GameObjects written with a converter looked up from
	    // ES3TypeMgr.
	    protected override void WriteComponent(object obj, ES3Writer writer)
	    {
	        var instance = (MOD_Entity_BaseUnit)obj;
	        writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
	        writer.WritePropertyByRef("Data", instance.Data);
	        writer.WriteProperty("FxList", instance.FxList, ES3TypeMgr.GetES3Type(typeof(List<UnityEngine.GameObject>)));
	    }

	    // Same name-matching loop as the object converters, applied to an existing component.
	    protected override void ReadComponent<T>(ES3Reader reader, object obj)
	    {
	        var instance = (MOD_Entity_BaseUnit)obj;
	        foreach (string text in reader.Properties)
	        {
	            string key = text;
	            if (key != null)
	            {
	                {
	                    if (key == "Key")
	                    {
	                        instance.Key = reader.Read<string>(ES3Type_string.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "Data")
	                    {
	                        // Data is read back with ES3UserType_MOD_Data_BaseUnit.Instance and
	                        // assigned over the component's current Data.
	                        instance.Data = reader.Read<MOD_Data_BaseUnit>(ES3UserType_MOD_Data_BaseUnit.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "FxList")
	                    {
	                        // The GameObject list read from the data replaces the component's
	                        // FxList.
	                        instance.FxList = reader.Read<List<UnityEngine.GameObject>>();
	                        continue;
	                    }
	                }
	            }

	            reader.Skip();
	        }
	    }

	    // Set by the constructor. The array converter below reads it.
	    public static ES3Type Instance;
	}

	public class ES3UserType_MOD_Entity_BaseUnitArray : ES3ArrayType
	{
	    /// <summary>
	    /// Requires ES3UserType_MOD_Entity_BaseUnit.Instance to be set before this constructor
	    /// runs.
	    /// </summary>
	    public ES3UserType_MOD_Entity_BaseUnitArray() : base(typeof(MOD_Entity_BaseUnit[]), ES3UserType_MOD_Entity_BaseUnit.Instance)
	    {
	        ES3UserType_MOD_Entity_BaseUnitArray.Instance = this;
	    }

	    public static ES3Type Instance;
	}
    		
	/// <summary>
	/// Component converter for MOD_Entity_Door that handles Key, Data and FxList just like the
	/// base-unit converter, with Data read as MOD_Data_BaseUnit. _cacheItemTips is listed in the
	/// attribute but is neither written nor read, so it is skipped like the other unhandled names.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]
	{
		"_cacheItemTips", 
		"Key", 
		"Data", 
		"FxList", 
		"_cacheBindNpc", 
		"_isActionTipActive", 
		"_fxObj", 
		"serializationData"
	})]
	public class ES3UserType_MOD_Entity_Door : ES3ComponentType
	{
	    public ES3UserType_MOD_Entity_Door() : base(typeof(MOD_Entity_Door))
	    {
	        ES3UserType_MOD_Entity_Door.Instance = this;
	        this.priority = 1;
	    }

	    // Writes the same three properties as the base-unit converter: Key as a string, Data by
	    // reference, and FxList through an ES3TypeMgr lookup.
	    protected override void WriteComponent(object obj, ES3Writer writer)
	    {
	        var instance = (MOD_Entity_Door)obj;
	        writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
	        writer.WritePropertyByRef("Data", instance.Data);
	        writer.WriteProperty("FxList", instance.FxList, ES3TypeMgr.GetES3Type(typeof(List<UnityEngine.GameObject>)));
	    }

	    // Fills the door component the caller passes in. Nothing here creates a new door.
	    protected override void ReadComponent<T>(ES3Reader reader, object obj)
	    {
	        var instance = (MOD_Entity_Door)obj;
	        foreach (string text in reader.Properties)
	        {
	            string key = text;
	            if (key != null)
	            {
	                {
	                    if (key == "Key")
	                    {
	                        instance.Key = reader.Read<string>(ES3Type_string.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "Data")
	                    {
	                        // Data is read with the MOD_Data_BaseUnit converter, the same one the
	                        // base-unit converter uses.
	                        instance.Data = reader.Read<MOD_Data_BaseUnit>(ES3UserType_MOD_Data_BaseUnit.Instance);
	                        continue;
	                    }
	                }
	                {
	                    if (key == "FxList")
	                    {
	                        instance.FxList = reader.Read<List<UnityEngine.GameObject>>();
	                        continue;
	                    }
	                }
	            }

	            reader.Skip();
	        }
	    }

	    public static ES3Type Instance;
	}

	public class ES3UserType_MOD_Entity_DoorArray : ES3ArrayType
	{
	    /// <summary>
	    /// The door converter must be constructed first, since its Instance is captured here as the
	    /// element converter.
	    /// </summary>
	    public ES3UserType_MOD_Entity_DoorArray() : base(typeof(MOD_Entity_Door[]), ES3UserType_MOD_Entity_Door.Instance)
	    {
	        ES3UserType_MOD_Entity_DoorArray.Instance = this;
	    }

	    public static ES3Type Instance;
	}
}
