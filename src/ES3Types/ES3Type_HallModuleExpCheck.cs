/*
 * Easy Save 3 converter for HallModuleExpCheck that saves ModuleKey, EndingKey and the backing
 * field _key as strings and restores them by name. Loading first uses the parameterless
 * constructor, then the two-argument ReadObject fills the instance. The array converter reuses
 * this converter for each element.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ModuleKey", "EndingKey", "_key")]
	public class ES3UserType_HallModuleExpCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_HallModuleExpCheck() : base(typeof(HallModuleExpCheck))
		{ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (HallModuleExpCheck)obj;
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			writer.WriteProperty("EndingKey", instance.EndingKey, ES3Type_string.Instance);
			// The field _key is written directly instead of the Key property; the property's
			// getter and setter only forward to it, so the value round-trips either way.
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (HallModuleExpCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "EndingKey":
						instance.EndingKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new HallModuleExpCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_HallModuleExpCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built after the element converter, whose Instance it passes on.
		/// </summary>
		public ES3UserType_HallModuleExpCheckArray() : base(typeof(HallModuleExpCheck[]), ES3UserType_HallModuleExpCheck.Instance)
		{
			Instance = this;
		}
	}
}
