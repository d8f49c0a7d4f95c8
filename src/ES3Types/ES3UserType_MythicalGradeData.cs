/*
 * An Easy Save 3 serializer for the global MythicalGradeData type. It stores Grade through the
 * enum serializer and MythicalId as an int, then reads both back by key.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Grade", "MythicalId"})]
	public class ES3UserType_MythicalGradeData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MythicalGradeData() : base(typeof(global::MythicalGradeData)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MythicalGradeData)obj;
			
			// Grade is written through the shared enum serializer. On read, the generic argument
			// EMythicalItemPriceGrade fixes its type.
			writer.WriteProperty("Grade", instance.Grade, ES3Type_enum.Instance);
			writer.WriteProperty("MythicalId", instance.MythicalId, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MythicalGradeData)obj;
			// Example: data containing only "MythicalId" sets that int. Grade keeps the value the
			// instance already had.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Grade":
						instance.Grade = reader.Read<global::EMythicalItemPriceGrade>(ES3Type_enum.Instance);
						break;
					case "MythicalId":
						instance.MythicalId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// Any other key is skipped so that the read continues.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MythicalGradeData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MythicalGradeDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer comes from ES3UserType_MythicalGradeData.Instance at construction
		/// time.
		/// </summary>
		public ES3UserType_MythicalGradeDataArray() : base(typeof(global::MythicalGradeData[]), ES3UserType_MythicalGradeData.Instance)
		{
			Instance = this;
		}
	}
}
