/*
 * Saves CommonMythicalGradeData for Easy Save 3 as a Grade enum and an int Index. WriteObject
 * writes both under fixed names. ReadObject copies each recognised name back onto the object and
 * skips the rest, and the overload without an object creates one first. The array converter reuses
 * the element converter's static Instance.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Grade","Index"})]
	public class ES3UserType_CommonMythicalGradeData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_CommonMythicalGradeData() : base(typeof(global::CommonMythicalGradeData)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::CommonMythicalGradeData)obj;
			
			// Grade goes through the shared ES3Type_enum converter; the read below supplies
			// EMythicalItemPriceGrade as the type argument so the value comes back as that enum.
			writer.WriteProperty("Grade", instance.Grade, ES3Type_enum.Instance);
			writer.WriteProperty("Index", instance.Index, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::CommonMythicalGradeData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Grade":
						instance.Grade = reader.Read<global::EMythicalItemPriceGrade>(ES3Type_enum.Instance);
						break;
					case "Index":
						instance.Index = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Properties absent from the data keep the parameterless constructor's values; if only
		// Grade was stored, for example, Index stays at that default.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::CommonMythicalGradeData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_CommonMythicalGradeDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_CommonMythicalGradeDataArray() : base(typeof(global::CommonMythicalGradeData[]), ES3UserType_CommonMythicalGradeData.Instance)
		{
			Instance = this;
		}
	}
}
