/*
 * Saves and loads GamePlayEvent.ExploreOpenAVGOption objects through Easy Save 3 as named
 * properties. WriteObject emits five properties, each with a fixed serializer, and ReadObject
 * fills an object by matching the names it reads back. The creating ReadObject overload builds a
 * fresh option and hands it to the filling overload, so both load paths share one switch. The
 * array type reuses the element serializer's static Instance.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "RoomCover", "YAxisOffet", "CoverTitle", "Opts", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_ExploreOpenAVGOption : ES3ObjectType
	{
		// Set by the constructor and read by the array type, so it stays null until this
		// serializer has been built.
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_ExploreOpenAVGOption() : base(typeof(GamePlayEvent.ExploreOpenAVGOption))
		{
			// Each construction overwrites the static, so the most recently built instance is the
			// one other serializers pick up.
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var saveData = (GamePlayEvent.ExploreOpenAVGOption)obj;
			
			writer.WriteProperty("RoomCover", saveData.RoomCover, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("YAxisOffet", saveData.YAxisOffet, ES3Type_float.Instance);
			writer.WriteProperty("CoverTitle", saveData.CoverTitle, ES3UserType_LocalizationKeyData.Instance);
			// The list serializer is looked up from the type manager on every write instead of
			// being held in a field.
			writer.WriteProperty("Opts", saveData.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", saveData._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var saveData = (GamePlayEvent.ExploreOpenAVGOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RoomCover":
						saveData.RoomCover = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "YAxisOffet":
						saveData.YAxisOffet = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "CoverTitle":
						saveData.CoverTitle = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Opts":
						// No serializer is passed here, so the reader resolves the
						// List<BaseOption> type itself.
						saveData.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "_baseKey":
						saveData._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var saveData = new GamePlayEvent.ExploreOpenAVGOption();
			ReadObject<T>(reader, saveData);
			return saveData;
		}
	}

	public class ES3UserType_GamePlayEvent_ExploreOpenAVGOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_ExploreOpenAVGOptionArray() : base(typeof(GamePlayEvent.ExploreOpenAVGOption[]), ES3UserType_GamePlayEvent_ExploreOpenAVGOption.Instance)
		{
			Instance = this;
		}
	}
}
