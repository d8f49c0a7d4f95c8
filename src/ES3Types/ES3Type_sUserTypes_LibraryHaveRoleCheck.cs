/*
 * Saves and loads the single _key string of LibraryHaveRoleCheck through Easy Save 3, writing it
 * by name and restoring it by name.
 */
#pragma warning disable 414
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"_key"})]
	public  class ES3UserType_LibraryHaveRoleCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_LibraryHaveRoleCheck() : base(typeof(global::LibraryHaveRoleCheck)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::LibraryHaveRoleCheck)obj;
			
			// _key is written under its own field name, so renaming the field means stored data
			// would no longer match the case below.
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LibraryHaveRoleCheck)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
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
			// A new LibraryHaveRoleCheck is created, then _key is filled in if the data has it;
			// otherwise _key keeps its constructor value.
			var instance = new global::LibraryHaveRoleCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_LibraryHaveRoleCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_LibraryHaveRoleCheckArray() : base(typeof(global::LibraryHaveRoleCheck[]), ES3UserType_LibraryHaveRoleCheck.Instance)
		{
			Instance = this;
		}
	}
}
