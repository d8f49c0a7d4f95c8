/*
 * Serializes GamePlayEvent.OrderIndex for Easy Save 3 as a single int under the key Index, with an
 * array type built on it. OrderLoopOption's serializer uses this one for its nested OptionIndex
 * field.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Index")]
	public class ES3UserType_GamePlayEvent_OrderIndex : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OrderIndex() : base(typeof(GamePlayEvent.OrderIndex))
		{
			// OrderLoopOption's serializer reads this static when writing or reading OptionIndex,
			// so this type must be built before that happens.
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.OrderIndex)obj;
			writer.WriteProperty("Index", instance.Index, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.OrderIndex)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "Index":
						instance.Index = reader.Read<int>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Fills a new object through the in-place overload, so both read paths share one
			// switch.
			var instance = new GamePlayEvent.OrderIndex();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_OrderIndexArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_OrderIndexArray() : base(typeof(GamePlayEvent.OrderIndex[]), ES3UserType_GamePlayEvent_OrderIndex.Instance)
		{
			Instance = this;
		}
	}
}
