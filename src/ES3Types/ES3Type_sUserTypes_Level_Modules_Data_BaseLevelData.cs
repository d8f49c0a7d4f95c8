/*
 * Registers Level.Modules.Data.BaseLevelData with Easy Save 3 even though it has no serialized
 * members. Writing emits nothing, and reading creates the object and skips whatever properties the
 * data holds.
 */
#pragma warning disable 414
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public  class ES3UserType_Level_Modules_Data_BaseLevelData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Level_Modules_Data_BaseLevelData() : base(typeof(global::Level.Modules.Data.BaseLevelData)){ Instance = this; priority = 1;}


		// The cast runs even though nothing is written, so passing an object of another type still
		// throws InvalidCastException.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::Level.Modules.Data.BaseLevelData)obj;
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::Level.Modules.Data.BaseLevelData)obj;
			// The switch has only a default case, so every stored property name is skipped and the
			// object is left as constructed.
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::Level.Modules.Data.BaseLevelData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Level_Modules_Data_BaseLevelDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Level_Modules_Data_BaseLevelDataArray() : base(typeof(global::Level.Modules.Data.BaseLevelData[]), ES3UserType_Level_Modules_Data_BaseLevelData.Instance)
		{
			Instance = this;
		}
	}
}
