/*
 * Serializes LocalizationTransferMapKeyData for Easy Save 3 as four string properties and rebuilds
 * it by matching each stored property name. WriteObject and the filling ReadObject must use the
 * same four names, because reading matches them exactly. The creating ReadObject builds a fresh
 * object with the parameterless constructor and hands it to the filling overload.
 */
using UnityEngine;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"TarKey", "SheetKey", "InputText", "Characteristic"})]
	public class ES3UserType_LocalizationTransferMapKeyData : ES3ObjectType
	{
		public static ES3Type Instance = null;
		public ES3UserType_LocalizationTransferMapKeyData() : base(typeof(global::LocalizationTransferMapKeyData))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::LocalizationTransferMapKeyData)obj;
			
			writer.WriteProperty("TarKey", instance.TarKey, ES3Type_string.Instance);
			writer.WriteProperty("SheetKey", instance.SheetKey, ES3Type_string.Instance);
			writer.WriteProperty("InputText", instance.InputText, ES3Type_string.Instance);
			writer.WriteProperty("Characteristic", instance.Characteristic, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LocalizationTransferMapKeyData)obj;
			// Names are handled in the order they appear in the stored data, so write order does
			// not matter for reading. A name that appears twice is assigned twice, and the last
			// value wins.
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
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::LocalizationTransferMapKeyData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_LocalizationTransferMapKeyDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built from the element serializer's static Instance, which is still null if
		/// ES3UserType_LocalizationTransferMapKeyData has not been constructed yet.
		/// </summary>
		public ES3UserType_LocalizationTransferMapKeyDataArray() : base(typeof(global::LocalizationTransferMapKeyData[]), ES3UserType_LocalizationTransferMapKeyData.Instance)
		{
			Instance = this;
		}
	}
}
