/*
 * Easy Save 3 (ES3) serializers for eleven MOD item option and check classes, with one object
 * serializer and one array serializer per class. On save, ES3 passes an instance to WriteObject,
 * which casts it and writes each field as a named property, using either a fixed ES3Type or one
 * looked up from ES3TypeMgr. On load, the parameterless ReadObject builds a new object with its
 * default constructor and passes it to the two-argument ReadObject, which fills fields by matching
 * each stored property name. Every class publishes itself through a static Instance field when
 * constructed. Array serializers and the nested-type properties read those fields, so an element
 * serializer must be constructed before anything that uses its Instance.
 */
namespace ES3Types
{
	/// <summary>
	/// PreserveAttribute keeps Unity's managed code stripping from removing this class, since
	/// nothing in these files constructs it directly. ES3Properties lists the same six keys that
	/// WriteObject writes.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"IsSelf", "ItemId", "CalculateType", "Value", "EnableReplaceConfig", "SourceKey"})]
	public class ES3UserType_MOD_Item_ChargingOption : ES3ObjectType
	{
		// Set by the constructor and overwritten if another instance is created.
		// ES3UserType_MOD_Item_ChargingOptionArray reads it when that array serializer is built.
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_ChargingOption() : base(typeof(global::MOD.Item_ChargingOption))
		{ 
			Instance = this;
			// Every object serializer in this file sets priority to 1, and none of the array
			// serializers set it.
			this.priority = 1;
		}
		
		// The direct cast throws InvalidCastException if ES3 hands over an object that is not an
		// Item_ChargingOption. Properties are written in the same order as the ES3Properties list,
		// but reading does not depend on that order.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			global::MOD.Item_ChargingOption instance = (global::MOD.Item_ChargingOption)obj;
			
			writer.WriteProperty("IsSelf", instance.IsSelf, ES3Type_bool.Instance);
			writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
			// Enums are written through the shared ES3Type_enum serializer, and the concrete enum
			// type is supplied only on read, as ECalculationType in the matching case.
			writer.WriteProperty("CalculateType", instance.CalculateType, ES3Type_enum.Instance);
			writer.WriteProperty("Value", instance.Value, ES3Type_int.Instance);
			writer.WriteProperty("EnableReplaceConfig", instance.EnableReplaceConfig, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		// Fills an existing object rather than creating one. The loop visits only the keys present
		// in the stored data. A field whose key is absent keeps whatever value it held before the
		// call, which is the constructor default when called from the parameterless overload.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			global::MOD.Item_ChargingOption instance = (global::MOD.Item_ChargingOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				// The string keys must match the ones WriteObject uses. If a key here is renamed,
				// older saves fall through to default, and that field's value is silently dropped.
				switch(propertyName)
				{
					
					case "IsSelf":
						instance.IsSelf = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ItemId":
						instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CalculateType":
						instance.CalculateType = reader.Read<global::MOD.ECalculationType>(ES3Type_enum.Instance);
						break;
					case "Value":
						instance.Value = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "EnableReplaceConfig":
						instance.EnableReplaceConfig = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skip consumes the unknown property's value so the next loop step starts at
					// the following key. For example, stored keys IsSelf, Legacy, Value set IsSelf
					// and Value, skip Legacy, and leave ItemId at its default.
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		// Load entry point: create a fresh object, delegate all field assignment to the
		// two-argument overload, and return the filled object.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MOD.Item_ChargingOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Serializer for Item_ChargingOption[]. Each element is handled by the element serializer
	/// captured at construction.
	/// </summary>
	public class ES3UserType_MOD_Item_ChargingOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_MOD_Item_ChargingOption.Instance is read once, here. If the element
		/// serializer has not been constructed yet, the value captured is whatever that static
		/// holds at this moment.
		/// </summary>
		public ES3UserType_MOD_Item_ChargingOptionArray() : base(typeof(global::MOD.Item_ChargingOption[]), ES3UserType_MOD_Item_ChargingOption.Instance)
		{
			Instance = this;
		}
	}
}
namespace ES3Types
{
	/// <summary>
	/// Handles Item_CheckOption: a list of checks, two option lists and SourceKey, matching the
	/// four keys in ES3Properties.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"Checks", "SuccessOpts", "FailOpts", "SourceKey"})]
	public class ES3UserType_MOD_Item_CheckOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_CheckOption() : base(typeof(global::MOD.Item_CheckOption))
		{ 
			Instance = this;
			this.priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			global::MOD.Item_CheckOption instance = (global::MOD.Item_CheckOption)obj;
			
