/*
 * Easy Save type for ShowTipOption and its arrays. Loc goes through the LocalizationKeyData type,
 * while _baseKey is reached by field name rather than by member access.
 */
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Easy Save type for ShowTipOption. The Loc key and the inherited _baseKey are written.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Loc", "_baseKey")]
	public class ES3UserType_ShowTipOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ShowTipOption() : base(typeof(global::ShowTipOption))
		{ 
            Instance = this;
            priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::ShowTipOption)obj;
			
			writer.WriteProperty("Loc", instance.Loc, ES3UserType_LocalizationKeyData.Instance);
			// WritePrivateField looks _baseKey up by name, so this string must match the field's
			// declared name.
			writer.WritePrivateField("_baseKey", instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::ShowTipOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "Loc":
						instance.Loc = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "_baseKey":
						// The string is read without a fixed Easy Save type and then set on the
						// private field by name.
						reader.SetPrivateField("_baseKey", reader.Read<System.String>(), instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Builds a new ShowTipOption and fills it through the overload above.
			var instance = new global::ShowTipOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_ShowTipOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ShowTipOptionArray() : base(typeof(global::ShowTipOption[]), ES3UserType_ShowTipOption.Instance)
		{
			Instance = this;
		}
	}
}
