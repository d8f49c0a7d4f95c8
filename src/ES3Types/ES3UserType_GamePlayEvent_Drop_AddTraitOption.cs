/*
 * Maps AddTraitOption to ES3 data as an int Id and a string _baseKey, read back by name with
 * unknown properties skipped.
 */
using GamePlayEvent.Drop;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps this type from being removed by Unity's code stripping.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties("Id", "_baseKey")]
	public class ES3UserType_GamePlayEvent_Drop_AddTraitOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Drop_AddTraitOption() : base(typeof(AddTraitOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var option = (AddTraitOption)obj;
			// Id is written with ES3Type_int and read back with the same type, so the stored form
			// is a plain integer.
			writer.WriteProperty("Id", option.Id, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", option._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var option = (AddTraitOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "Id":
						option.Id = reader.Read<int>(ES3Type_int.Instance);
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
			// A new AddTraitOption has Id 0, which is also what a save lacking Id produces.
			var option = new AddTraitOption();
			ReadObject<T>(reader, option);
			return option;
		}
	}

	public class ES3UserType_GamePlayEvent_Drop_AddTraitOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Drop_AddTraitOptionArray() : base(typeof(AddTraitOption[]), ES3UserType_GamePlayEvent_Drop_AddTraitOption.Instance)
		{
			// This Instance is the array serializer and is separate from the element type's
			// Instance.
			Instance = this;
		}
	}
}
