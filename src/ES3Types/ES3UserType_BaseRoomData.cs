/*
 * Serializes BaseRoomData through ES3 as three named properties: two strings and one int.
 * WriteObject writes ModuleKey, DataKey and ActiveBranchId. ReadObject<T>(reader, obj) assigns
 * each recognised key found in the data and skips the rest, and ReadObject<T>(reader) wraps that
 * around a newly constructed BaseRoomData. The BattleRoom serializer uses this class's Instance
 * for its Data property.
 */
using UnityEngine;
using System;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
		[ES3PropertiesAttribute(new string[] {"ModuleKey", "DataKey", "ActiveBranchId"})]
	public class ES3UserType_BaseRoomData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_BaseRoomData() : base(typeof(BaseRoomData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BaseRoomData)obj;
			
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			
			writer.WriteProperty("DataKey", instance.DataKey, ES3Type_string.Instance);
			
			writer.WriteProperty("ActiveBranchId", instance.ActiveBranchId, ES3Type_int.Instance);
			}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BaseRoomData)obj;
			// Keys absent from the data leave ActiveBranchId and the strings at their prior
			// values, and any unknown key is skipped.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					
					case "DataKey":
						instance.DataKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					
					case "ActiveBranchId":
						instance.ActiveBranchId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BaseRoomData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BaseRoomDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built from whatever ES3UserType_BaseRoomData.Instance holds now, so the element
		/// serializer must already exist.
		/// </summary>
		public ES3UserType_BaseRoomDataArray() : base(typeof(BaseRoomData[]), ES3UserType_BaseRoomData.Instance){Instance = this;}
	}
}
