/*
 * Converts DelayOption to and from ES3 data as two properties, Duration as a float and _baseKey as
 * a string; reads skip unknown names.
 */
using GamePlayEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties("Duration", "_baseKey")]
	public class ES3UserType_GamePlayEvent_DelayOption : ES3ObjectType
	{
		/// <summary>
		/// Holds the most recently constructed instance, which the array type below passes as its
		/// element serializer.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_DelayOption() : base(typeof(DelayOption))
		{
			Instance = this;
			// priority is a field of the ES3Type base class; every option type in these files sets
			// it to 1.
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var option = (DelayOption)obj;
			writer.WriteProperty("Duration", option.Duration, ES3Type_float.Instance);
			writer.WriteProperty("_baseKey", option._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var option = (DelayOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "Duration":
						option.Duration = reader.Read<float>(ES3Type_float.Instance);
						break;
					case "_baseKey":
						option._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// A new DelayOption starts with Duration = 1, so a save lacking Duration loads as 1 rather
		/// than 0.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var option = new DelayOption();
			ReadObject<T>(reader, option);
			return option;
		}
	}

	public class ES3UserType_GamePlayEvent_DelayOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_DelayOptionArray() : base(typeof(DelayOption[]), ES3UserType_GamePlayEvent_DelayOption.Instance)
		{
			Instance = this;
		}
	}
}
