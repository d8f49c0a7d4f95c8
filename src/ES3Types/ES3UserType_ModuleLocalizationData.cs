/*
 * Lets Easy Save 3 save and load a ModuleLocalizationData as three keyed properties: a string
 * ModuleKey, an EModFolderMode enum and a list of LocalizationSheet. It also provides an array
 * serializer built on the object serializer's static Instance. Reading assigns only the keys
 * present and skips all others.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ES3Types;
using Game;
using MOD;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ModuleKey", "FolderModel", "SheetDatas")]
	public class ES3UserType_ModuleLocalizationData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_ModuleLocalizationData() : base(typeof(ModuleLocalizationData))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ModuleLocalizationData) obj;

			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			// The FolderModel key is written through the generic enum serializer and read back as
			// EModFolderMode.
			writer.WriteProperty("FolderModel", instance.FolderModel, ES3Type_enum.Instance);
			// SheetDatas is written with a serializer looked up by its List<LocalizationSheet>
			// type, so LocalizationSheet itself must be serializable by ES3.
			writer.WriteProperty("SheetDatas", instance.SheetDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<LocalizationSheet>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ModuleLocalizationData) obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "FolderModel":
						instance.FolderModel = reader.Read<EModFolderMode>(ES3Type_enum.Instance);
						break;
					case "SheetDatas":
						instance.SheetDatas = reader.Read<System.Collections.Generic.List<LocalizationSheet>>();
						break;
					// Keys not listed above are skipped, leaving the fields they might have meant
					// unchanged.
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Creates a new ModuleLocalizationData and fills it, so keys absent from the data keep
		/// constructor defaults.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ModuleLocalizationData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_ModuleLocalizationDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ModuleLocalizationDataArray() : base(typeof(ModuleLocalizationData[]), ES3UserType_ModuleLocalizationData.Instance)
		{
			Instance = this;
		}
	}
}
