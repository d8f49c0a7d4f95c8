/*
 * Persists LibraryPartnerCheck's bool IsExit and string _key with Easy Save 3. Both are written
 * and then matched back by name, and other names are skipped.
 */
#pragma warning disable 414
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"IsExit", "_key"})]
	public  class ES3UserType_LibraryPartnerCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_LibraryPartnerCheck() : base(typeof(global::LibraryPartnerCheck)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::LibraryPartnerCheck)obj;
			
			writer.WriteProperty("IsExit", instance.IsExit, ES3Type_bool.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LibraryPartnerCheck)obj;
			// The two cases are independent, so data containing only _key restores _key and leaves
			// IsExit as it was.
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsExit":
						instance.IsExit = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
			var instance = new global::LibraryPartnerCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_LibraryPartnerCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This reads ES3UserType_LibraryPartnerCheck.Instance, which only holds a value once that
		/// handler's constructor has run.
		/// </summary>
		public ES3UserType_LibraryPartnerCheckArray() : base(typeof(global::LibraryPartnerCheck[]), ES3UserType_LibraryPartnerCheck.Instance)
		{
			Instance = this;
		}
	}
}