			// List-typed fields have no fixed static serializer, so ES3TypeMgr.GetES3Type looks
			// one up by the closed List type on each write.
			writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::ItemEvent.BaseItemCheck>)));
			// SuccessOpts and FailOpts share the List of ItemBaseOption type but are stored under
			// separate keys, so both lists are kept independently.
			writer.WriteProperty("SuccessOpts", instance.SuccessOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.ItemBaseOption>)));
			writer.WriteProperty("FailOpts", instance.FailOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.ItemBaseOption>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			global::MOD.Item_CheckOption instance = (global::MOD.Item_CheckOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Checks":
						// No ES3Type is passed, so the reader works out the serializer from the
						// generic type argument. This mirrors the type-manager lookup used on
						// write.
						instance.Checks = reader.Read<System.Collections.Generic.List<global::ItemEvent.BaseItemCheck>>();
						break;
					case "SuccessOpts":
						instance.SuccessOpts = reader.Read<System.Collections.Generic.List<global::MOD.ItemBaseOption>>();
						break;
					case "FailOpts":
						instance.FailOpts = reader.Read<System.Collections.Generic.List<global::MOD.ItemBaseOption>>();
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Keys not listed above, such as ones from a different layout of this
						// class, are consumed and ignored.
						reader.Skip();
						break;
				}
			}
		}
		
		// A missing Checks, SuccessOpts or FailOpts key leaves that list as the constructor set
		// it.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MOD.Item_CheckOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_CheckOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built from ES3UserType_MOD_Item_CheckOption.Instance, so that serializer must exist
		/// first.
		/// </summary>
		public ES3UserType_MOD_Item_CheckOptionArray() : base(typeof(global::MOD.Item_CheckOption[]), ES3UserType_MOD_Item_CheckOption.Instance)
		{
			Instance = this;
		}
	}
}
namespace ES3Types
{
	/// <summary>
	/// Handles Item_ClearBattleActionOption, whose only stored property is SourceKey.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"SourceKey"})]
	public class ES3UserType_MOD_Item_ClearBattleActionOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_ClearBattleActionOption() : base(typeof(global::MOD.Item_ClearBattleActionOption))
		{ 
			Instance = this;
			this.priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			global::MOD.Item_ClearBattleActionOption instance = (global::MOD.Item_ClearBattleActionOption)obj;
			
			// One property is written, so the saved object has a single SourceKey entry.
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			global::MOD.Item_ClearBattleActionOption instance = (global::MOD.Item_ClearBattleActionOption)obj;
			// With one known key, every other stored key falls through to Skip.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		// If the stored data lacks SourceKey, the returned object's SourceKey is the constructor's
		// value.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MOD.Item_ClearBattleActionOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_ClearBattleActionOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is taken from the static field at construction time.
		/// </summary>
		public ES3UserType_MOD_Item_ClearBattleActionOptionArray() : base(typeof(global::MOD.Item_ClearBattleActionOption[]), ES3UserType_MOD_Item_ClearBattleActionOption.Instance)
		{
			Instance = this;
		}
	}
}
namespace ES3Types
{
	/// <summary>
	/// Handles Item_ConvertToGameOption: a module key string, an option list and SourceKey.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"ModuleKey", "Opts", "SourceKey"})]
	public class ES3UserType_MOD_Item_ConvertToGameOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_ConvertToGameOption() : base(typeof(global::MOD.Item_ConvertToGameOption))
		{ 
			Instance = this;
			this.priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			global::MOD.Item_ConvertToGameOption instance = (global::MOD.Item_ConvertToGameOption)obj;
			
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			// Unlike the other option lists in this file, Opts holds GamePlayEvent.BaseOption
			// elements rather than MOD.ItemBaseOption.
			writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::GamePlayEvent.BaseOption>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			global::MOD.Item_ConvertToGameOption instance = (global::MOD.Item_ConvertToGameOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// ModuleKey and SourceKey are both strings stored under different keys, and
					// each case assigns only its own field.
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Opts":
						// Reads the list with its exact generic type, BaseOption. Changing the
						// field's element type would require changing this line and the write call
						// together.
						instance.Opts = reader.Read<System.Collections.Generic.List<global::GamePlayEvent.BaseOption>>();
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MOD.Item_ConvertToGameOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_ConvertToGameOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Array serializer for Item_ConvertToGameOption[], wired to the element serializer
		/// declared above it.
		/// </summary>
		public ES3UserType_MOD_Item_ConvertToGameOptionArray() : base(typeof(global::MOD.Item_ConvertToGameOption[]), ES3UserType_MOD_Item_ConvertToGameOption.Instance)
		{
			Instance = this;
		}
	}
}
namespace ES3Types
{
	/// <summary>
	/// Handles Item_DamageOption, including a nested DamageData object and an enum nested inside
	/// Item_DamageOption itself.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"Damage", "DamageRatio", "OverrideTarget", "TargetType", "SourceKey"})]
	public class ES3UserType_MOD_Item_DamageOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_DamageOption() : base(typeof(global::MOD.Item_DamageOption))
		{ 
			Instance = this;
			this.priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			global::MOD.Item_DamageOption instance = (global::MOD.Item_DamageOption)obj;
			
