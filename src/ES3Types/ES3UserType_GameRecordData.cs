/*
 * Saves and loads GameRecordData with Easy Save 3 as a single property, RoleRecordData, which is a
 * list of GameRecord.RoleRecord. Reading assigns it by name and skips any other stored names. The
 * array class reads this type's Instance when constructed.
 */
using UnityEngine;
using System.Collections.Generic;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"RoleRecordData"})]
	public class ES3UserType_GameRecordData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GameRecordData() : base(typeof(GameRecordData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GameRecordData)obj;
			
			// The list serializer is looked up from ES3TypeMgr by List<GameRecord.RoleRecord>.
			writer.WriteProperty("RoleRecordData", instance.RoleRecordData, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GameRecord.RoleRecord>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GameRecordData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RoleRecordData":
						// If the data lacks this name, RoleRecordData keeps its existing value.
						instance.RoleRecordData = reader.Read<List<GameRecord.RoleRecord>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GameRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GameRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is read from ES3UserType_GameRecordData.Instance at this moment,
		/// so that type must already be constructed.
		/// </summary>
		public ES3UserType_GameRecordDataArray() : base(typeof(GameRecordData[]), ES3UserType_GameRecordData.Instance)
		{
			Instance = this;
		}
	}
}
