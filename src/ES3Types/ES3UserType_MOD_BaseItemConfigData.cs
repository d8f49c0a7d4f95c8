/*
 * Gives BaseItemConfigData, a class with no members, an Easy Save 3 serializer. Nothing is
 * written, every stored property is skipped, and the overload that creates an instance returns a
 * default BaseItemConfigData.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_MOD_BaseItemConfigData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_BaseItemConfigData() : base(typeof(MOD.BaseItemConfigData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.BaseItemConfigData)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.BaseItemConfigData)obj;
			foreach (string propertyName in reader.Properties)
			{
				reader.Skip();
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.BaseItemConfigData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_BaseItemConfigDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is read at construction time, so this array type has
		/// to be created after it.
		/// </summary>
		public ES3UserType_MOD_BaseItemConfigDataArray() : base(typeof(MOD.BaseItemConfigData[]), ES3UserType_MOD_BaseItemConfigData.Instance)
		{
			Instance = this;
		}
	}
}
