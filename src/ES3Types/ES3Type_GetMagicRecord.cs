/*
 * Easy Save 3 converter for GetMagicRecord. The magic id, record type and key are written by name
 * and read back in any order. A new record is created by the one-argument ReadObject and filled by
 * the two-argument one, and an array converter wraps it for GetMagicRecord[].
 */
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("MagicId", "RecordType", "Key")]
	public class ES3UserType_GetMagicRecord : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GetMagicRecord() : base(typeof(GetMagicRecord))
		{ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GetMagicRecord)obj;
			writer.WriteProperty("MagicId", instance.MagicId, ES3Type_int.Instance);
			// Enums go through the shared enum converter; the read side names EGameRecordType as
			// the target type.
			writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GetMagicRecord)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "MagicId":
						instance.MagicId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "RecordType":
						instance.RecordType = reader.Read<EGameRecordType>(ES3Type_enum.Instance);
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GetMagicRecord();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GetMagicRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs ES3UserType_GetMagicRecord constructed first; otherwise its Instance is still null
		/// here.
		/// </summary>
		public ES3UserType_GetMagicRecordArray() : base(typeof(GetMagicRecord[]), ES3UserType_GetMagicRecord.Instance)
		{
			Instance = this;
		}
	}
}
