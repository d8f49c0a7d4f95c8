/*
 * Stores DamageChangePercentData for Easy Save 3 through its Records list of
 * DamageChangePercentRecord entries. WriteObject writes only Records. ReadObject restores Records
 * when present and skips every other name, so _damageChangeElements is neither written nor read
 * here. The factory overload creates a new instance and fills it the same way.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"_damageChangeElements","Records"})]
	public class ES3UserType_DamageChangePercentData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_DamageChangePercentData() : base(typeof(global::DamageChangePercentData)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::DamageChangePercentData)obj;
			
			// The list converter is looked up through ES3TypeMgr for the nested record type on
			// every write; the read below must keep naming the same list type.
			writer.WriteProperty("Records", instance.Records, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::DamageChangePercentData.DamageChangePercentRecord>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::DamageChangePercentData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Records":
						instance.Records = reader.Read<System.Collections.Generic.List<global::DamageChangePercentData.DamageChangePercentRecord>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Without Records in the data, the new instance keeps the list its constructor gave it.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::DamageChangePercentData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_DamageChangePercentDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes its element converter from ES3UserType_DamageChangePercentData.Instance, which is
		/// null until that type has been constructed.
		/// </summary>
		public ES3UserType_DamageChangePercentDataArray() : base(typeof(global::DamageChangePercentData[]), ES3UserType_DamageChangePercentData.Instance)
		{
			Instance = this;
		}
	}
}
