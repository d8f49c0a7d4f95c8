/*
 * Serializes MOD.DescriptionTemplateElement with Easy Save 3 as a bool UseDataDescription and a
 * LocData value handled by the LocalizationGlobalKeyData serializer. The same key strings appear
 * in WriteObject and in the read switch. ReadObject without a target makes a new element and fills
 * it through the other overload.
 */
using UnityEngine;
using System;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("UseDataDescription", "LocData")]
	public class ES3UserType_MOD_DescriptionTemplateElement : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DescriptionTemplateElement() : base(typeof(MOD.DescriptionTemplateElement)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.DescriptionTemplateElement)obj;
			writer.WriteProperty("UseDataDescription", instance.UseDataDescription, ES3Type_bool.Instance);
			writer.WriteProperty("LocData", instance.LocData, ES3UserType_LocalizationGlobalKeyData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.DescriptionTemplateElement)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "UseDataDescription":
						instance.UseDataDescription= reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "LocData":
						// LocData is read with the same serializer instance used to write it,
						// which keeps the stored form symmetric.
						instance.LocData= reader.Read<LocalizationGlobalKeyData>(ES3UserType_LocalizationGlobalKeyData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.DescriptionTemplateElement();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	/// <summary>
	/// In the array form, each element of a DescriptionTemplateElement[] is handled by the Instance
	/// captured when this constructor runs.
	/// </summary>
	public class ES3UserType_MOD_DescriptionTemplateElementArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DescriptionTemplateElementArray() : base(typeof(MOD.DescriptionTemplateElement[]), ES3UserType_MOD_DescriptionTemplateElement.Instance)
		{
			Instance = this;
		}
	}
}
