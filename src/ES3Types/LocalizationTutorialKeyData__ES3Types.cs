/*
 * Saves LocalizationTutorialKeyData for Easy Save 3 as four strings and restores them by name,
 * using the same property names as the transfer-map key data serializer. The creating ReadObject
 * makes a new instance and lets the filling overload assign whatever properties are present, so
 * absent ones keep the type's default field values.
 */
using UnityEngine;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"TarKey", "SheetKey", "InputText", "Characteristic"})]
	public class ES3UserType_LocalizationTutorialKeyData : ES3ObjectType
	{
		public static ES3Type Instance = null;
		public ES3UserType_LocalizationTutorialKeyData() : base(typeof(global::LocalizationTutorialKeyData))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::LocalizationTutorialKeyData)obj;
			
			// Each field is written with the built-in string serializer whatever its value; no
			// check for null or empty is made here.
			writer.WriteProperty("TarKey", instance.TarKey, ES3Type_string.Instance);
			writer.WriteProperty("SheetKey", instance.SheetKey, ES3Type_string.Instance);
			writer.WriteProperty("InputText", instance.InputText, ES3Type_string.Instance);
			writer.WriteProperty("Characteristic", instance.Characteristic, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LocalizationTutorialKeyData)obj;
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
						// Skip moves past an unknown property's value so the next name can be
						// read; without it the reader would be left inside that value.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::LocalizationTutorialKeyData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_LocalizationTutorialKeyDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Wraps the element serializer in an array serializer; constructing this before the
		/// element type leaves it with a null element serializer.
		/// </summary>
		public ES3UserType_LocalizationTutorialKeyDataArray() : base(typeof(global::LocalizationTutorialKeyData[]), ES3UserType_LocalizationTutorialKeyData.Instance)
		{
			Instance = this;
		}
	}
}