			// Damage is written through ES3UserType_MOD_DamageData.Instance, so this write depends
			// on that static field having been set by its own constructor.
			writer.WriteProperty("Damage", instance.Damage, ES3UserType_MOD_DamageData.Instance);
			// DamageRatio is a float, written with ES3Type_float and read back as System.Single.
			writer.WriteProperty("DamageRatio", instance.DamageRatio, ES3Type_float.Instance);
			writer.WriteProperty("OverrideTarget", instance.OverrideTarget, ES3Type_bool.Instance);
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			global::MOD.Item_DamageOption instance = (global::MOD.Item_DamageOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Damage":
						// Reads with the same DamageData serializer used on write, so both
						// directions depend on that serializer being constructed.
						instance.Damage = reader.Read<global::MOD.DamageData>(ES3UserType_MOD_DamageData.Instance);
						break;
					case "DamageRatio":
						instance.DamageRatio = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "OverrideTarget":
						instance.OverrideTarget = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TargetType":
						// The enum type here is Item_DamageOption.ETargetType, the nested type
						// that matches the TargetType field.
						instance.TargetType = reader.Read<global::MOD.Item_DamageOption.ETargetType>(ES3Type_enum.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MOD.Item_DamageOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array counterpart for Item_DamageOption[].
	/// </summary>
	public class ES3UserType_MOD_Item_DamageOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_DamageOptionArray() : base(typeof(global::MOD.Item_DamageOption[]), ES3UserType_MOD_Item_DamageOption.Instance)
		{
			Instance = this;
		}
	}
}
namespace ES3Types
{
	/// <summary>
	/// Handles Item_DestoryItemOption, keeping the class and key names exactly as spelled, since
	/// they act as saved-data identifiers.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"IsSelf", "Items", "SourceKey"})]
	public class ES3UserType_MOD_Item_DestoryItemOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_DestoryItemOption() : base(typeof(global::MOD.Item_DestoryItemOption))
		{ 
			Instance = this;
			this.priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			global::MOD.Item_DestoryItemOption instance = (global::MOD.Item_DestoryItemOption)obj;
			
			writer.WriteProperty("IsSelf", instance.IsSelf, ES3Type_bool.Instance);
			// Items is a List of int, looked up through ES3TypeMgr like the other list fields.
			writer.WriteProperty("Items", instance.Items, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			global::MOD.Item_DestoryItemOption instance = (global::MOD.Item_DestoryItemOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsSelf":
						instance.IsSelf = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Items":
						// If Items is absent from the stored data, the field keeps its constructor
						// value and is not replaced with an empty list.
						instance.Items = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MOD.Item_DestoryItemOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_DestoryItemOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the Item_DestoryItemOption element serializer when constructed.
		/// </summary>
		public ES3UserType_MOD_Item_DestoryItemOptionArray() : base(typeof(global::MOD.Item_DestoryItemOption[]), ES3UserType_MOD_Item_DestoryItemOption.Instance)
		{
			Instance = this;
		}
	}
}
namespace ES3Types
{
	/// <summary>
	/// Handles Item_DiceCheckOption, the largest class here: three enums, a nested config object,
	/// four outcome lists and SourceKey, nine keys in all.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"DiceType", "DiceCheckType", "ResultCheckType", "DiceConfig", "SuccessOptions", "GreatSuccessOptions", "FailOptions", "GreatFailOptions", "SourceKey"})]
	public class ES3UserType_MOD_Item_DiceCheckOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_DiceCheckOption() : base(typeof(global::MOD.Item_DiceCheckOption))
		{ 
			Instance = this;
			this.priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			global::MOD.Item_DiceCheckOption instance = (global::MOD.Item_DiceCheckOption)obj;
			
