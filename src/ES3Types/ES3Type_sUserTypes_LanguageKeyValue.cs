/*
 * Round-trips LocalizationSheet.LanguageKeyValue, a pair of strings LanguageKey and Value, through
 * Easy Save 3. Both fields use the shared string handler, and reading assigns each one by its
 * stored name.
 */
#pragma warning disable 414
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"LanguageKey", "Value"})]
	public  class ES3UserType_LanguageKeyValue : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Each construction overwrites the static Instance, so it always points at the most
		// recently built handler; priority is set to 1 on the inherited field.
		public ES3UserType_LanguageKeyValue() : base(typeof(global::LocalizationSheet.LanguageKeyValue)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::LocalizationSheet.LanguageKeyValue)obj;
			
			writer.WriteProperty("LanguageKey", instance.LanguageKey, ES3Type_string.Instance);
			writer.WriteProperty("Value", instance.Value, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LocalizationSheet.LanguageKeyValue)obj;
			// A record holding only Value leaves LanguageKey as the constructor set it;
			// unrecognised names are passed to Skip so reading can continue.
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "LanguageKey":
						instance.LanguageKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Value":
						instance.Value = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::LocalizationSheet.LanguageKeyValue();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_LanguageKeyValueArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_LanguageKeyValueArray() : base(typeof(global::LocalizationSheet.LanguageKeyValue[]), ES3UserType_LanguageKeyValue.Instance)
		{
			Instance = this;
		}
	}
}
