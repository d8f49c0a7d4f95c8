/*
 * Converts GameRecord.SanRecordData to and from ES3 data as two string properties, SuccessValue
 * and FailValue, and creates a fresh instance when loading. Reading matches properties by name,
 * not by position, so their order in the data does not matter. Any property that is missing keeps
 * the value the new object was constructed with.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;


#pragma warning disable
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"SuccessValue", "FailValue"})]
	public class ES3UserType_GameRecord_SanRecordData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GameRecord_SanRecordData() : base(typeof(GameRecord.SanRecordData))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GameRecord.SanRecordData)obj;
			
			writer.WriteProperty("SuccessValue", instance.SuccessValue, ES3Type_string.Instance);
			writer.WriteProperty("FailValue", instance.FailValue, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GameRecord.SanRecordData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SuccessValue":
						instance.SuccessValue = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "FailValue":
						instance.FailValue = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GameRecord.SanRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GameRecord_SanRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element type's Instance at this moment. If
		/// ES3UserType_GameRecord_SanRecordData has not been constructed yet, null is passed as the
		/// element type.
		/// </summary>
		public ES3UserType_GameRecord_SanRecordDataArray() : base(typeof(GameRecord.SanRecordData[]), ES3UserType_GameRecord_SanRecordData.Instance)
		{
			Instance = this;
		}
	}
}
