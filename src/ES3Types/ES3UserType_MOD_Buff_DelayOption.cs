/*
 * Saves and loads MOD.Buff_DelayOption, which has only a float DelayTime and a string SourceKey.
 * WriteObject always writes DelayTime before SourceKey, but reading accepts the two keys in any
 * order and skips any other key.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "DelayTime", "SourceKey" })]
	public class ES3UserType_MOD_Buff_DelayOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_DelayOption() : base(typeof(global::MOD.Buff_DelayOption)){Instance = this; priority=1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MOD.Buff_DelayOption)obj;
			
			// DelayTime is written as a float with no range check, so zero or negative values
			// round-trip as they are.
			writer.WriteProperty("DelayTime", instance.DelayTime, ES3Type_float.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		// Assigns only the keys found in the data, leaving the other field at its current value.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MOD.Buff_DelayOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "DelayTime":
						instance.DelayTime = reader.Read<System.Single>(ES3Type_float.Instance);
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

		// A fresh object is built first; if the data lacks DelayTime, that field keeps the
		// constructor's default.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MOD.Buff_DelayOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_DelayOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element serializer's Instance at this moment, so that serializer has to be
		/// constructed earlier.
		/// </summary>
		public ES3UserType_MOD_Buff_DelayOptionArray() : base(typeof(global::MOD.Buff_DelayOption[]), ES3UserType_MOD_Buff_DelayOption.Instance)
		{
			Instance = this;
		}
	}
}
