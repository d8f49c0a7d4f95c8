/*
 * Serializes GamePlayEvent.EnterShopOption: the OpenKey string, a Vector3 CameraOffest and
 * _baseKey. Writing and reading use the same three names. On read, each stored name is routed to
 * its field and any other name is skipped.
 */
namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(
		"OpenKey", 
		"CameraOffest", 
		"_baseKey"
	)]
	public class ES3UserType_GamePlayEvent_EnterShopOption : ES3ObjectType {
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_EnterShopOption() : base(typeof(GamePlayEvent.EnterShopOption))
		{ 
			Instance = this; 
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.EnterShopOption)obj;
			
				writer.WriteProperty("OpenKey", instance.OpenKey, ES3Type_string.Instance);
				// CameraOffest goes through the built-in Vector3 serializer.
				writer.WriteProperty("CameraOffest", instance.CameraOffest, ES3Type_Vector3.Instance);
				writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.EnterShopOption)obj;
			// A field whose name is not in the data keeps its constructed value; for a new object
			// that means CameraOffest keeps whatever the constructor set.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "OpenKey":
						instance.OpenKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "CameraOffest":
						instance.CameraOffest = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// This creates the target that the two-argument ReadObject fills.
			var instance = new GamePlayEvent.EnterShopOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_EnterShopOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This takes EnterShopOption's serializer Instance as its element type, so that serializer
		/// must exist first.
		/// </summary>
		public ES3UserType_GamePlayEvent_EnterShopOptionArray() : base(typeof(GamePlayEvent.EnterShopOption[]), ES3UserType_GamePlayEvent_EnterShopOption.Instance)
		{
			Instance = this;
		}
	}
}
