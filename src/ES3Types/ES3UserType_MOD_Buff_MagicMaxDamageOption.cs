/*
 * Persists Buff_MagicMaxDamageOption as the IsMax flag and the SourceKey string. Reading works
 * name by name, so the two values can appear in either order, and unknown names are skipped
 * without stopping the load.
 */
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"IsMax","SourceKey"})]
	public class ES3UserType_MOD_Buff_MagicMaxDamageOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// The constructor records this object in the shared Instance and sets priority 1. The
		// array serializer below relies on that Instance being set first.
		public ES3UserType_MOD_Buff_MagicMaxDamageOption() : base(typeof(MOD.Buff_MagicMaxDamageOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_MagicMaxDamageOption)obj;
			
			writer.WriteProperty("IsMax", instance.IsMax, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_MagicMaxDamageOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsMax":
						instance.IsMax = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Example: a stream holding only IsMax = true yields an object with IsMax true and
			// SourceKey at its constructor value.
			var instance = new MOD.Buff_MagicMaxDamageOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_MagicMaxDamageOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_MagicMaxDamageOptionArray() : base(typeof(MOD.Buff_MagicMaxDamageOption[]), ES3UserType_MOD_Buff_MagicMaxDamageOption.Instance)
		{
			Instance = this;
		}
	}
}
