/*
 * Converts a group of gameplay event option types to and from ES3 save data, and pairs each one
 * with an array converter. Every object converter writes a fixed set of named properties through
 * an ES3Writer. On load it walks the property names the ES3Reader yields, assigns the ones it
 * recognizes and skips the rest. Each class stores itself in a static Instance field when it is
 * constructed, and the array converters read their element converter's Instance at that moment.
 * Lists go through a converter looked up per call, while strings, bools, floats and nested records
 * use fixed static instances.
 */
namespace ES3Types
{
	/// <summary>
	/// Converts ChangeRoleValueOption arrays, handing each element to the element converter
	/// captured in the base constructor call.
	/// </summary>
	public class ES3UserType_GamePlayEvent_ChangeRoleValueOptionArray : ES3ArrayType
	{
		/// <summary>
		/// Holds the most recently constructed instance, because each constructor overwrites it;
		/// other converters reach this class through this field.
		/// </summary>
		public static ES3Type Instance;

		/// <summary>
		/// The element converter is read from its static Instance once, here. If that class has not
		/// been constructed yet, null is what gets passed to the base.
		/// </summary>
		public ES3UserType_GamePlayEvent_ChangeRoleValueOptionArray() : base(typeof(GamePlayEvent.ChangeRoleValueOption[]), ES3UserType_GamePlayEvent_ChangeRoleValueOption.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Converter for CheckOption. The attribute names seven members, but WriteObject emits only the
	/// three Config lists and _baseKey. Checks, SuccessOpts and FailOpts are assigned on load only
	/// when the data happens to contain them.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(
	"ConfigChecks",
	"ConfigSuccessOpts",
	"ConfigFailOpts",
	"_baseKey",
	"Checks",
	"SuccessOpts",
	"FailOpts")]
	public class ES3UserType_GamePlayEvent_Check_CheckOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Check_CheckOption() : base(typeof(GamePlayEvent.Check.CheckOption))
		{ 
			Instance = this;
			// Every object converter in this group sets the same priority value of 1 in its
			// constructor.
			priority = 1;
		}

		/// <summary>
		/// Writes ConfigChecks, ConfigSuccessOpts, ConfigFailOpts and then _baseKey. These name
		/// strings are the keys ReadObject matches, so if one side is renamed alone, existing saves
		/// fall into the skip branch and that field keeps its constructed value.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Check.CheckOption)obj;
            
            
			// The list converter is resolved through the type manager on every write rather than
			// cached in a static field.
			writer.WriteProperty("ConfigChecks", instance.ConfigChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
			writer.WriteProperty("ConfigSuccessOpts", instance.ConfigSuccessOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("ConfigFailOpts", instance.ConfigFailOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		/// <summary>
		/// Fills an object that already exists. Property order in the data does not matter, and any
		/// property missing from the data keeps the value the object already had.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Check.CheckOption)obj;
#pragma warning disable 162
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "ConfigChecks":
					instance.ConfigChecks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
					break;
					case "ConfigSuccessOpts":
					instance.ConfigSuccessOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
					break;
					case "ConfigFailOpts":
					instance.ConfigFailOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
					break;
					case "_baseKey":
					instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
					break;
					case "Checks":
					// Checks is read as a list of the interface type, while ConfigChecks holds the
					// BaseBranchCheck list. The two lists are filled independently, and neither is
					// derived from the other here.
					instance.Checks = reader.Read<System.Collections.Generic.List<IBranchCheck>>();
					break;
					case "SuccessOpts":
					instance.SuccessOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
					break;
					case "FailOpts":
					instance.FailOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
					break;
					// Unknown names must still be consumed with Skip so that the reader lands on
					// the next property. Otherwise the unread value would be taken as the next
					// name.
					default:
						reader.Skip();
						break;
				}
			}
#pragma warning restore 162
		}

