/*
 * Easy Save 3 serializers for the nested InterludeEvent data classes: one ES3ObjectType per class,
 * plus an ES3ArrayType for arrays of that class. Writing casts the object and emits each listed
 * field as a named property with a fixed serializer. Reading walks the stored property names,
 * assigns the ones it knows and skips the rest, so extra or unknown properties do not stop a load.
 * Each constructor stores itself in a static Instance field. Every array serializer reads its
 * element serializer's Instance when it is constructed, so the element serializer must be created
 * first or the array receives null.
 */
using System;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Serializer for arrays of BackInterludeStartBgm; it adds no members and hands element work to
	/// the element serializer passed to the ES3ArrayType base constructor.
	/// </summary>
	public class ES3UserType_InterludeEvent_BackInterludeStartBgmArray : ES3ArrayType
	{
		/// <summary>
		/// Assigned only by the constructor below, so it stays null until one is built, and each
		/// later construction replaces it with the newest serializer.
		/// </summary>
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_InterludeEvent_BackInterludeStartBgm.Instance at this moment; if that
		/// element serializer has not been constructed yet, the base receives null, so construction
		/// order matters.
		/// </summary>
		public ES3UserType_InterludeEvent_BackInterludeStartBgmArray() : base(typeof(InterludeEvent.BackInterludeStartBgm[]), ES3UserType_InterludeEvent_BackInterludeStartBgm.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// Preserve keeps Unity's code stripping from removing this class. The empty ES3Properties list
	/// matches a serializer that saves no BaseCheck fields.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { })]
	public class ES3UserType_InterludeEvent_BaseCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_BaseCheck() : base(typeof(InterludeEvent.BaseCheck))
		{
			Instance = this;
			// Every object serializer in this file sets priority to 1; the array serializers leave
			// it unchanged.
			priority = 1;
		}

		// Writes no properties, so a saved BaseCheck holds no field values. The cast still throws
		// InvalidCastException if obj is some other type.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.BaseCheck)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.BaseCheck)obj;
			// No names are recognised, so each stored property is skipped in turn to move the
			// reader past its value. With no stored properties the loop does nothing and the
			// instance is left untouched.
			foreach (string propertyName in reader.Properties)
			{
				reader.Skip();
			}
		}

		// Creates a fresh BaseCheck with its parameterless constructor and passes it to the
		// overload above; since nothing is assigned, the result keeps its constructor-set values.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new InterludeEvent.BaseCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_InterludeEvent_BaseCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_InterludeEvent_BaseCheck.Instance, which is non-null only after the
		/// BaseCheck serializer above has been constructed at least once.
		/// </summary>
		public ES3UserType_InterludeEvent_BaseCheckArray() : base(typeof(InterludeEvent.BaseCheck[]), ES3UserType_InterludeEvent_BaseCheck.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// The five names in ES3Properties are the five written in WriteObject and matched in
	/// ReadObject. If a name is changed in only one place, saved values under the old name are
	/// skipped on load and the field keeps its default.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "FixedValue", "IsRandomValue", "DiceStr", "Mode", "_baseKey" })]
	public class ES3UserType_InterludeEvent_ChangeRoleInterludeTime : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_ChangeRoleInterludeTime() : base(typeof(InterludeEvent.ChangeRoleInterludeTime))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.ChangeRoleInterludeTime)obj;
			// Properties are written in this order, but loading does not depend on it because
			// ReadObject dispatches on each name.
			writer.WriteProperty("FixedValue", instance.FixedValue, ES3Type_int.Instance);
			writer.WriteProperty("IsRandomValue", instance.IsRandomValue, ES3Type_bool.Instance);
			writer.WriteProperty("DiceStr", instance.DiceStr, ES3Type_string.Instance);
			// Mode is the enum nested in ChangeRoleInterludeTime. The shared enum serializer
			// writes it, and on load the concrete enum type comes from the generic argument given
			// to Read.
			writer.WriteProperty("Mode", instance.Mode, ES3Type_enum.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		// Worked case: stored properties FixedValue, Extra, Mode assign FixedValue and Mode, skip
		// Extra in the default branch, and leave IsRandomValue, DiceStr and _baseKey as they were
		// on the passed instance.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.ChangeRoleInterludeTime)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "FixedValue":
						instance.FixedValue = reader.Read<int>(ES3Type_int.Instance);
						break;
					case "IsRandomValue":
						instance.IsRandomValue = reader.Read<bool>(ES3Type_bool.Instance);
						break;
					case "DiceStr":
						instance.DiceStr = reader.Read<string>(ES3Type_string.Instance);
						break;
					case "Mode":
						instance.Mode = reader.Read<InterludeEvent.ChangeRoleInterludeTime.EType>(ES3Type_enum.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					// Skip consumes the value of an unrecognised property so that the next loop
					// step starts at the following name.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// The object is built before reading, so any field absent from the stored data keeps the
		// value the parameterless constructor gives it.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new InterludeEvent.ChangeRoleInterludeTime();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_InterludeEvent_ChangeRoleInterludeTimeArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Same order rule as the other arrays: the ChangeRoleInterludeTime serializer must exist
		/// before this one is constructed.
		/// </summary>
		public ES3UserType_InterludeEvent_ChangeRoleInterludeTimeArray() : base(typeof(InterludeEvent.ChangeRoleInterludeTime[]), ES3UserType_InterludeEvent_ChangeRoleInterludeTime.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// Serializer for ChangeRoleItemOption: the enum AddMode, the ints ItemId and Num, and
	/// _baseKey.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "AddMode", "ItemId", "Num", "_baseKey" })]
	public class ES3UserType_InterludeEvent_ChangeRoleItemOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_ChangeRoleItemOption() : base(typeof(InterludeEvent.ChangeRoleItemOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.ChangeRoleItemOption)obj;
			writer.WriteProperty("AddMode", instance.AddMode, ES3Type_enum.Instance);
			writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
			writer.WriteProperty("Num", instance.Num, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.ChangeRoleItemOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "AddMode":
						// AddMode's enum comes from the MOD namespace, so its type is qualified
						// here; the int fields use the plain int serializer.
						instance.AddMode = reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
						break;
					case "ItemId":
						instance.ItemId = reader.Read<int>(ES3Type_int.Instance);
						break;
					case "Num":
						instance.Num = reader.Read<int>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new InterludeEvent.ChangeRoleItemOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_InterludeEvent_ChangeRoleItemOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_ChangeRoleItemOptionArray() : base(typeof(InterludeEvent.ChangeRoleItemOption[]), ES3UserType_InterludeEvent_ChangeRoleItemOption.Instance)
		{
			Instance = this;
		}
	}

	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "ChangeList", "_baseKey" })]
	public class ES3UserType_InterludeEvent_ChangeRoleValueOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_ChangeRoleValueOption() : base(typeof(InterludeEvent.ChangeRoleValueOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.ChangeRoleValueOption)obj;
			// ChangeList has no fixed serializer field, so the serializer for a List of
			// MOD.ChangeAttrData is looked up from ES3TypeMgr on each write.
			writer.WriteProperty("ChangeList", instance.ChangeList, ES3TypeMgr.GetES3Type(typeof(List<MOD.ChangeAttrData>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.ChangeRoleValueOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "ChangeList":
						// Read is given no explicit serializer, so ES3 resolves one from the
						// generic List type. The result is assigned to the field, replacing
						// whatever list the instance held.
						instance.ChangeList = reader.Read<List<MOD.ChangeAttrData>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new InterludeEvent.ChangeRoleValueOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_InterludeEvent_ChangeRoleValueOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_ChangeRoleValueOptionArray() : base(typeof(InterludeEvent.ChangeRoleValueOption[]), ES3UserType_InterludeEvent_ChangeRoleValueOption.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// ChangeSanToMinPowAndSanMax declares no fields of its own, so only the _baseKey it inherits
	/// from InterludeBaseOption is saved.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "_baseKey" })]
	public class ES3UserType_InterludeEvent_ChangeSanToMinPowAndSanMax : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_ChangeSanToMinPowAndSanMax() : base(typeof(InterludeEvent.ChangeSanToMinPowAndSanMax))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.ChangeSanToMinPowAndSanMax)obj;
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.ChangeSanToMinPowAndSanMax)obj;
			foreach (string propertyName in reader.Properties)
			{
				// With only one known name, a plain comparison stands in for the switch; any other
				// name is skipped in the same way.
				if (propertyName == "_baseKey")
				{
					instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
				}
				else
				{
					reader.Skip();
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new InterludeEvent.ChangeSanToMinPowAndSanMax();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_InterludeEvent_ChangeSanToMinPowAndSanMaxArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_ChangeSanToMinPowAndSanMaxArray() : base(typeof(InterludeEvent.ChangeSanToMinPowAndSanMax[]), ES3UserType_InterludeEvent_ChangeSanToMinPowAndSanMax.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// Saves ChangeSpacePointOption's ChangeMode enum and its Point int, along with _baseKey.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "ChangeMode", "Point", "_baseKey" })]
	public class ES3UserType_InterludeEvent_ChangeSpacePointOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_ChangeSpacePointOption() : base(typeof(InterludeEvent.ChangeSpacePointOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.ChangeSpacePointOption)obj;
			writer.WriteProperty("ChangeMode", instance.ChangeMode, ES3Type_enum.Instance);
			writer.WriteProperty("Point", instance.Point, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.ChangeSpacePointOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "ChangeMode":
						// ChangeMode is read as MOD.ECalculationType through the shared enum
						// serializer, and Point is read as a plain int.
						instance.ChangeMode = reader.Read<MOD.ECalculationType>(ES3Type_enum.Instance);
						break;
					case "Point":
						instance.Point = reader.Read<int>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new InterludeEvent.ChangeSpacePointOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_InterludeEvent_ChangeSpacePointOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_ChangeSpacePointOptionArray() : base(typeof(InterludeEvent.ChangeSpacePointOption[]), ES3UserType_InterludeEvent_ChangeSpacePointOption.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// ChangeSpeOption has a single int field, SpeId, which is saved next to _baseKey.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "SpeId", "_baseKey" })]
	public class ES3UserType_InterludeEvent_ChangeSpeOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_ChangeSpeOption() : base(typeof(InterludeEvent.ChangeSpeOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.ChangeSpeOption)obj;
			writer.WriteProperty("SpeId", instance.SpeId, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.ChangeSpeOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "SpeId":
						instance.SpeId = reader.Read<int>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new InterludeEvent.ChangeSpeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_InterludeEvent_ChangeSpeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_ChangeSpeOptionArray() : base(typeof(InterludeEvent.ChangeSpeOption[]), ES3UserType_InterludeEvent_ChangeSpeOption.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// CheckOption holds four lists whose elements are other interlude types, so saving one writes
	/// nested data through those lists' serializers. The five names listed here match both
	/// WriteObject and ReadObject.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "CheckList", "TarCheckList", "OptionSucList", "OptionFailList", "_baseKey" })]
	public class ES3UserType_InterludeEvent_CheckOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_CheckOption() : base(typeof(InterludeEvent.CheckOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.CheckOption)obj;
			// CheckList is declared with the interface IInterludeBranchCheck as its element type,
			// and its serializer is looked up for that declared list type.
			writer.WriteProperty("CheckList", instance.CheckList, ES3TypeMgr.GetES3Type(typeof(List<InterludeEvent.IInterludeBranchCheck>)));
			// TarCheckList has BaseCheck elements, and the BaseCheck serializer in this file
			// writes no fields.
			writer.WriteProperty("TarCheckList", instance.TarCheckList, ES3TypeMgr.GetES3Type(typeof(List<InterludeEvent.BaseCheck>)));
			// The success and failure lists have the same declared type, so both writes use the
			// same looked-up serializer.
			writer.WriteProperty("OptionSucList", instance.OptionSucList, ES3TypeMgr.GetES3Type(typeof(List<InterludeEvent.InterludeBaseOption>)));
			writer.WriteProperty("OptionFailList", instance.OptionFailList, ES3TypeMgr.GetES3Type(typeof(List<InterludeEvent.InterludeBaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.CheckOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "CheckList":
						// Each list is read on its own. If a saved CheckOption lacks, for example,
						// OptionFailList, that field keeps the value from the newly constructed
						// instance.
						instance.CheckList = reader.Read<List<InterludeEvent.IInterludeBranchCheck>>();
						break;
					case "TarCheckList":
						instance.TarCheckList = reader.Read<List<InterludeEvent.BaseCheck>>();
						break;
					case "OptionSucList":
						instance.OptionSucList = reader.Read<List<InterludeEvent.InterludeBaseOption>>();
						break;
					case "OptionFailList":
						instance.OptionFailList = reader.Read<List<InterludeEvent.InterludeBaseOption>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new InterludeEvent.CheckOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_InterludeEvent_CheckOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_CheckOptionArray() : base(typeof(InterludeEvent.CheckOption[]), ES3UserType_InterludeEvent_CheckOption.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// DiceCheckOption stores three enums (CheckType, SkillType, HeroAttr) and two option lists.
	/// All three enums are written on every save, whatever CheckType holds.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "CheckType", "SkillType", "HeroAttr", "SucOpt", "FailOpt", "_baseKey" })]
	public class ES3UserType_InterludeEvent_DiceCheckOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_DiceCheckOption() : base(typeof(InterludeEvent.DiceCheckOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.DiceCheckOption)obj;
			writer.WriteProperty("CheckType", instance.CheckType, ES3Type_enum.Instance);
			writer.WriteProperty("SkillType", instance.SkillType, ES3Type_enum.Instance);
			writer.WriteProperty("HeroAttr", instance.HeroAttr, ES3Type_enum.Instance);
			writer.WriteProperty("SucOpt", instance.SucOpt, ES3TypeMgr.GetES3Type(typeof(List<InterludeEvent.InterludeBaseOption>)));
			writer.WriteProperty("FailOpt", instance.FailOpt, ES3TypeMgr.GetES3Type(typeof(List<InterludeEvent.InterludeBaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.DiceCheckOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "CheckType":
						instance.CheckType = reader.Read<MOD.ERoleDataChangeType>(ES3Type_enum.Instance);
						break;
					case "SkillType":
						instance.SkillType = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "HeroAttr":
						// global:: picks EHeroAttribute from the global namespace, so a type with
						// the same name inside ES3Types or InterludeEvent cannot be chosen
						// instead.
						instance.HeroAttr = reader.Read<global::EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "SucOpt":
						instance.SucOpt = reader.Read<List<InterludeEvent.InterludeBaseOption>>();
						break;
					case "FailOpt":
						instance.FailOpt = reader.Read<List<InterludeEvent.InterludeBaseOption>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new InterludeEvent.DiceCheckOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_InterludeEvent_DiceCheckOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_DiceCheckOptionArray() : base(typeof(InterludeEvent.DiceCheckOption[]), ES3UserType_InterludeEvent_DiceCheckOption.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// Serializer for the InterludeBaseOption class itself. It saves just _baseKey, which each
	/// option serializer shown here also writes.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "_baseKey" })]
	public class ES3UserType_InterludeEvent_InterludeBaseOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_InterludeBaseOption() : base(typeof(InterludeEvent.InterludeBaseOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.InterludeBaseOption)obj;
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.InterludeBaseOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				if (propertyName == "_baseKey")
				{
					instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
				}
				else
				{
					reader.Skip();
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Creating InterludeBaseOption directly requires that class to be non-abstract and to
			// have a parameterless constructor.
			var instance = new InterludeEvent.InterludeBaseOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_InterludeEvent_InterludeBaseOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_InterludeBaseOptionArray() : base(typeof(InterludeEvent.InterludeBaseOption[]), ES3UserType_InterludeEvent_InterludeBaseOption.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// InterludeCompleteOption declares no fields, so, as with ChangeSanToMinPowAndSanMax, only
	/// _baseKey is saved.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "_baseKey" })]
	public class ES3UserType_InterludeEvent_InterludeCompleteOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_InterludeCompleteOption() : base(typeof(InterludeEvent.InterludeCompleteOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.InterludeCompleteOption)obj;
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.InterludeCompleteOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				if (propertyName == "_baseKey")
				{
					instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
				}
				else
				{
					reader.Skip();
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new InterludeEvent.InterludeCompleteOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_InterludeEvent_InterludeCompleteOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_InterludeCompleteOptionArray() : base(typeof(InterludeEvent.InterludeCompleteOption[]), ES3UserType_InterludeEvent_InterludeCompleteOption.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// InterludeLifeStateCheck implements only IInterludeBranchCheck and is not an
	/// InterludeBaseOption, so its property list has no _baseKey; only the State and Type enums are
	/// saved.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "State", "Type" })]
	public class ES3UserType_InterludeEvent_InterludeLifeStateCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_InterludeLifeStateCheck() : base(typeof(InterludeEvent.InterludeLifeStateCheck))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.InterludeLifeStateCheck)obj;
			writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.InterludeLifeStateCheck)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "State":
						// State is the global ELifeState enum. Type is the nested EType
						// (IsHaveState or IsNonHaveState) that sets whether the state must be
						// present or absent.
						instance.State = reader.Read<global::ELifeState>(ES3Type_enum.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<InterludeEvent.InterludeLifeStateCheck.EType>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new InterludeEvent.InterludeLifeStateCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_InterludeEvent_InterludeLifeStateCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_InterludeLifeStateCheckArray() : base(typeof(InterludeEvent.InterludeLifeStateCheck[]), ES3UserType_InterludeEvent_InterludeLifeStateCheck.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// Like the life-state check, InterludeRoleProfessionCheck has no _baseKey. It saves
	/// TarProfessionId and its nested EType.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "TarProfessionId", "Type" })]
	public class ES3UserType_InterludeEvent_InterludeRoleProfessionCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_InterludeRoleProfessionCheck() : base(typeof(InterludeEvent.InterludeRoleProfessionCheck))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.InterludeRoleProfessionCheck)obj;
			writer.WriteProperty("TarProfessionId", instance.TarProfessionId, ES3Type_int.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.InterludeRoleProfessionCheck)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "TarProfessionId":
						instance.TarProfessionId = reader.Read<int>(ES3Type_int.Instance);
						break;
					case "Type":
						// Reads InterludeRoleProfessionCheck.EType, which is a different enum from
						// InterludeLifeStateCheck.EType despite the shared name, so the qualified
						// type must stay as written.
						instance.Type = reader.Read<InterludeEvent.InterludeRoleProfessionCheck.EType>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new InterludeEvent.InterludeRoleProfessionCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_InterludeEvent_InterludeRoleProfessionCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_InterludeRoleProfessionCheckArray() : base(typeof(InterludeEvent.InterludeRoleProfessionCheck[]), ES3UserType_InterludeEvent_InterludeRoleProfessionCheck.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// JumpToTarChooseOption saves its string TarKey next to _baseKey, and both use the string
	/// serializer.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "TarKey", "_baseKey" })]
	public class ES3UserType_InterludeEvent_JumpToTarChooseOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_JumpToTarChooseOption() : base(typeof(InterludeEvent.JumpToTarChooseOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.JumpToTarChooseOption)obj;
			writer.WriteProperty("TarKey", instance.TarKey, ES3Type_string.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.JumpToTarChooseOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "TarKey":
						instance.TarKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new InterludeEvent.JumpToTarChooseOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_InterludeEvent_JumpToTarChooseOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Like every array serializer here, it needs
		/// ES3UserType_InterludeEvent_JumpToTarChooseOption to be constructed first, or it passes
		/// null as the element serializer.
		/// </summary>
		public ES3UserType_InterludeEvent_JumpToTarChooseOptionArray() : base(typeof(InterludeEvent.JumpToTarChooseOption[]), ES3UserType_InterludeEvent_JumpToTarChooseOption.Instance)
		{
			Instance = this;
		}
	}
}
