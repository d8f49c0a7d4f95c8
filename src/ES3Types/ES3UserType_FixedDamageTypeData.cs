/*
 * Saves and loads FixedDamageTypeData as its DamageType enum and SourceKey string. Reading assigns
 * each matching key by name and skips the rest. The one-argument ReadObject<T> creates a new
 * object first, so keys missing from the data leave its defaults.
 */
using ES3Internal;
using Game.SkillData;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[Preserve]
	[ES3Properties(new string[]
	{
		"DamageType",
		"SourceKey"
	})]
	public class ES3UserType_FixedDamageTypeData : ES3ObjectType
	{
		public ES3UserType_FixedDamageTypeData() : base(typeof(FixedDamageTypeData))
		{
			ES3UserType_FixedDamageTypeData.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			FixedDamageTypeData fixedDamageTypeData = (FixedDamageTypeData)obj;
			// DamageType uses the generic enum type on write and is read back as EDamageType.
			writer.WriteProperty("DamageType", fixedDamageTypeData.DamageType, ES3Type_enum.Instance);
			writer.WriteProperty("SourceKey", fixedDamageTypeData.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			FixedDamageTypeData fixedDamageTypeData = (FixedDamageTypeData)obj;
			foreach (string text in reader.Properties)
			{
				if (text != null)
				{
					if (text == "DamageType")
					{
						fixedDamageTypeData.DamageType = reader.Read<EDamageType>(ES3Type_enum.Instance);
						continue;
					}
					if (text == "SourceKey")
					{
						fixedDamageTypeData.SourceKey = reader.Read<string>(ES3Type_string.Instance);
						continue;
					}
				}
				// Null or unknown names end here, and their values are skipped so the next name is
				// read correctly.
				reader.Skip();
			}
		}

		// For example, data holding only SourceKey yields an object whose DamageType is the
		// constructor default.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			FixedDamageTypeData fixedDamageTypeData = new FixedDamageTypeData();
			this.ReadObject<T>(reader, fixedDamageTypeData);
			return fixedDamageTypeData;
		}

		public static ES3Type Instance;
	}
}
