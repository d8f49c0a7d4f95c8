/*
 * Converts MOD.Item_AddItemExtraDamage to and from Easy Save data as four properties: the flag
 * UseFixed, the int FixedValue, the text DiceValue and SourceKey. Writing emits all four. Reading
 * fills a newly created object by matching each saved name to its field.
 */
using ES3Internal;
using System;

namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"UseFixed", "FixedValue", "DiceValue", "SourceKey"})]
	public class ES3UserType_MOD_Item_AddItemExtraDamage : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Item_AddItemExtraDamage() : base(typeof(MOD.Item_AddItemExtraDamage)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Item_AddItemExtraDamage)obj;

			// FixedValue and DiceValue are both written whatever UseFixed holds, so a loaded
			// object carries both values.
			writer.WriteProperty("UseFixed", instance.UseFixed, ES3Type_bool.Instance);
			writer.WriteProperty("FixedValue", instance.FixedValue, ES3Type_int.Instance);
			writer.WriteProperty("DiceValue", instance.DiceValue, ES3Type_string.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Item_AddItemExtraDamage)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "UseFixed":
						instance.UseFixed = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "FixedValue":
						instance.FixedValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "DiceValue":
						instance.DiceValue = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// An unrecognised property is skipped rather than treated as an error.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Fields that the save lacks keep the defaults from the constructor.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Item_AddItemExtraDamage();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
