/*
 * Easy Save 3 serializer for ClearTextData and its arrays. Its single property, Datas, is a list
 * of LocalizationKeyData that Easy Save serializes as a collection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Datas"})]
	public class ES3UserType_ClearTextData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_ClearTextData() : base(typeof(global::ClearTextData)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::ClearTextData)obj;
			
			// The list serializer is looked up from ES3TypeMgr by the full generic list type each
			// time this method writes.
			writer.WriteProperty("Datas", instance.Datas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::LocalizationKeyData>)));
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::ClearTextData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Datas":
						// The list is read without an explicit ES3Type, so the reader resolves the
						// serializer from the generic argument. The result replaces any list
						// already held.
						instance.Datas = reader.Read<System.Collections.Generic.List<global::LocalizationKeyData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::ClearTextData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_ClearTextDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The array serializer depends on ES3UserType_ClearTextData.Instance being set beforehand.
		/// </summary>
		public ES3UserType_ClearTextDataArray() : base(typeof(global::ClearTextData[]), ES3UserType_ClearTextData.Instance)
		{
			Instance = this;
		}
	}
}
