/*
 * Saves and restores MOD.DescriptionTemplateData through Easy Save 3. It stores an int Id, an enum
 * TemplateType, a nested list of DescriptionTemplateElement lists and a string EditorSheetKey.
 * Writes go out under fixed keys, and reads accept keys in any order and skip unknown ones. The
 * parameterless read creates a new instance before filling it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Id", "TemplateType", "CustomElements", "EditorSheetKey")]
	public class ES3UserType_MOD_DescriptionTemplateData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DescriptionTemplateData() : base(typeof(MOD.DescriptionTemplateData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.DescriptionTemplateData)obj;
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("TemplateType", instance.TemplateType, ES3Type_enum.Instance);
			// CustomElements is a list of lists, and ES3TypeMgr supplies the serializer for the
			// outer list type. For example, two rows of three elements are stored as an outer list
			// holding two inner lists of three elements each.
			writer.WriteProperty("CustomElements", instance.CustomElements, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<List<MOD.DescriptionTemplateElement>>)));
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.DescriptionTemplateData)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id= reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TemplateType":
						instance.TemplateType= reader.Read<MOD.EDataType>(ES3Type_enum.Instance);
						break;
					case "CustomElements":
						// No serializer is passed here, so Easy Save resolves one from the generic
						// List<List<DescriptionTemplateElement>> argument, which must match the
						// type written above.
						instance.CustomElements= reader.Read<System.Collections.Generic.List<System.Collections.Generic.List<MOD.DescriptionTemplateElement>>>();
						break;
					case "EditorSheetKey":
						instance.EditorSheetKey= reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.DescriptionTemplateData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_DescriptionTemplateDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DescriptionTemplateDataArray() : base(typeof(MOD.DescriptionTemplateData[]), ES3UserType_MOD_DescriptionTemplateData.Instance)
		{
			Instance = this;
		}
	}
}
