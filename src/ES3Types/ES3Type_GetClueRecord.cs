/*
 * Saves and loads GetClueRecord objects through Easy Save 3. WriteObject emits six named
 * properties, and ReadObject walks whatever property names the reader yields, assigning each known
 * one to the matching member. The parameterless ReadObject builds a fresh record and fills it
 * through the two-argument overload. Nested LocalizationKeyData values go through
 * ES3UserType_LocalizationKeyData.Instance, so that converter must already be constructed when
 * this one writes or reads. The companion array converter reuses this element converter for
 * GetClueRecord[].
 */
using System;
using UnityEngine.Rendering;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ConfigKey", "ClueKeyData", "IsAchievement", "DesKeyData", "RecordType", "Key")]
	public class ES3UserType_GetClueRecord : ES3ObjectType
	{
		/// <summary>
		/// Set by the constructor and null until one instance exists; the array converter below
		/// reads it.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_GetClueRecord() : base(typeof(GetClueRecord))
		{ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GetClueRecord)obj;
			writer.WriteProperty("ConfigKey", instance.ConfigKey, ES3Type_string.Instance);
			writer.WriteProperty("ClueKeyData", instance.ClueKeyData, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("IsAchievement", instance.IsAchievement, ES3Type_bool.Instance);
			writer.WriteProperty("DesKeyData", instance.DesKeyData, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GetClueRecord)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ConfigKey":
						instance.ConfigKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ClueKeyData":
						instance.ClueKeyData = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "IsAchievement":
						instance.IsAchievement = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DesKeyData":
						instance.DesKeyData = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "RecordType":
						instance.RecordType = reader.Read<EGameRecordType>(ES3Type_enum.Instance);
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unrecognised names are skipped so the reader moves past their value to the
					// next property instead of stopping there.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GetClueRecord();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GetClueRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_GetClueRecord.Instance at construction, so the element converter
		/// must be built first or null reaches the base.
		/// </summary>
		public ES3UserType_GetClueRecordArray() : base(typeof(GetClueRecord[]), ES3UserType_GetClueRecord.Instance)
		{
			Instance = this;
		}
	}
}
