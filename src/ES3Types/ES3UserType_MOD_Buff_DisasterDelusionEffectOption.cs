/*
 * Saves and loads MOD.Buff_DisasterDelusionEffectOption, whose only stored field is the string
 * SourceKey. Reading assigns SourceKey when that key is present and skips every other key.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "SourceKey" })]
	public class ES3UserType_MOD_Buff_DisasterDelusionEffectOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_DisasterDelusionEffectOption() : base(typeof(global::MOD.Buff_DisasterDelusionEffectOption)){Instance = this; priority=1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MOD.Buff_DisasterDelusionEffectOption)obj;
			
			// SourceKey is the only value written, so any other state on the object is not saved.
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MOD.Buff_DisasterDelusionEffectOption)obj;
			// Data without a SourceKey key leaves the field at its current value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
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
			// Builds a new object first; without a stored SourceKey, the field keeps its
			// constructor default.
			var instance = new global::MOD.Buff_DisasterDelusionEffectOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
