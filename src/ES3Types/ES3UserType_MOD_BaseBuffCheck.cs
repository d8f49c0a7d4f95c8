/*
 * Gives BaseBuffCheck an Easy Save 3 serializer even though the class has no saved state. Writing
 * emits no properties and reading skips every stored one, so a load always yields a freshly
 * constructed BaseBuffCheck.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_MOD_BaseBuffCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BaseBuffCheck() : base(typeof(MOD.BaseBuffCheck))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.BaseBuffCheck)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.BaseBuffCheck)obj;
			foreach (string propertyName in reader.Properties)
			{
				// Each stored value is skipped, so data carrying unexpected properties is still
				// read through to its end.
				reader.Skip();
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.BaseBuffCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_BaseBuffCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BaseBuffCheckArray() : base(typeof(MOD.BaseBuffCheck[]), ES3UserType_MOD_BaseBuffCheck.Instance)
		{
			Instance = this;
		}
	}
}
