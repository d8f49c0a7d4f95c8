/*
 * Saves and loads ImmuneBuffsData.Record objects with Easy Save 3. WriteObject writes SourceKey
 * and Buffs as named properties. ReadObject matches each stored name back to its field. The array
 * serializer at the end reuses this element serializer through its static Instance.
 */
#pragma warning disable 219
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"SourceKey", "Buffs"})]
	public class ES3UserType_Record : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Record() : base(typeof(ImmuneBuffsData.Record))
		{ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (ImmuneBuffsData.Record)obj;
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
			// The List<int> serializer for Buffs is looked up through ES3TypeMgr at write time.
			// The read side gets it only from the type argument.
			writer.WriteProperty("Buffs", instance.Buffs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (ImmuneBuffsData.Record)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Buffs":
						instance.Buffs = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new ImmuneBuffsData.Record();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_RecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_Record.Instance is read the moment this constructor runs. If the Record
		/// serializer has not been constructed yet, the array type is built with a null element
		/// type.
		/// </summary>
		public ES3UserType_RecordArray() : base(typeof(ImmuneBuffsData.Record[]), ES3UserType_Record.Instance)
		{
			Instance = this;
		}
	}
}
