/*
 * Saves and restores HaveMythicalItemCheck through Easy Save 3, with _key as its only stored
 * field. The one-argument ReadObject allocates a new check and hands it to the two-argument
 * overload to fill.
 */
namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"_key"})]
	public class ES3UserType_HaveMythicalItemCheck : ES3ObjectType {
		public static ES3Type Instance;

		public ES3UserType_HaveMythicalItemCheck() : base(typeof(HaveMythicalItemCheck))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (HaveMythicalItemCheck)obj;
			
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (HaveMythicalItemCheck)obj;
			// Because _key is the only known name, every other saved property falls through to
			// Skip, and a save without _key leaves that field unchanged.
			foreach(string propertyName in reader.Properties)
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
			var instance = new HaveMythicalItemCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	
	public class ES3UserType_HaveMythicalItemCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is read here, so it must already be constructed.
		/// </summary>
		public ES3UserType_HaveMythicalItemCheckArray() : base(typeof(HaveMythicalItemCheck[]), ES3UserType_HaveMythicalItemCheck.Instance)
		{
			Instance = this;
		}
	}
}
