/*
 * Saves and loads FXRecordData as five named properties. These are three strings, a prefab
 * reference handled by ES3UserType_PrefabResoureReference, and an enum Type. Reading checks each
 * stored name against the five keys and skips unknown ones. The one-argument ReadObject<T> creates
 * a new FXRecordData and fills it through the two-argument overload.
 */
using System;
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[Preserve]
	[ES3Properties(new string[]
	{
		"Path",
		"FxReference",
		"EffectName",
		"EffectAnimName",
		"Type"
	})]
	public class ES3UserType_FXRecordData : ES3ObjectType
	{
		public ES3UserType_FXRecordData() : base(typeof(FXRecordData))
		{
			ES3UserType_FXRecordData.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			FXRecordData fxrecordData = (FXRecordData)obj;
			writer.WriteProperty("Path", fxrecordData.Path, ES3Type_string.Instance);
			// FxReference is delegated to the prefab reference type's Instance, which must be set
			// when this runs.
			writer.WriteProperty("FxReference", fxrecordData.FxReference, ES3UserType_PrefabResoureReference.Instance);
			writer.WriteProperty("EffectName", fxrecordData.EffectName, ES3Type_string.Instance);
			writer.WriteProperty("EffectAnimName", fxrecordData.EffectAnimName, ES3Type_string.Instance);
			writer.WriteProperty("Type", fxrecordData.Type, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			FXRecordData fxrecordData = (FXRecordData)obj;
			foreach (string text in reader.Properties)
			{
				if (text != null)
				{
					if (text == "Path")
					{
						fxrecordData.Path = reader.Read<string>(ES3Type_string.Instance);
						continue;
					}
					if (text == "FxReference")
					{
						fxrecordData.FxReference = reader.Read<PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
						continue;
					}
					if (text == "EffectName")
					{
						fxrecordData.EffectName = reader.Read<string>(ES3Type_string.Instance);
						continue;
					}
					if (text == "EffectAnimName")
					{
						fxrecordData.EffectAnimName = reader.Read<string>(ES3Type_string.Instance);
						continue;
					}
					if (text == "Type")
					{
						// Type is stored with the generic enum type and read back as
						// ERolePointType.
						fxrecordData.Type = reader.Read<ERolePointType>(ES3Type_enum.Instance);
						continue;
					}
				}
				// Reached for null or unmatched names, so their values are passed over and the
				// reader stays aligned.
				reader.Skip();
			}
		}

		// Absent keys keep the values of the newly constructed FXRecordData.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			FXRecordData fxrecordData = new FXRecordData();
			this.ReadObject<T>(reader, fxrecordData);
			return fxrecordData;
		}

		public static ES3Type Instance;
	}
}
