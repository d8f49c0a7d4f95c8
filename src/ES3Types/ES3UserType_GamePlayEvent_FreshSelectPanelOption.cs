/*
 * Maps GamePlayEvent.FreshSelectPanelOption to and from Easy Save 3 data holding two strings,
 * NodeKey and _baseKey. The write and read paths use the same property names, which also appear in
 * the ES3Properties attribute.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "NodeKey", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_FreshSelectPanelOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_FreshSelectPanelOption() : base(typeof(GamePlayEvent.FreshSelectPanelOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var saveData = (GamePlayEvent.FreshSelectPanelOption)obj;
			
			writer.WriteProperty("NodeKey", saveData.NodeKey, ES3Type_string.Instance);
			writer.WriteProperty("_baseKey", saveData._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var saveData = (GamePlayEvent.FreshSelectPanelOption)obj;
			// Renaming a case string stops older data from loading that field: the value would be
			// skipped and the field left as it was.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "NodeKey":
						saveData.NodeKey = reader.Read<System.String>(ES3Type_string.Instance);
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
			// Creates the option, then reuses the filling overload so both load paths assign
			// fields the same way.
			var saveData = new GamePlayEvent.FreshSelectPanelOption();
			ReadObject<T>(reader, saveData);
			return saveData;
		}
	}

	public class ES3UserType_GamePlayEvent_FreshSelectPanelOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reuses the element serializer's Instance, so the element type must be constructed first.
		/// </summary>
		public ES3UserType_GamePlayEvent_FreshSelectPanelOptionArray() : base(typeof(GamePlayEvent.FreshSelectPanelOption[]), ES3UserType_GamePlayEvent_FreshSelectPanelOption.Instance)
		{
			Instance = this;
		}
	}
}
