/*
 * Reads and writes AddAllItemOption in ES3 form as a Tag enum and a _baseKey string, skipping
 * unknown properties on read.
 */
using GamePlayEvent.Drop;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties("Tag", "_baseKey")]
	public class ES3UserType_GamePlayEvent_Drop_AddAllItemOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Drop_AddAllItemOption() : base(typeof(AddAllItemOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var option = (AddAllItemOption)obj;
			writer.WriteProperty("Tag", option.Tag, ES3Type_enum.Instance);
			writer.WriteProperty("_baseKey", option._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var option = (AddAllItemOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					// The value is read as the non-nullable EItemDesignTag, so after this case Tag
					// always has a value; only an absent property leaves it null.
					case "Tag":
						option.Tag = reader.Read<ItemData.EItemDesignTag>(ES3Type_enum.Instance);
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

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new AddAllItemOption starts with both Tag and _baseKey null until the stream
			// supplies them.
			var option = new AddAllItemOption();
			ReadObject<T>(reader, option);
			return option;
		}
	}

	public class ES3UserType_GamePlayEvent_Drop_AddAllItemOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element type's Instance at construction, so the element type has to be
		/// built first for this to be non-null.
		/// </summary>
		public ES3UserType_GamePlayEvent_Drop_AddAllItemOptionArray() : base(typeof(AddAllItemOption[]), ES3UserType_GamePlayEvent_Drop_AddAllItemOption.Instance)
		{
			Instance = this;
		}
	}
}
