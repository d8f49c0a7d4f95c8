/*
 * Converts GamePlayEvent.Hall.ActiveMythicalItemPanel to and from Easy Save 3 properties, a bool
 * IsActive and a string _baseKey. WriteObject writes both by name, and ReadObject reads back any
 * of them present in the data, skipping names it does not know.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "IsActive", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_Hall_ActiveMythicalItemPanel : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Hall_ActiveMythicalItemPanel() : base(typeof(GamePlayEvent.Hall.ActiveMythicalItemPanel))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var saveData = (GamePlayEvent.Hall.ActiveMythicalItemPanel)obj;
			
			// Written through the built-in bool serializer and read back through the same one
			// below.
			writer.WriteProperty("IsActive", saveData.IsActive, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", saveData._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var saveData = (GamePlayEvent.Hall.ActiveMythicalItemPanel)obj;
			// Properties are handled in stored order, so IsActive and _baseKey can arrive in
			// either order.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsActive":
						saveData.IsActive = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
			// A missing IsActive in the data leaves the freshly constructed panel with its
			// constructor value.
			var saveData = new GamePlayEvent.Hall.ActiveMythicalItemPanel();
			ReadObject<T>(reader, saveData);
			return saveData;
		}
	}

	public class ES3UserType_GamePlayEvent_Hall_ActiveMythicalItemPanelArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on the element serializer having been constructed first so its Instance is not
		/// null.
		/// </summary>
		public ES3UserType_GamePlayEvent_Hall_ActiveMythicalItemPanelArray() : base(typeof(GamePlayEvent.Hall.ActiveMythicalItemPanel[]), ES3UserType_GamePlayEvent_Hall_ActiveMythicalItemPanel.Instance)
		{
			Instance = this;
		}
	}
}
