/*
 * Saves and loads Buff_ImmuneDamageOption objects for Easy Save 3 as two named properties, Data
 * and SourceKey. WriteObject emits them by name. The reading overloads walk whatever names the
 * stream holds, so their order in the file does not matter. The array serializer reuses this
 * element serializer for each slot.
 */
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Data","SourceKey"})]
	public class ES3UserType_MOD_Buff_ImmuneDamageOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Each construction overwrites the shared Instance and sets priority 1. The array
		// serializer below reads that Instance when it is built.
		public ES3UserType_MOD_Buff_ImmuneDamageOption() : base(typeof(MOD.Buff_ImmuneDamageOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_ImmuneDamageOption)obj;
			
			writer.WriteProperty("Data", instance.Data, ES3UserType_MOD_ImmunDamageData.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_ImmuneDamageOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Data":
						instance.Data = reader.Read<MOD.ImmunDamageData>(ES3UserType_MOD_ImmunDamageData.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skip consumes the value of an unrecognised name, so the next loop step
						// reads a property name rather than leftover data.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_ImmuneDamageOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_ImmuneDamageOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_ImmuneDamageOptionArray() : base(typeof(MOD.Buff_ImmuneDamageOption[]), ES3UserType_MOD_Buff_ImmuneDamageOption.Instance)
		{
			Instance = this;
		}
	}
}
