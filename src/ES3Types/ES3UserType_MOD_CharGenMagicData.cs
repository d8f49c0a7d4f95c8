/*
 * Serializes MOD.CharGenMagicData with Easy Save 3 as two integers, Level and MagicId, written and
 * read by name. Unknown names are skipped on load, and a new object is created when none is
 * supplied.
 */
using System;
using Sirenix.OdinInspector;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Level", "MagicId"})]
	public class ES3UserType_MOD_CharGenMagicData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_CharGenMagicData() : base(typeof(MOD.CharGenMagicData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var data = (MOD.CharGenMagicData)obj;
			writer.WriteProperty("Level", data.Level, ES3Type_int.Instance);
			writer.WriteProperty("MagicId", data.MagicId, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var data = (MOD.CharGenMagicData)obj;
			// Lookup is by name, so a record holding only Level loads with MagicId left at its
			// constructed value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "Level":
						data.Level = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "MagicId":
						data.MagicId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var data = new MOD.CharGenMagicData();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}
}
