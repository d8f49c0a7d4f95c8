/*
 * Saves and loads the nested TraitSwitchRecord.SwitchRecordData for Easy Save 3 as five named
 * properties: a trait key, a sleep flag, an id, a trait type and a count. Each property is written
 * with a fixed ES3Type and read back by matching its name, so the order in the stream does not
 * matter. The array type hands the element serializer to ES3ArrayType.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TraitKey", "IsSleep", "Id", "Type", "Count")]
	public class ES3UserType_SwitchRecordData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SwitchRecordData() : base(typeof(TraitSwitchRecord.SwitchRecordData)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (TraitSwitchRecord.SwitchRecordData)obj;
			
			writer.WriteProperty("TraitKey", instance.TraitKey, ES3Type_string.Instance);
			writer.WriteProperty("IsSleep", instance.IsSleep, ES3Type_bool.Instance);
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			// Type goes through the shared enum serializer and is read back as MOD.ETraitType.
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (TraitSwitchRecord.SwitchRecordData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TraitKey":
						instance.TraitKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsSleep":
						instance.IsSleep = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Id":
						// If a stream repeats a name, each occurrence is assigned again and the
						// last wins; two "Id" entries of 3 then 7 leave Id at 7.
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<MOD.ETraitType>(ES3Type_enum.Instance);
						break;
					case "Count":
						instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						// Unmatched names are skipped, and fields the stream lacks keep the values
						// the instance already had.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new TraitSwitchRecord.SwitchRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_SwitchRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Requires ES3UserType_SwitchRecordData to be constructed before this, as its Instance is
		/// captured here.
		/// </summary>
		public ES3UserType_SwitchRecordDataArray() : base(typeof(TraitSwitchRecord.SwitchRecordData[]), ES3UserType_SwitchRecordData.Instance)
		{
			Instance = this;
		}
	}
}