		/// <summary>
		/// Creates a fresh CheckOption with its parameterless constructor and fills it through the
		/// overload above. Whatever that constructor sets becomes the loaded value of any property
		/// absent from the data.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Check.CheckOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array converter for CheckOption. It depends on ES3UserType_GamePlayEvent_Check_CheckOption
	/// having been constructed first, because that class's Instance is read in the base call.
	/// </summary>
	public class ES3UserType_GamePlayEvent_Check_CheckOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Check_CheckOptionArray() : base(typeof(GamePlayEvent.Check.CheckOption[]), ES3UserType_GamePlayEvent_Check_CheckOption.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Converter for CheckSwitchOption, which saves a list of nested SwitchOption entries plus the
	/// _baseKey string. Both attribute members are written and read, so these two survive a save
	/// and load unchanged in shape.
	/// </summary>
	[UnityEngine.Scripting.Preserve][ES3Properties(
	"CheckOptions",
	"_baseKey")]
	public class ES3UserType_GamePlayEvent_Check_CheckSwitchOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Check_CheckSwitchOption() : base(typeof(GamePlayEvent.Check.CheckSwitchOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Check.CheckSwitchOption)obj;
            
            
			// The nested SwitchOption entries are written through whatever converter the type
			// manager returns for that list type.
			writer.WriteProperty("CheckOptions", instance.CheckOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.Check.CheckSwitchOption.SwitchOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		/// <summary>
		/// For example, data holding CheckOptions and one unrecognized key sets CheckOptions and
		/// skips the unknown key. _baseKey is left at the value the object already had.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Check.CheckSwitchOption)obj;
#pragma warning disable 162
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "CheckOptions":
					instance.CheckOptions = reader.Read<System.Collections.Generic.List<GamePlayEvent.Check.CheckSwitchOption.SwitchOption>>();
					break;
					case "_baseKey":
					instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
					break;
					default:
						reader.Skip();
						break;
				}
			}
#pragma warning restore 162
		}

		/// <summary>
		/// Builds a new CheckSwitchOption with its parameterless constructor and then fills it, so
		/// that constructor's values act as defaults.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Check.CheckSwitchOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array converter for CheckSwitchOption. The element converter must already exist when this
	/// constructor runs.
	/// </summary>
	public class ES3UserType_GamePlayEvent_Check_CheckSwitchOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Check_CheckSwitchOptionArray() : base(typeof(GamePlayEvent.Check.CheckSwitchOption[]), ES3UserType_GamePlayEvent_Check_CheckSwitchOption.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Converter for the nested SwitchOption type. Both listed members, Checks and Options, are
	/// written and read, so every attribute member is covered on both sides.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(
	"Checks",
	"Options")]
	public class ES3UserType_GamePlayEvent_Check_SwitchOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Check_SwitchOption() : base(typeof(GamePlayEvent.Check.CheckSwitchOption.SwitchOption))
		{ 
			Instance = this;
			priority = 1;
		}

		/// <summary>
		/// Checks holds BaseBranchCheck entries and Options holds BaseOption entries. Each list is
		/// written through the converter the type manager resolves for its list type.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Check.CheckSwitchOption.SwitchOption)obj;
            
            
			writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
			writer.WriteProperty("Options", instance.Options, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
		}

		/// <summary>
		/// A data block containing only Options sets Options and leaves Checks untouched.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Check.CheckSwitchOption.SwitchOption)obj;
#pragma warning disable 162
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "Checks":
					instance.Checks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
					break;
					case "Options":
					instance.Options = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
					break;
					default:
						reader.Skip();
						break;
				}
			}
#pragma warning restore 162
		}

		/// <summary>
		/// The nested type is constructed through its full nested name, and the result is filled by
		/// the overload above.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Check.CheckSwitchOption.SwitchOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array converter for SwitchOption. It captures the SwitchOption converter's Instance at
	/// construction.
	/// </summary>
	public class ES3UserType_GamePlayEvent_Check_SwitchOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Check_SwitchOptionArray() : base(typeof(GamePlayEvent.Check.CheckSwitchOption.SwitchOption[]), ES3UserType_GamePlayEvent_Check_SwitchOption.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Converter for an option whose only saved state is _baseKey. The same one-property shape
	/// repeats for several of the following option types.
	/// </summary>
	[UnityEngine.Scripting.Preserve][ES3Properties(
	"_baseKey")]
	public class ES3UserType_GamePlayEvent_ChooseModuleOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_ChooseModuleOption() : base(typeof(GamePlayEvent.ChooseModuleOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.ChooseModuleOption)obj;
            
			// The string goes through the fixed string converter instance rather than a type
			// lookup.
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		/// <summary>
		/// Only _baseKey is recognized. Any other name in the data is skipped, so extra properties
		/// in a save do not stop the load.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.ChooseModuleOption)obj;
#pragma warning disable 162
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "_baseKey":
					instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
					break;
					default:
						reader.Skip();
						break;
				}
			}
