/*
 * Stores AddGoldOption in ES3 as a float Gold and a string _baseKey, reading them back by name and
 * skipping other properties.
 */
using GamePlayEvent.Drop;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties("Gold", "_baseKey")]
	public class ES3UserType_GamePlayEvent_Drop_AddGoldOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Drop_AddGoldOption() : base(typeof(AddGoldOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var option = (AddGoldOption)obj;
			// Gold is a float on both write and read, so a fractional amount such as 2.5 survives
			// a round trip.
			writer.WriteProperty("Gold", option.Gold, ES3Type_float.Instance);
			writer.WriteProperty("_baseKey", option._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var option = (AddGoldOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "Gold":
						option.Gold = reader.Read<float>(ES3Type_float.Instance);
						break;
					case "_baseKey":
						option._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					// Any other property name is consumed and ignored, which lets data with extra
					// fields still load.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Gold has no initializer, so an option loaded without a Gold property holds 0.
			var option = new AddGoldOption();
			ReadObject<T>(reader, option);
			return option;
		}
	}

	public class ES3UserType_GamePlayEvent_Drop_AddGoldOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Drop_AddGoldOptionArray() : base(typeof(AddGoldOption[]), ES3UserType_GamePlayEvent_Drop_AddGoldOption.Instance)
		{
			Instance = this;
		}
	}
}
