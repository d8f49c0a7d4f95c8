/*
 * Round-trips the _key string of LibraryRoleCheck through Easy Save 3 using the shared string
 * handler.
 */
#pragma warning disable 414
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"_key"})]
	public  class ES3UserType_LibraryRoleCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Sets the static Instance to this object, which later constructions will replace, and
		// gives the inherited priority field the value 1.
		public ES3UserType_LibraryRoleCheck() : base(typeof(global::LibraryRoleCheck)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::LibraryRoleCheck)obj;
			
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LibraryRoleCheck)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "_key":
						// Only the name "_key" is recognised; every other stored name is skipped.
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
			var instance = new global::LibraryRoleCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_LibraryRoleCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_LibraryRoleCheckArray() : base(typeof(global::LibraryRoleCheck[]), ES3UserType_LibraryRoleCheck.Instance)
		{
			Instance = this;
		}
	}
}