#pragma warning restore 162
		}

		/// <summary>
		/// Creates a new ChooseModuleOption and fills it. If _baseKey is absent, the constructor's
		/// value remains.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.ChooseModuleOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array converter for ChooseModuleOption. The element converter must be constructed before
	/// this one.
	/// </summary>
	public class ES3UserType_GamePlayEvent_ChooseModuleOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_ChooseModuleOptionArray() : base(typeof(GamePlayEvent.ChooseModuleOption[]), ES3UserType_GamePlayEvent_ChooseModuleOption.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Converter for ChooseTutorialOption. Like the previous option, _baseKey is its only saved
	/// member.
	/// </summary>
	[UnityEngine.Scripting.Preserve][ES3Properties(
	"_baseKey")]
	public class ES3UserType_GamePlayEvent_ChooseTutorialOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_ChooseTutorialOption() : base(typeof(GamePlayEvent.ChooseTutorialOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.ChooseTutorialOption)obj;
            
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		/// <summary>
		/// Matches _baseKey and skips every other name, leaving absent values as the object already
		/// had them.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.ChooseTutorialOption)obj;
#pragma warning disable 162
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "_baseKey":
					instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
					break;
					default:
						reader.Skip();
						break;
				}
			}
#pragma warning restore 162
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.ChooseTutorialOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array converter for ChooseTutorialOption. It captures the element converter's Instance once,
	/// at construction.
	/// </summary>
	public class ES3UserType_GamePlayEvent_ChooseTutorialOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_ChooseTutorialOptionArray() : base(typeof(GamePlayEvent.ChooseTutorialOption[]), ES3UserType_GamePlayEvent_ChooseTutorialOption.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Converter for ClearAvgShowContent, which adds a Title of type LocalizationKeyData alongside
	/// _baseKey.
	/// </summary>
	[UnityEngine.Scripting.Preserve][ES3Properties(
	"Title",
	"_baseKey")]
	public class ES3UserType_GamePlayEvent_ClearAvgShowContent : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_ClearAvgShowContent() : base(typeof(GamePlayEvent.ClearAvgShowContent))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.ClearAvgShowContent)obj;
            
            
			// Title goes through the LocalizationKeyData converter's static Instance, which is
			// read from that field each time this method runs.
			writer.WriteProperty("Title", instance.Title, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.ClearAvgShowContent)obj;
#pragma warning disable 162
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "Title":
					// Reading Title uses the same LocalizationKeyData converter as writing, so
					// both sides agree on its encoding.
					instance.Title = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
					break;
					case "_baseKey":
					instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
					break;
					default:
						reader.Skip();
						break;
				}
			}
#pragma warning restore 162
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.ClearAvgShowContent();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array converter for ClearAvgShowContent. It depends on the element converter already
	/// existing.
	/// </summary>
	public class ES3UserType_GamePlayEvent_ClearAvgShowContentArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_ClearAvgShowContentArray() : base(typeof(GamePlayEvent.ClearAvgShowContent[]), ES3UserType_GamePlayEvent_ClearAvgShowContent.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Converter for CloseCharacterInfoPanelOption. Only _baseKey is saved and restored.
	/// </summary>
	[UnityEngine.Scripting.Preserve][ES3Properties(
	"_baseKey")]
	public class ES3UserType_GamePlayEvent_CloseCharacterInfoPanelOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_CloseCharacterInfoPanelOption() : base(typeof(GamePlayEvent.CloseCharacterInfoPanelOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.CloseCharacterInfoPanelOption)obj;
            
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			// Loops over every property name in the data, assigns _baseKey when present and skips
			// the rest.
			var instance = (GamePlayEvent.CloseCharacterInfoPanelOption)obj;
#pragma warning disable 162
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "_baseKey":
					instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
					break;
					default:
						reader.Skip();
						break;
				}
			}
