/*
 * Provides ES3 serializers for thirteen localization key data classes, each paired with a
 * serializer for arrays of that class. Each object serializer writes four string properties
 * (TarKey, SheetKey, InputText and Characteristic) by name through ES3Type_string. It reads them
 * back by matching each stored name and skips any name it does not recognise. To load without an
 * existing object, it builds one with the parameterless constructor and fills it through the same
 * name-matching reader. Each array serializer takes its element serializer from that class's
 * static Instance when it is constructed, so the element serializer must be constructed first.
 */
namespace ES3Types
{
	/// <summary>
	/// Preserve stops Unity's managed code stripping from removing this class even when no code
	/// references it directly. The properties attribute lists the same four names that the methods
	/// below write and read.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TarKey", "SheetKey", "InputText", "Characteristic")]
	public class ES3UserType_LocalizationAchievementKeyData : ES3ObjectType
	{
		/// <summary>
		/// Holds the most recently constructed serializer for this type. The array serializer reads
		/// it in its own constructor, so it stays null until this constructor has run at least
		/// once.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_LocalizationAchievementKeyData() : base(typeof(global::LocalizationAchievementKeyData))
		{
			// Publishing this instance is what lets
			// ES3UserType_LocalizationAchievementKeyDataArray find its element serializer.
			Instance = this;
			priority = 1;
		}

		// Choose which members you want to be saved.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// The cast throws InvalidCastException for any other runtime type, so this serializer
			// only works for LocalizationAchievementKeyData objects.
			var instance = (global::LocalizationAchievementKeyData)obj;

			// Each value is stored under a string key. These keys must match the case labels in
			// ReadObject exactly, or the saved values will fall into the default branch and be
			// skipped on load.
			writer.WriteProperty("TarKey", instance.TarKey, ES3Type_string.Instance);
			writer.WriteProperty("SheetKey", instance.SheetKey, ES3Type_string.Instance);
			writer.WriteProperty("InputText", instance.InputText, ES3Type_string.Instance);
			writer.WriteProperty("Characteristic", instance.Characteristic, ES3Type_string.Instance);
		}

		// Choose which members you want to be loaded.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LocalizationAchievementKeyData)obj;

