/*
 * Stores GamePlayEvent.Drop.RandomDeleteItemOption as three named properties: a target role and
 * two strings, Tag and _baseKey. Writing and reading go through the same names. The read side
 * handles properties in whatever order they arrive and ignores names it does not know.
 */
namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(
		"Target_Role", 
		"Tag", 
		"_baseKey"
	)]
	public class ES3UserType_GamePlayEvent_Drop_RandomDeleteItemOption : ES3ObjectType {
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Drop_RandomDeleteItemOption() : base(typeof(GamePlayEvent.Drop.RandomDeleteItemOption))
		{ 
			Instance = this; 
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Drop.RandomDeleteItemOption)obj;
			
				writer.WriteProperty("Target_Role", instance.Target_Role, ES3Types.ES3UserType_GamePlayEvent_TargetData.Instance);
				// Tag and _baseKey share the string serializer, but each is kept under its own
				// name, so the two are never confused on read.
				writer.WriteProperty("Tag", instance.Tag, ES3Type_string.Instance);
				writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Drop.RandomDeleteItemOption)obj;
			// The loop covers only the stored names. A field with no entry keeps the value it had
			// when the object was built.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3Types.ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Tag":
						instance.Tag = reader.Read<System.String>(ES3Type_string.Instance);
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
			// A new object is made here, so the type needs a parameterless constructor.
			var instance = new GamePlayEvent.Drop.RandomDeleteItemOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Drop_RandomDeleteItemOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This takes the element serializer's Instance when constructed, so the element type must
		/// be set up first.
		/// </summary>
		public ES3UserType_GamePlayEvent_Drop_RandomDeleteItemOptionArray() : base(typeof(GamePlayEvent.Drop.RandomDeleteItemOption[]), ES3UserType_GamePlayEvent_Drop_RandomDeleteItemOption.Instance)
		{
			Instance = this;
		}
	}
}
