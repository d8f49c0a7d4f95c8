/*
 * Serializes TextParserConfig.KeywordCommandBindData, a Key string plus a Searchs list of strings,
 * through Easy Save 3 by writing both properties and matching them back by name on read. An array
 * handler wraps the element handler.
 */
#pragma warning disable 414
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"Key", "Searchs"})]
	public  class ES3UserType_KeywordCommandBindData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_KeywordCommandBindData() : base(typeof(global::TextParserConfig.KeywordCommandBindData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::TextParserConfig.KeywordCommandBindData)obj;
			
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			// Searchs goes through the handler ES3TypeMgr maps to List<string>, fetched by type on
			// every write.
			writer.WriteProperty("Searchs", instance.Searchs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<string>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::TextParserConfig.KeywordCommandBindData)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Searchs":
						instance.Searchs = reader.Read<System.Collections.Generic.List<string>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Builds a new object with its parameterless constructor, then fills it through the
		// two-argument ReadObject. Any property missing from the data keeps the value the
		// constructor gave it.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::TextParserConfig.KeywordCommandBindData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_KeywordCommandBindDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_KeywordCommandBindData.Instance is read here, so the element handler's
		/// constructor has to run before this one or the base receives null.
		/// </summary>
		public ES3UserType_KeywordCommandBindDataArray() : base(typeof(global::TextParserConfig.KeywordCommandBindData[]), ES3UserType_KeywordCommandBindData.Instance)
		{
			Instance = this;
		}
	}
}