			// The names found in the data drive the reading, not the write order, so properties
			// may arrive in any order, and any absent one keeps its current value on the object.
			// For example, stored names SheetKey, Extra, TarKey read SheetKey, skip Extra and read
			// TarKey, leaving InputText and Characteristic untouched.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "TarKey":
						 instance.TarKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SheetKey":
						 instance.SheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "InputText":
						 instance.InputText = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Characteristic":
						 instance.Characteristic = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skip consumes the value of a name this type does not know, so the next
						// iteration starts at the following property instead of treating that
						// value as a name.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Create an instance of the type being loaded.
			var instance = new global::LocalizationAchievementKeyData();
			// Pass this through to our ReadObject alongside it's ES3Reader, so we can read values onto it.
			ReadObject<T>(reader, instance);
			// Any of the four properties missing from the data keeps whatever the parameterless
			// constructor gave it.
			return instance;
		}
	}

	public class ES3UserType_LocalizationAchievementKeyDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is captured here from the object serializer's static Instance, so
		/// that serializer must already exist. This array type then writes and reads each element
		/// through it.
		/// </summary>
		public ES3UserType_LocalizationAchievementKeyDataArray() : base(typeof(global::LocalizationAchievementKeyData[]), ES3UserType_LocalizationAchievementKeyData.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Same four-string layout as the achievement serializer above, bound to
	/// LocalizationBaseRuleDataKeyData. The attribute names must stay aligned with the keys written
	/// below.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TarKey", "SheetKey", "InputText", "Characteristic")]
	public class ES3UserType_LocalizationBaseRuleDataKeyData : ES3ObjectType
	{
		/// <summary>
		/// Stays null until this constructor runs, and the BaseRuleData array serializer depends on
		/// it being set first.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_LocalizationBaseRuleDataKeyData() : base(typeof(global::LocalizationBaseRuleDataKeyData))
		{
			Instance = this;
			// Sets the inherited priority field to 1, the value every object serializer in this
			// namespace uses.
			priority = 1;
		}

		// Choose which members you want to be saved.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// Only LocalizationBaseRuleDataKeyData, or a subclass of it, survives this cast.
			var instance = (global::LocalizationBaseRuleDataKeyData)obj;

			writer.WriteProperty("TarKey", instance.TarKey, ES3Type_string.Instance);
			writer.WriteProperty("SheetKey", instance.SheetKey, ES3Type_string.Instance);
			writer.WriteProperty("InputText", instance.InputText, ES3Type_string.Instance);
			writer.WriteProperty("Characteristic", instance.Characteristic, ES3Type_string.Instance);
		}

		// Choose which members you want to be loaded.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LocalizationBaseRuleDataKeyData)obj;

			// Each name in the data is handled once. A name that appears twice is read twice, and
			// the later value overwrites the earlier one.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "TarKey":
						 instance.TarKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SheetKey":
						 instance.SheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "InputText":
						 instance.InputText = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Characteristic":
						 instance.Characteristic = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unknown names are stepped over here rather than failing the load, so
						// data carrying extra properties still loads.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Create an instance of the type being loaded.
			var instance = new global::LocalizationBaseRuleDataKeyData();
			// Pass this through to our ReadObject alongside it's ES3Reader, so we can read values onto it.
			ReadObject<T>(reader, instance);
			// Returns a new object that has been filled only from the properties present in the
			// data.
			return instance;
		}
	}

	public class ES3UserType_LocalizationBaseRuleDataKeyDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_LocalizationBaseRuleDataKeyData.Instance at construction, so that type
		/// must be constructed before this one.
		/// </summary>
		public ES3UserType_LocalizationBaseRuleDataKeyDataArray() : base(typeof(global::LocalizationBaseRuleDataKeyData[]), ES3UserType_LocalizationBaseRuleDataKeyData.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Serializer for LocalizationBattleEnhanceKeyData, with the same four string properties under
	/// the same key names as the other types in this namespace.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TarKey", "SheetKey", "InputText", "Characteristic")]
	public class ES3UserType_LocalizationBattleEnhanceKeyData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_LocalizationBattleEnhanceKeyData() : base(typeof(global::LocalizationBattleEnhanceKeyData))
		{
			// Later constructions replace this reference, so Instance always names the newest
			// serializer of this type.
			Instance = this;
			priority = 1;
		}

		// Choose which members you want to be saved.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// Every property below is written with ES3Type_string, so all four members are treated
			// as strings.
			var instance = (global::LocalizationBattleEnhanceKeyData)obj;

			writer.WriteProperty("TarKey", instance.TarKey, ES3Type_string.Instance);
			writer.WriteProperty("SheetKey", instance.SheetKey, ES3Type_string.Instance);
			writer.WriteProperty("InputText", instance.InputText, ES3Type_string.Instance);
			writer.WriteProperty("Characteristic", instance.Characteristic, ES3Type_string.Instance);
		}

		// Choose which members you want to be loaded.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LocalizationBattleEnhanceKeyData)obj;

			// Changing a key string in WriteObject without the matching case label here would make
			// older and newer data disagree, and the unmatched value would be skipped.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "TarKey":
						 instance.TarKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SheetKey":
						 instance.SheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "InputText":
						 instance.InputText = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Characteristic":
						 instance.Characteristic = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Keeps the reader aligned when the data holds a property this type does
						// not read.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Create an instance of the type being loaded.
			var instance = new global::LocalizationBattleEnhanceKeyData();
			// Pass this through to our ReadObject alongside it's ES3Reader, so we can read values onto it.
			ReadObject<T>(reader, instance);
			// The new object passes through the same name-matching loop that fills existing
			// objects, so both load paths give identical results for the same data.
			return instance;
		}
	}

	public class ES3UserType_LocalizationBattleEnhanceKeyDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Arrays of LocalizationBattleEnhanceKeyData go element by element through the object
		/// serializer captured here.
		/// </summary>
		public ES3UserType_LocalizationBattleEnhanceKeyDataArray() : base(typeof(global::LocalizationBattleEnhanceKeyData[]), ES3UserType_LocalizationBattleEnhanceKeyData.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Serializer for LocalizationBattleRandomEventKeyData, storing TarKey, SheetKey, InputText and
	/// Characteristic as strings.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TarKey", "SheetKey", "InputText", "Characteristic")]
	public class ES3UserType_LocalizationBattleRandomEventKeyData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_LocalizationBattleRandomEventKeyData() : base(typeof(global::LocalizationBattleRandomEventKeyData))
		{
			// The random-event array serializer below takes this reference when it is built.
			Instance = this;
			priority = 1;
		}

		// Choose which members you want to be saved.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// This cast fails with InvalidCastException if a different type is passed in.
			var instance = (global::LocalizationBattleRandomEventKeyData)obj;

			// All four properties are written on every save, always in this order, but the reader
			// does not depend on that order.
			writer.WriteProperty("TarKey", instance.TarKey, ES3Type_string.Instance);
			writer.WriteProperty("SheetKey", instance.SheetKey, ES3Type_string.Instance);
			writer.WriteProperty("InputText", instance.InputText, ES3Type_string.Instance);
			writer.WriteProperty("Characteristic", instance.Characteristic, ES3Type_string.Instance);
		}

		// Choose which members you want to be loaded.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LocalizationBattleRandomEventKeyData)obj;

			// If the data holds none of the four names, the loop only skips values, and the object
			// keeps every field unchanged.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "TarKey":
						 instance.TarKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SheetKey":
						 instance.SheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "InputText":
						 instance.InputText = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Characteristic":
						 instance.Characteristic = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// A property written by another layout is passed over here instead of
						// being assigned.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Create an instance of the type being loaded.
			var instance = new global::LocalizationBattleRandomEventKeyData();
			// Pass this through to our ReadObject alongside it's ES3Reader, so we can read values onto it.
			ReadObject<T>(reader, instance);
			// The result is a fresh LocalizationBattleRandomEventKeyData whose fields come from
			// the data where present and from its constructor otherwise.
			return instance;
		}
	}

	public class ES3UserType_LocalizationBattleRandomEventKeyDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// If the random-event object serializer has not been constructed yet, the value passed
		/// here is still null.
		/// </summary>
		public ES3UserType_LocalizationBattleRandomEventKeyDataArray() : base(typeof(global::LocalizationBattleRandomEventKeyData[]), ES3UserType_LocalizationBattleRandomEventKeyData.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Serializer for LocalizationBattleSkillKeyData, with the same four string properties as the
	/// other serializers in this namespace.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TarKey", "SheetKey", "InputText", "Characteristic")]
	public class ES3UserType_LocalizationBattleSkillKeyData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_LocalizationBattleSkillKeyData() : base(typeof(global::LocalizationBattleSkillKeyData))
		{
			// Sets the shared reference that ES3UserType_LocalizationBattleSkillKeyDataArray reads
			// in its constructor.
			Instance = this;
			priority = 1;
		}

		// Choose which members you want to be saved.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// Each object is cast to LocalizationBattleSkillKeyData before its four members are
			// read.
			var instance = (global::LocalizationBattleSkillKeyData)obj;

			writer.WriteProperty("TarKey", instance.TarKey, ES3Type_string.Instance);
			writer.WriteProperty("SheetKey", instance.SheetKey, ES3Type_string.Instance);
			writer.WriteProperty("InputText", instance.InputText, ES3Type_string.Instance);
			writer.WriteProperty("Characteristic", instance.Characteristic, ES3Type_string.Instance);
		}

		// Choose which members you want to be loaded.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LocalizationBattleSkillKeyData)obj;

			// For example, data holding only InputText and Characteristic sets those two members
			// and leaves TarKey and SheetKey as they were.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "TarKey":
						 instance.TarKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SheetKey":
						 instance.SheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "InputText":
						 instance.InputText = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Characteristic":
						 instance.Characteristic = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Names outside the four known keys are stepped over, so their values are
						// never assigned.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Create an instance of the type being loaded.
			var instance = new global::LocalizationBattleSkillKeyData();
			// Pass this through to our ReadObject alongside it's ES3Reader, so we can read values onto it.
			ReadObject<T>(reader, instance);
			// Built with the parameterless constructor, so that type needs one that is accessible
			// from here.
			return instance;
		}
	}

	public class ES3UserType_LocalizationBattleSkillKeyDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Uses the battle-skill object serializer for every element of a
		/// LocalizationBattleSkillKeyData array.
		/// </summary>
		public ES3UserType_LocalizationBattleSkillKeyDataArray() : base(typeof(global::LocalizationBattleSkillKeyData[]), ES3UserType_LocalizationBattleSkillKeyData.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Serializer for LocalizationBuffKeyData, storing its four members as named string values.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TarKey", "SheetKey", "InputText", "Characteristic")]
	public class ES3UserType_LocalizationBuffKeyData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_LocalizationBuffKeyData() : base(typeof(global::LocalizationBuffKeyData))
		{
			// Until this line runs, ES3UserType_LocalizationBuffKeyDataArray would receive null as
			// its element serializer.
			Instance = this;
			priority = 1;
		}

		// Choose which members you want to be saved.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// Casts the incoming object to the buff key type; other types throw here.
			var instance = (global::LocalizationBuffKeyData)obj;

			// Renaming one of these keys leaves data saved under the old name unread by the loop
			// below, because that name would fall into the default branch.
			writer.WriteProperty("TarKey", instance.TarKey, ES3Type_string.Instance);
			writer.WriteProperty("SheetKey", instance.SheetKey, ES3Type_string.Instance);
			writer.WriteProperty("InputText", instance.InputText, ES3Type_string.Instance);
			writer.WriteProperty("Characteristic", instance.Characteristic, ES3Type_string.Instance);
		}

		// Choose which members you want to be loaded.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LocalizationBuffKeyData)obj;

			// Matches stored names against the four keys with an exact, case-sensitive string
			// comparison.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "TarKey":
						 instance.TarKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SheetKey":
						 instance.SheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "InputText":
						 instance.InputText = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Characteristic":
						 instance.Characteristic = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Any other name is skipped so that reading can continue with the rest of
						// the data.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Create an instance of the type being loaded.
			var instance = new global::LocalizationBuffKeyData();
			// Pass this through to our ReadObject alongside it's ES3Reader, so we can read values onto it.
			ReadObject<T>(reader, instance);
			// Returns the buff key object after filling it from the data.
			return instance;
		}
	}

	public class ES3UserType_LocalizationBuffKeyDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The buff array serializer delegates each element to the buff object serializer captured
		/// here.
		/// </summary>
		public ES3UserType_LocalizationBuffKeyDataArray() : base(typeof(global::LocalizationBuffKeyData[]), ES3UserType_LocalizationBuffKeyData.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Serializer for LocalizationCareerKeyData, with the same property names and string handling
	/// as the serializers above.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TarKey", "SheetKey", "InputText", "Characteristic")]
	public class ES3UserType_LocalizationCareerKeyData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_LocalizationCareerKeyData() : base(typeof(global::LocalizationCareerKeyData))
		{
			// Recorded so that the career array serializer can reach this serializer.
			Instance = this;
			priority = 1;
		}

		// Choose which members you want to be saved.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// Only LocalizationCareerKeyData, or a subclass of it, gets past this cast.
			var instance = (global::LocalizationCareerKeyData)obj;

			writer.WriteProperty("TarKey", instance.TarKey, ES3Type_string.Instance);
			writer.WriteProperty("SheetKey", instance.SheetKey, ES3Type_string.Instance);
			writer.WriteProperty("InputText", instance.InputText, ES3Type_string.Instance);
			writer.WriteProperty("Characteristic", instance.Characteristic, ES3Type_string.Instance);
		}

		// Choose which members you want to be loaded.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LocalizationCareerKeyData)obj;

			// Loading overwrites only the members named in the data; a member that was never saved
			// keeps its current value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "TarKey":
						 instance.TarKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SheetKey":
						 instance.SheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "InputText":
						 instance.InputText = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Characteristic":
						 instance.Characteristic = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Extra properties in the data are consumed without being assigned.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Create an instance of the type being loaded.
			var instance = new global::LocalizationCareerKeyData();
			// Pass this through to our ReadObject alongside it's ES3Reader, so we can read values onto it.
			ReadObject<T>(reader, instance);
			// A new career key object is filled here and returned.
			return instance;
		}
	}

	public class ES3UserType_LocalizationCareerKeyDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Construct ES3UserType_LocalizationCareerKeyData before this, or the captured element
		/// serializer is null.
		/// </summary>
		public ES3UserType_LocalizationCareerKeyDataArray() : base(typeof(global::LocalizationCareerKeyData[]), ES3UserType_LocalizationCareerKeyData.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Serializer for LocalizationCharacterKeyData, with the same four string properties.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TarKey", "SheetKey", "InputText", "Characteristic")]
	public class ES3UserType_LocalizationCharacterKeyData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_LocalizationCharacterKeyData() : base(typeof(global::LocalizationCharacterKeyData))
		{
			// Read by the character array serializer when that serializer is built.
			Instance = this;
			priority = 1;
		}

		// Choose which members you want to be saved.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// The cast ties this serializer to LocalizationCharacterKeyData.
			var instance = (global::LocalizationCharacterKeyData)obj;

			writer.WriteProperty("TarKey", instance.TarKey, ES3Type_string.Instance);
			writer.WriteProperty("SheetKey", instance.SheetKey, ES3Type_string.Instance);
			writer.WriteProperty("InputText", instance.InputText, ES3Type_string.Instance);
			writer.WriteProperty("Characteristic", instance.Characteristic, ES3Type_string.Instance);
		}

		// Choose which members you want to be loaded.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LocalizationCharacterKeyData)obj;

			// For example, data holding TarKey twice assigns it twice, and the second value is the
			// one that stays.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "TarKey":
						 instance.TarKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SheetKey":
						 instance.SheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "InputText":
						 instance.InputText = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Characteristic":
						 instance.Characteristic = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skipping keeps unrelated properties from ending the load.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Create an instance of the type being loaded.
			var instance = new global::LocalizationCharacterKeyData();
			// Pass this through to our ReadObject alongside it's ES3Reader, so we can read values onto it.
			ReadObject<T>(reader, instance);
			// Fields not found in the data keep the defaults from the constructor.
			return instance;
		}
	}

	public class ES3UserType_LocalizationCharacterKeyDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer for character arrays is taken from the character object
		/// serializer at this point.
		/// </summary>
		public ES3UserType_LocalizationCharacterKeyDataArray() : base(typeof(global::LocalizationCharacterKeyData[]), ES3UserType_LocalizationCharacterKeyData.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Serializer for LocalizationCharacterTemplateKeyData, with the same four string members
	/// stored by name.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TarKey", "SheetKey", "InputText", "Characteristic")]
	public class ES3UserType_LocalizationCharacterTemplateKeyData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_LocalizationCharacterTemplateKeyData() : base(typeof(global::LocalizationCharacterTemplateKeyData))
		{
			// The template array serializer depends on this assignment happening before its own
			// construction.
			Instance = this;
			priority = 1;
		}

		// Choose which members you want to be saved.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// Any object that is not a LocalizationCharacterTemplateKeyData throws here.
			var instance = (global::LocalizationCharacterTemplateKeyData)obj;

			writer.WriteProperty("TarKey", instance.TarKey, ES3Type_string.Instance);
			writer.WriteProperty("SheetKey", instance.SheetKey, ES3Type_string.Instance);
			writer.WriteProperty("InputText", instance.InputText, ES3Type_string.Instance);
			writer.WriteProperty("Characteristic", instance.Characteristic, ES3Type_string.Instance);
		}

		// Choose which members you want to be loaded.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LocalizationCharacterTemplateKeyData)obj;

			// Each recognised name reads one string value and assigns it to the matching member.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "TarKey":
						 instance.TarKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SheetKey":
						 instance.SheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "InputText":
						 instance.InputText = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Characteristic":
						 instance.Characteristic = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// A value under an unrecognised name is consumed and dropped.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Create an instance of the type being loaded.
			var instance = new global::LocalizationCharacterTemplateKeyData();
			// Pass this through to our ReadObject alongside it's ES3Reader, so we can read values onto it.
			ReadObject<T>(reader, instance);
			// Returns the template key object built from the data.
			return instance;
		}
	}

	public class ES3UserType_LocalizationCharacterTemplateKeyDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Template arrays are serialized element by element through the serializer stored in
		/// Instance.
		/// </summary>
		public ES3UserType_LocalizationCharacterTemplateKeyDataArray() : base(typeof(global::LocalizationCharacterTemplateKeyData[]), ES3UserType_LocalizationCharacterTemplateKeyData.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Serializer for LocalizationExploreInitiativeSkillKeyData, with the same four string
	/// properties.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TarKey", "SheetKey", "InputText", "Characteristic")]
	public class ES3UserType_LocalizationExploreInitiativeSkillKeyData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_LocalizationExploreInitiativeSkillKeyData() : base(typeof(global::LocalizationExploreInitiativeSkillKeyData))
		{
			// Makes this serializer available to
			// ES3UserType_LocalizationExploreInitiativeSkillKeyDataArray.
			Instance = this;
			priority = 1;
		}

		// Choose which members you want to be saved.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// Casting ties this serializer to the explore initiative skill key type.
			var instance = (global::LocalizationExploreInitiativeSkillKeyData)obj;

			writer.WriteProperty("TarKey", instance.TarKey, ES3Type_string.Instance);
			writer.WriteProperty("SheetKey", instance.SheetKey, ES3Type_string.Instance);
			writer.WriteProperty("InputText", instance.InputText, ES3Type_string.Instance);
			writer.WriteProperty("Characteristic", instance.Characteristic, ES3Type_string.Instance);
		}

		// Choose which members you want to be loaded.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LocalizationExploreInitiativeSkillKeyData)obj;

			// Because assignment follows the stored names, data written with the keys in any order
			// loads to the same result.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "TarKey":
						 instance.TarKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SheetKey":
						 instance.SheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "InputText":
						 instance.InputText = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Characteristic":
						 instance.Characteristic = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unknown properties are passed over so the loop can move on to the next
						// stored name.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Create an instance of the type being loaded.
			var instance = new global::LocalizationExploreInitiativeSkillKeyData();
			// Pass this through to our ReadObject alongside it's ES3Reader, so we can read values onto it.
			ReadObject<T>(reader, instance);
			// The created object carries only the values that were present in the data.
			return instance;
		}
	}

	public class ES3UserType_LocalizationExploreInitiativeSkillKeyDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer must already be constructed when this runs.
		/// </summary>
		public ES3UserType_LocalizationExploreInitiativeSkillKeyDataArray() : base(typeof(global::LocalizationExploreInitiativeSkillKeyData[]), ES3UserType_LocalizationExploreInitiativeSkillKeyData.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Serializer for LocalizationGameAchievementKeyData. It is a separate type from
	/// LocalizationAchievementKeyData but uses the same four keys.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TarKey", "SheetKey", "InputText", "Characteristic")]
	public class ES3UserType_LocalizationGameAchievementKeyData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_LocalizationGameAchievementKeyData() : base(typeof(global::LocalizationGameAchievementKeyData))
		{
			// Published for use by the game achievement array serializer.
			Instance = this;
			priority = 1;
		}

		// Choose which members you want to be saved.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// Throws on any object that is not a LocalizationGameAchievementKeyData.
			var instance = (global::LocalizationGameAchievementKeyData)obj;

			writer.WriteProperty("TarKey", instance.TarKey, ES3Type_string.Instance);
			writer.WriteProperty("SheetKey", instance.SheetKey, ES3Type_string.Instance);
			writer.WriteProperty("InputText", instance.InputText, ES3Type_string.Instance);
			writer.WriteProperty("Characteristic", instance.Characteristic, ES3Type_string.Instance);
		}

		// Choose which members you want to be loaded.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LocalizationGameAchievementKeyData)obj;

			// Data saved by the LocalizationAchievementKeyData serializer uses the same names, so
			// this loop would match all four of them.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "TarKey":
						 instance.TarKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SheetKey":
						 instance.SheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "InputText":
						 instance.InputText = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Characteristic":
						 instance.Characteristic = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Any other name is skipped without an assignment.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Create an instance of the type being loaded.
			var instance = new global::LocalizationGameAchievementKeyData();
			// Pass this through to our ReadObject alongside it's ES3Reader, so we can read values onto it.
			ReadObject<T>(reader, instance);
			// Returns the new game achievement key object after the read.
			return instance;
		}
	}

	public class ES3UserType_LocalizationGameAchievementKeyDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Game achievement arrays use the element serializer held in Instance at this moment.
		/// </summary>
		public ES3UserType_LocalizationGameAchievementKeyDataArray() : base(typeof(global::LocalizationGameAchievementKeyData[]), ES3UserType_LocalizationGameAchievementKeyData.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Serializer for LocalizationGlobalKeyData, storing TarKey, SheetKey, InputText and
	/// Characteristic as strings.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TarKey", "SheetKey", "InputText", "Characteristic")]
	public class ES3UserType_LocalizationGlobalKeyData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_LocalizationGlobalKeyData() : base(typeof(global::LocalizationGlobalKeyData))
		{
			// The global key array serializer reads this field in its constructor.
			Instance = this;
			priority = 1;
		}

		// Choose which members you want to be saved.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// Only LocalizationGlobalKeyData objects pass this cast.
			var instance = (global::LocalizationGlobalKeyData)obj;

			writer.WriteProperty("TarKey", instance.TarKey, ES3Type_string.Instance);
			writer.WriteProperty("SheetKey", instance.SheetKey, ES3Type_string.Instance);
			writer.WriteProperty("InputText", instance.InputText, ES3Type_string.Instance);
			writer.WriteProperty("Characteristic", instance.Characteristic, ES3Type_string.Instance);
		}

		// Choose which members you want to be loaded.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LocalizationGlobalKeyData)obj;

			// Names are compared exactly as stored, so a key that differs only in letter case goes
			// to the default branch.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "TarKey":
						 instance.TarKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SheetKey":
						 instance.SheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "InputText":
						 instance.InputText = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Characteristic":
						 instance.Characteristic = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skipping keeps the reader moving past properties this type does not
						// read.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Create an instance of the type being loaded.
			var instance = new global::LocalizationGlobalKeyData();
			// Pass this through to our ReadObject alongside it's ES3Reader, so we can read values onto it.
			ReadObject<T>(reader, instance);
			// Returns the global key object after the read.
			return instance;
		}
	}

	public class ES3UserType_LocalizationGlobalKeyDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the global key object serializer for use on every element of the array.
		/// </summary>
		public ES3UserType_LocalizationGlobalKeyDataArray() : base(typeof(global::LocalizationGlobalKeyData[]), ES3UserType_LocalizationGlobalKeyData.Instance)
		{
			Instance = this;
		}
	}
	/// <summary>
	/// Serializer for LocalizationHallKeyData, with the same four string properties as every other
	/// serializer in this namespace.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TarKey", "SheetKey", "InputText", "Characteristic")]
	public class ES3UserType_LocalizationHallKeyData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_LocalizationHallKeyData() : base(typeof(global::LocalizationHallKeyData))
		{
			// Set here so that the hall array serializer can take it as its element serializer.
			Instance = this;
			priority = 1;
		}

		// Choose which members you want to be saved.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// Any type other than LocalizationHallKeyData fails at this cast.
			var instance = (global::LocalizationHallKeyData)obj;

			writer.WriteProperty("TarKey", instance.TarKey, ES3Type_string.Instance);
			writer.WriteProperty("SheetKey", instance.SheetKey, ES3Type_string.Instance);
			writer.WriteProperty("InputText", instance.InputText, ES3Type_string.Instance);
			writer.WriteProperty("Characteristic", instance.Characteristic, ES3Type_string.Instance);
		}

		// Choose which members you want to be loaded.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LocalizationHallKeyData)obj;

			// Only TarKey, SheetKey, InputText and Characteristic are assigned; everything else in
			// the data is skipped.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "TarKey":
						 instance.TarKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SheetKey":
						 instance.SheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "InputText":
						 instance.InputText = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Characteristic":
						 instance.Characteristic = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// The value of an unrecognised name is consumed so the loop can continue.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Create an instance of the type being loaded.
			var instance = new global::LocalizationHallKeyData();
			// Pass this through to our ReadObject alongside it's ES3Reader, so we can read values onto it.
			ReadObject<T>(reader, instance);
			// Returns a new hall key object filled from the data.
			return instance;
		}
	}

	public class ES3UserType_LocalizationHallKeyDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The hall object serializer must exist before this, or the element serializer captured
		/// here is null.
		/// </summary>
		public ES3UserType_LocalizationHallKeyDataArray() : base(typeof(global::LocalizationHallKeyData[]), ES3UserType_LocalizationHallKeyData.Instance)
		{
			Instance = this;
		}
	}
}
