/*
 * Persists the single SourceKey string of BaseBuffOption through Easy Save 3, and the array type
 * hands each element of BaseBuffOption[] to the object serializer's Instance.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SourceKey")]
	public class ES3UserType_MOD_BaseBuffOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BaseBuffOption() : base(typeof(MOD.BaseBuffOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.BaseBuffOption)obj;
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.BaseBuffOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "SourceKey":
						instance.SourceKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The option comes from its constructor, so data without SourceKey leaves it null,
			// because that auto-property has no initializer.
			var instance = new MOD.BaseBuffOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_BaseBuffOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_MOD_BaseBuffOption.Instance now; if that constructor has not run
		/// yet, null is passed as the element type.
		/// </summary>
		public ES3UserType_MOD_BaseBuffOptionArray() : base(typeof(MOD.BaseBuffOption[]), ES3UserType_MOD_BaseBuffOption.Instance)
		{
			Instance = this;
		}
	}
}