			// Three different enum types share ES3Type_enum on write. The read cases tell them
			// apart only by their generic argument: EDiceType, EDiceCheckType and
			// EDiceResultCheckType.
			writer.WriteProperty("DiceType", instance.DiceType, ES3Type_enum.Instance);
			writer.WriteProperty("DiceCheckType", instance.DiceCheckType, ES3Type_enum.Instance);
			writer.WriteProperty("ResultCheckType", instance.ResultCheckType, ES3Type_enum.Instance);
			// DiceConfig goes through ES3UserType_MOD_DiceCheckConfigData.Instance, which must
			// already be set.
			writer.WriteProperty("DiceConfig", instance.DiceConfig, ES3UserType_MOD_DiceCheckConfigData.Instance);
			// Each of the four outcome lists performs its own ES3TypeMgr lookup, so this method
			// makes four lookups for the same List type on every write.
			writer.WriteProperty("SuccessOptions", instance.SuccessOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.ItemBaseOption>)));
			writer.WriteProperty("GreatSuccessOptions", instance.GreatSuccessOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.ItemBaseOption>)));
			writer.WriteProperty("FailOptions", instance.FailOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.ItemBaseOption>)));
			writer.WriteProperty("GreatFailOptions", instance.GreatFailOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.ItemBaseOption>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			global::MOD.Item_DiceCheckOption instance = (global::MOD.Item_DiceCheckOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "DiceType":
						instance.DiceType = reader.Read<global::MOD.EDiceType>(ES3Type_enum.Instance);
						break;
					case "DiceCheckType":
						instance.DiceCheckType = reader.Read<global::MOD.EDiceCheckType>(ES3Type_enum.Instance);
						break;
					case "ResultCheckType":
						instance.ResultCheckType = reader.Read<global::MOD.EDiceResultCheckType>(ES3Type_enum.Instance);
						break;
					case "DiceConfig":
						instance.DiceConfig = reader.Read<global::MOD.DiceCheckConfigData>(ES3UserType_MOD_DiceCheckConfigData.Instance);
						break;
					case "SuccessOptions":
						// Each outcome list is assigned only from its own key. A save containing
						// SuccessOptions but no GreatSuccessOptions leaves GreatSuccessOptions at
						// its default.
						instance.SuccessOptions = reader.Read<System.Collections.Generic.List<global::MOD.ItemBaseOption>>();
						break;
					case "GreatSuccessOptions":
						instance.GreatSuccessOptions = reader.Read<System.Collections.Generic.List<global::MOD.ItemBaseOption>>();
						break;
					case "FailOptions":
						instance.FailOptions = reader.Read<System.Collections.Generic.List<global::MOD.ItemBaseOption>>();
						break;
					case "GreatFailOptions":
						instance.GreatFailOptions = reader.Read<System.Collections.Generic.List<global::MOD.ItemBaseOption>>();
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		// A fresh Item_DiceCheckOption is filled from whichever of the nine keys are present.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MOD.Item_DiceCheckOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_DiceCheckOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Array serializer for Item_DiceCheckOption[].
		/// </summary>
		public ES3UserType_MOD_Item_DiceCheckOptionArray() : base(typeof(global::MOD.Item_DiceCheckOption[]), ES3UserType_MOD_Item_DiceCheckOption.Instance)
		{
			Instance = this;
		}
	}
}
namespace ES3Types
{
	/// <summary>
	/// Handles Item_EnableExtraStrick: one bool flag plus SourceKey.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"CheckEnable", "SourceKey"})]
	public class ES3UserType_MOD_Item_EnableExtraStrick : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_EnableExtraStrick() : base(typeof(global::MOD.Item_EnableExtraStrick))
		{ 
			Instance = this;
			this.priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			global::MOD.Item_EnableExtraStrick instance = (global::MOD.Item_EnableExtraStrick)obj;
			
