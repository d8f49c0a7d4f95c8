/*
 * Saves and restores HeroCamouflageCheck through Easy Save 3 by its _key string alone. Loading
 * either fills a supplied check or, through the one-argument ReadObject, a new one.
 */
namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"_key"})]
	public class ES3UserType_HeroCamouflageCheck : ES3ObjectType {
		public static ES3Type Instance;

		public ES3UserType_HeroCamouflageCheck() : base(typeof(HeroCamouflageCheck))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (HeroCamouflageCheck)obj;
			
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (HeroCamouflageCheck)obj;
			// Any saved name other than _key is skipped, so _key is the only field this loop
			// changes.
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
			// The new check starts with its constructor values, and _key keeps that value if the
			// save lacks it.
			var instance = new HeroCamouflageCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	
	public class ES3UserType_HeroCamouflageCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_HeroCamouflageCheck.Instance is read here, so that type must be constructed
		/// first.
		/// </summary>
		public ES3UserType_HeroCamouflageCheckArray() : base(typeof(HeroCamouflageCheck[]), ES3UserType_HeroCamouflageCheck.Instance)
		{
			Instance = this;
		}
	}
}
