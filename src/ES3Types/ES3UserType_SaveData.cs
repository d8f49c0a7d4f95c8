/*
 * An Easy Save 3 type for SaveData. It stores eight fields: a key, two flags, a name, a note, a
 * localization key for the location name, a save time and a folder path. WriteObject gives each
 * field a fixed serializer. ReadObject assigns fields back by key in any order and skips keys it
 * does not know. The parameterless ReadObject builds a new SaveData and fills it through the
 * populating overload.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Key", "IsEmpty", "IsAuto", "Name", "Note", "LocationNameKeyData", "SaveTime", "FolderPath")]
	public class ES3UserType_SaveData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SaveData() : base(typeof(global::SaveData)){Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (global::SaveData)obj;
            
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WriteProperty("IsEmpty", instance.IsEmpty, ES3Type_bool.Instance);
			writer.WriteProperty("IsAuto", instance.IsAuto, ES3Type_bool.Instance);
			writer.WriteProperty("Name", instance.Name, ES3Type_string.Instance);
			writer.WriteProperty("Note", instance.Note, ES3Type_string.Instance);
			// LocationNameKeyData is serialized by the shared Instance of the LocalizationKeyData
			// user type, the same Instance the read case uses.
			writer.WriteProperty("LocationNameKeyData", instance.LocationNameKeyData, ES3UserType_LocalizationKeyData.Instance);
			// SaveTime is written with the DateTime serializer and read back as a DateTime under
			// the same key.
			writer.WriteProperty("SaveTime", instance.SaveTime, ES3Type_DateTime.Instance);
			writer.WriteProperty("FolderPath", instance.FolderPath, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (global::SaveData)obj;
            
			// Properties are matched by key, so data that contains only some of the eight keys
			// still loads. The fields it lacks keep their earlier values.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsEmpty":
						instance.IsEmpty = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsAuto":
						instance.IsAuto = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Name":
						instance.Name = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Note":
						instance.Note = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "LocationNameKeyData":
						instance.LocationNameKeyData = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "SaveTime":
						instance.SaveTime = reader.Read<System.DateTime>(ES3Type_DateTime.Instance);
						break;
					case "FolderPath":
						instance.FolderPath = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// A fresh SaveData from the parameterless constructor supplies the values for any keys the
		/// stored data lacks.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::SaveData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_SaveDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_SaveDataArray() : base(typeof(global::SaveData[]), ES3UserType_SaveData.Instance)
		{
			Instance = this;
		}
	}
}