			// The bool is written with ES3Type_bool and read back as System.Boolean with the same
			// serializer.
			writer.WriteProperty("CheckEnable", instance.CheckEnable, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			global::MOD.Item_EnableExtraStrick instance = (global::MOD.Item_EnableExtraStrick)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CheckEnable":
						// With no CheckEnable key in the data, the flag keeps its constructor
						// value, which is false unless the constructor sets it otherwise.
						instance.CheckEnable = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MOD.Item_EnableExtraStrick();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_EnableExtraStrickArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Uses ES3UserType_MOD_Item_EnableExtraStrick.Instance as the element serializer.
		/// </summary>
		public ES3UserType_MOD_Item_EnableExtraStrickArray() : base(typeof(global::MOD.Item_EnableExtraStrick[]), ES3UserType_MOD_Item_EnableExtraStrick.Instance)
		{
			Instance = this;
		}
	}
}
namespace ES3Types
{
	/// <summary>
	/// Handles Item_ExtraAttrOption: a list of EDamageAttr enum values plus SourceKey.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"ExtraAttr", "SourceKey"})]
	public class ES3UserType_MOD_Item_ExtraAttrOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_ExtraAttrOption() : base(typeof(global::MOD.Item_ExtraAttrOption))
		{ 
			Instance = this;
			this.priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			global::MOD.Item_ExtraAttrOption instance = (global::MOD.Item_ExtraAttrOption)obj;
			
			// The list's serializer comes from ES3TypeMgr for List of EDamageAttr, not from a
			// fixed static field.
			writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::EDamageAttr>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			global::MOD.Item_ExtraAttrOption instance = (global::MOD.Item_ExtraAttrOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ExtraAttr":
						// Reads the enum list by its generic type, matching the type used in the
						// write lookup.
						instance.ExtraAttr = reader.Read<System.Collections.Generic.List<global::EDamageAttr>>();
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MOD.Item_ExtraAttrOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_ExtraAttrOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Array serializer for Item_ExtraAttrOption[].
		/// </summary>
		public ES3UserType_MOD_Item_ExtraAttrOptionArray() : base(typeof(global::MOD.Item_ExtraAttrOption[]), ES3UserType_MOD_Item_ExtraAttrOption.Instance)
		{
			Instance = this;
		}
	}
}
namespace ES3Types
{
	/// <summary>
	/// Handles Item_GrowUpCheck: three enums from three namespaces, a string, one nested option
	/// object, a bool and SourceKey.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"State", "SkillType", "RoleExtra", "GrowUpStr", "Opt", "IsIncludeGoodAtSkill", "SourceKey"})]
	public class ES3UserType_MOD_Item_GrowUpCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_GrowUpCheck() : base(typeof(global::MOD.Item_GrowUpCheck))
		{ 
			Instance = this;
			this.priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			global::MOD.Item_GrowUpCheck instance = (global::MOD.Item_GrowUpCheck)obj;
			
