/*
 * Maps RoleSaveData to and from Easy Save 3 data as two named properties: SaveKey and the nested
 * SaveRecord. SaveRecord is handed to the shared Instance of the PlayerSaveRecord serializer.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"SaveKey", "SaveRecord"})]
	public class ES3UserType_RoleSaveData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RoleSaveData() : base(typeof(RoleSaveData))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (RoleSaveData)obj;
			
			writer.WriteProperty("SaveKey", instance.SaveKey, ES3Type_string.Instance);
			// Uses whatever ES3UserType_PlayerSaveRecord.Instance holds at call time, so that
			// serializer must already be constructed.
			writer.WriteProperty("SaveRecord", instance.SaveRecord, ES3UserType_PlayerSaveRecord.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (RoleSaveData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SaveKey":
						instance.SaveKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SaveRecord":
						instance.SaveRecord = reader.Read<PlayerSaveRecord>(ES3UserType_PlayerSaveRecord.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Builds a fresh RoleSaveData and fills it through the overload above. Fields whose names
		// are absent from the data keep the values the parameterless constructor gave them.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new RoleSaveData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_RoleSaveDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_RoleSaveDataArray() : base(typeof(RoleSaveData[]), ES3UserType_RoleSaveData.Instance)
		{
			Instance = this;
		}
	}
}
