/*
 * Serializes MOD.CharacterTemplateAttrData with Easy Save 3 as an EHeroAttribute enum named Attr
 * and an integer Value, written and read by name with unknown names skipped. The array companion
 * wraps this serializer's Instance so arrays of the pair can be stored too.
 */
using System;
using Sirenix.OdinInspector;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Attr", "Value"})]
	public class ES3UserType_MOD_CharacterTemplateAttrData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_CharacterTemplateAttrData() : base(typeof(MOD.CharacterTemplateAttrData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var data = (MOD.CharacterTemplateAttrData)obj;
			// Attr goes through the shared enum serializer; the read side names EHeroAttribute as
			// the type argument.
			writer.WriteProperty("Attr", data.Attr, ES3Type_enum.Instance);
			writer.WriteProperty("Value", data.Value, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var data = (MOD.CharacterTemplateAttrData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "Attr":
						data.Attr = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "Value":
						data.Value = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var data = new MOD.CharacterTemplateAttrData();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}

	public class ES3UserType_MOD_CharacterTemplateAttrDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs ES3UserType_MOD_CharacterTemplateAttrData to have been constructed first, since
		/// its Instance is read here.
		/// </summary>
		public ES3UserType_MOD_CharacterTemplateAttrDataArray() : base(typeof(MOD.CharacterTemplateAttrData[]), ES3UserType_MOD_CharacterTemplateAttrData.Instance)
		{
			Instance = this;
		}
	}
}