#pragma warning restore 162
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.CloseCharacterInfoPanelOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array converter for CloseCharacterInfoPanelOption. The element converter must exist before
	/// construction.
	/// </summary>
	public class ES3UserType_GamePlayEvent_CloseCharacterInfoPanelOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_CloseCharacterInfoPanelOptionArray() : base(typeof(GamePlayEvent.CloseCharacterInfoPanelOption[]), ES3UserType_GamePlayEvent_CloseCharacterInfoPanelOption.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Converter for CloseCharacterItemPanelOption, with the same _baseKey-only shape as the other
	/// close options.
	/// </summary>
	[UnityEngine.Scripting.Preserve][ES3Properties(
	"_baseKey")]
	public class ES3UserType_GamePlayEvent_CloseCharacterItemPanelOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_CloseCharacterItemPanelOption() : base(typeof(GamePlayEvent.CloseCharacterItemPanelOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.CloseCharacterItemPanelOption)obj;
            
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.CloseCharacterItemPanelOption)obj;
#pragma warning disable 162
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "_baseKey":
					instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
					break;
					default:
						reader.Skip();
						break;
				}
			}
#pragma warning restore 162
		}

		/// <summary>
		/// Creates the object with its parameterless constructor, so any missing _baseKey keeps
		/// that constructor's value.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.CloseCharacterItemPanelOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array converter for CloseCharacterItemPanelOption. It captures the element converter at
	/// construction.
	/// </summary>
	public class ES3UserType_GamePlayEvent_CloseCharacterItemPanelOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_CloseCharacterItemPanelOptionArray() : base(typeof(GamePlayEvent.CloseCharacterItemPanelOption[]), ES3UserType_GamePlayEvent_CloseCharacterItemPanelOption.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Converter for CloseSelectPanelOpiton. The type name is used as it stands in every reference
	/// below, and _baseKey is the only saved member.
	/// </summary>
	[UnityEngine.Scripting.Preserve][ES3Properties(
	"_baseKey")]
	public class ES3UserType_GamePlayEvent_CloseSelectPanelOpiton : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_CloseSelectPanelOpiton() : base(typeof(GamePlayEvent.CloseSelectPanelOpiton))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.CloseSelectPanelOpiton)obj;
            
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			// Unrecognized names are skipped, so only _baseKey can change on load.
			var instance = (GamePlayEvent.CloseSelectPanelOpiton)obj;
#pragma warning disable 162
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "_baseKey":
					instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
					break;
					default:
						reader.Skip();
						break;
				}
			}
#pragma warning restore 162
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.CloseSelectPanelOpiton();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array converter for CloseSelectPanelOpiton. The element converter must be constructed first.
	/// </summary>
	public class ES3UserType_GamePlayEvent_CloseSelectPanelOpitonArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_CloseSelectPanelOpitonArray() : base(typeof(GamePlayEvent.CloseSelectPanelOpiton[]), ES3UserType_GamePlayEvent_CloseSelectPanelOpiton.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Converter for CloseShopOption. Only _baseKey is written and read.
	/// </summary>
	[UnityEngine.Scripting.Preserve][ES3Properties(
	"_baseKey")]
	public class ES3UserType_GamePlayEvent_CloseShopOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_CloseShopOption() : base(typeof(GamePlayEvent.CloseShopOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.CloseShopOption)obj;
            
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.CloseShopOption)obj;
#pragma warning disable 162
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "_baseKey":
					instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
					break;
					default:
						reader.Skip();
						break;
				}
			}
#pragma warning restore 162
		}

		/// <summary>
		/// Creates a new CloseShopOption and fills it through the overload above.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.CloseShopOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array converter for CloseShopOption. It captures the element converter's Instance at
	/// construction.
	/// </summary>
	public class ES3UserType_GamePlayEvent_CloseShopOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_CloseShopOptionArray() : base(typeof(GamePlayEvent.CloseShopOption[]), ES3UserType_GamePlayEvent_CloseShopOption.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Converter for CreateRoleOption. It writes ActiveLib, ConfigOpts and _baseKey. Opts appears
	/// in the attribute and is accepted on read, but it is not written, so a save made here
	/// restores Opts only from the constructor.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(
	"ActiveLib",
	"ConfigOpts",
	"_baseKey",
	"Opts")]
	public class ES3UserType_GamePlayEvent_CreateRoleOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_CreateRoleOption() : base(typeof(GamePlayEvent.CreateRoleOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.CreateRoleOption)obj;
            
            
			// ActiveLib is a bool and goes through the fixed bool converter.
			writer.WriteProperty("ActiveLib", instance.ActiveLib, ES3Type_bool.Instance);
			writer.WriteProperty("ConfigOpts", instance.ConfigOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		/// <summary>
		/// Reads in whatever order the data lists the properties. A missing ActiveLib stays at the
		/// object's current value rather than being reset to false.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.CreateRoleOption)obj;
#pragma warning disable 162
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "ActiveLib":
					instance.ActiveLib = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
					case "ConfigOpts":
					instance.ConfigOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
					break;
					case "_baseKey":
					instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
					break;
					// Opts holds the interface-typed option list and is filled independently of
					// ConfigOpts above.
					case "Opts":
					instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
					break;
					default:
						reader.Skip();
						break;
				}
			}