			// State, SkillType and RoleExtra all share ES3Type_enum. Their concrete types,
			// EItemUpState, EExploreSkill and ERoleExtraAttribute, appear only in the read cases.
			writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
			writer.WriteProperty("SkillType", instance.SkillType, ES3Type_enum.Instance);
			writer.WriteProperty("RoleExtra", instance.RoleExtra, ES3Type_enum.Instance);
			writer.WriteProperty("GrowUpStr", instance.GrowUpStr, ES3Type_string.Instance);
			// Opt is a single option written through ES3UserType_MOD_ItemBaseOption.Instance, so
			// this call needs that serializer to be constructed.
			writer.WriteProperty("Opt", instance.Opt, ES3UserType_MOD_ItemBaseOption.Instance);
			writer.WriteProperty("IsIncludeGoodAtSkill", instance.IsIncludeGoodAtSkill, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			global::MOD.Item_GrowUpCheck instance = (global::MOD.Item_GrowUpCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "State":
						instance.State = reader.Read<global::MOD.EItemUpState>(ES3Type_enum.Instance);
						break;
					case "SkillType":
						instance.SkillType = reader.Read<global::GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "RoleExtra":
						instance.RoleExtra = reader.Read<global::ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "GrowUpStr":
						instance.GrowUpStr = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Opt":
						// Reads Opt with the same ItemBaseOption serializer and generic type used
						// on write.
						instance.Opt = reader.Read<global::MOD.ItemBaseOption>(ES3UserType_MOD_ItemBaseOption.Instance);
						break;
					case "IsIncludeGoodAtSkill":
						// IsIncludeGoodAtSkill follows the same missing-key rule as every other
						// field: if absent, the constructor value stays.
						instance.IsIncludeGoodAtSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MOD.Item_GrowUpCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_GrowUpCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built from ES3UserType_MOD_Item_GrowUpCheck.Instance at construction.
		/// </summary>
		public ES3UserType_MOD_Item_GrowUpCheckArray() : base(typeof(global::MOD.Item_GrowUpCheck[]), ES3UserType_MOD_Item_GrowUpCheck.Instance)
		{
			Instance = this;
		}
	}
}
namespace ES3Types
{
	/// <summary>
	/// Handles Item_ImmuneBuffOption: one nested ImmunBuffData object and SourceKey.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"Data", "SourceKey"})]
	public class ES3UserType_MOD_Item_ImmuneBuffOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_ImmuneBuffOption() : base(typeof(global::MOD.Item_ImmuneBuffOption))
		{ 
			Instance = this;
			this.priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			global::MOD.Item_ImmuneBuffOption instance = (global::MOD.Item_ImmuneBuffOption)obj;
			
			// Data goes through ES3UserType_MOD_ImmunBuffData.Instance, another static that must
			// be set before saving.
			writer.WriteProperty("Data", instance.Data, ES3UserType_MOD_ImmunBuffData.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			global::MOD.Item_ImmuneBuffOption instance = (global::MOD.Item_ImmuneBuffOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Data":
						// Uses the same ImmunBuffData serializer on read as on write.
						instance.Data = reader.Read<global::MOD.ImmunBuffData>(ES3UserType_MOD_ImmunBuffData.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MOD.Item_ImmuneBuffOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_ImmuneBuffOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Array serializer for Item_ImmuneBuffOption[].
		/// </summary>
		public ES3UserType_MOD_Item_ImmuneBuffOptionArray() : base(typeof(global::MOD.Item_ImmuneBuffOption[]), ES3UserType_MOD_Item_ImmuneBuffOption.Instance)
		{
			Instance = this;
		}
	}
}
namespace ES3Types
{
	/// <summary>
	/// Handles Item_ImmuneDamageOption. It has the same shape as the buff class above, but the
	/// nested type is ImmunDamageData.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"Data", "SourceKey"})]
	public class ES3UserType_MOD_Item_ImmuneDamageOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_ImmuneDamageOption() : base(typeof(global::MOD.Item_ImmuneDamageOption))
		{ 
			Instance = this;
			this.priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			global::MOD.Item_ImmuneDamageOption instance = (global::MOD.Item_ImmuneDamageOption)obj;
			
			// Written through ES3UserType_MOD_ImmunDamageData.Instance, which is distinct from the
			// buff serializer despite the shared Data key name.
			writer.WriteProperty("Data", instance.Data, ES3UserType_MOD_ImmunDamageData.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			global::MOD.Item_ImmuneDamageOption instance = (global::MOD.Item_ImmuneDamageOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Data":
						// The Data key maps to a different type here than in
						// Item_ImmuneBuffOption, so the key name alone does not identify the
						// payload type.
						instance.Data = reader.Read<global::MOD.ImmunDamageData>(ES3UserType_MOD_ImmunDamageData.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MOD.Item_ImmuneDamageOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_ImmuneDamageOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The last array serializer, depending as the others do on its element serializer's
		/// Instance having been set.
		/// </summary>
		public ES3UserType_MOD_Item_ImmuneDamageOptionArray() : base(typeof(global::MOD.Item_ImmuneDamageOption[]), ES3UserType_MOD_Item_ImmuneDamageOption.Instance)
		{
			Instance = this;
		}
	}
}