#pragma warning restore 162
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.CreateRoleOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array converter for CreateRoleOption. The element converter must already be constructed.
	/// </summary>
	public class ES3UserType_GamePlayEvent_CreateRoleOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_CreateRoleOptionArray() : base(typeof(GamePlayEvent.CreateRoleOption[]), ES3UserType_GamePlayEvent_CreateRoleOption.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Converter for DamageOption, the widest in this group. It saves a list of targets, a single
	/// source target, nested damage data, four bool flags, a float ratio and _baseKey, and every
	/// attribute member is both written and read.
	/// </summary>
	[UnityEngine.Scripting.Preserve][ES3Properties(
	"TargetKeys",
	"SourceKey",
	"Damage",
	"IsDirectDamage",
	"HitToSevereWound",
	"HitToDeath",
	"DamageRatio",
	"IsUnblock",
	"_baseKey")]
	public class ES3UserType_GamePlayEvent_DamageOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_DamageOption() : base(typeof(GamePlayEvent.DamageOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.DamageOption)obj;
            
            
            
            
            
            
            
			// TargetKeys is a list resolved through the type manager, while SourceKey below is a
			// single TargetData written through that type's static converter.
			writer.WriteProperty("TargetKeys", instance.TargetKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.TargetData>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3UserType_GamePlayEvent_TargetData.Instance);
			// Damage is nested MOD.DamageData and goes through its own converter's Instance, which
			// must be set when this write runs.
			writer.WriteProperty("Damage", instance.Damage, ES3UserType_MOD_DamageData.Instance);
			writer.WriteProperty("IsDirectDamage", instance.IsDirectDamage, ES3Type_bool.Instance);
			writer.WriteProperty("HitToSevereWound", instance.HitToSevereWound, ES3Type_bool.Instance);
			writer.WriteProperty("HitToDeath", instance.HitToDeath, ES3Type_bool.Instance);
			// DamageRatio is stored as a single-precision float, so 0.1 comes back as the nearest
			// float value rather than an exact decimal.
			writer.WriteProperty("DamageRatio", instance.DamageRatio, ES3Type_float.Instance);
			writer.WriteProperty("IsUnblock", instance.IsUnblock, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.DamageOption)obj;
#pragma warning disable 162
			// Data containing only Damage and HitToDeath sets just those two members. The other
			// seven keep the values the object already had.
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "TargetKeys":
					instance.TargetKeys = reader.Read<System.Collections.Generic.List<GamePlayEvent.TargetData>>();
					break;
					case "SourceKey":
					instance.SourceKey = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
					break;
					case "Damage":
					instance.Damage = reader.Read<MOD.DamageData>(ES3UserType_MOD_DamageData.Instance);
					break;
					case "IsDirectDamage":
					instance.IsDirectDamage = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
					case "HitToSevereWound":
					instance.HitToSevereWound = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
					case "HitToDeath":
					instance.HitToDeath = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
					case "DamageRatio":
					instance.DamageRatio = reader.Read<System.Single>(ES3Type_float.Instance);
					break;
					case "IsUnblock":
					instance.IsUnblock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
					case "_baseKey":
					instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
					break;
					default:
						reader.Skip();
						break;
				}
			}
#pragma warning restore 162
		}

		/// <summary>
		/// Creates a new DamageOption and fills it, so the constructor's values act as defaults for
		/// absent members.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.DamageOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array converter for DamageOption. The element converter's Instance is captured once, when
	/// this constructor runs.
	/// </summary>
	public class ES3UserType_GamePlayEvent_DamageOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_DamageOptionArray() : base(typeof(GamePlayEvent.DamageOption[]), ES3UserType_GamePlayEvent_DamageOption.Instance)
		{
			Instance = this;
		}
	}
}
