/*
 * Provides the Easy Save 3 mapping for GamePlayEvent.Hall.AddAndReduceMythologicalItem, whose only
 * persisted field is the string _baseKey. The object is written as that single named property and
 * rebuilt by creating a new instance and filling it from the stored names.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "_baseKey" })]
	public class ES3UserType_GamePlayEvent_Hall_AddAndReduceMythologicalItem : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Hall_AddAndReduceMythologicalItem() : base(typeof(GamePlayEvent.Hall.AddAndReduceMythologicalItem))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var saveData = (GamePlayEvent.Hall.AddAndReduceMythologicalItem)obj;
			
			writer.WriteProperty("_baseKey", saveData._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var saveData = (GamePlayEvent.Hall.AddAndReduceMythologicalItem)obj;
			// Unrecognised names are skipped rather than rejected, so data carrying additional
			// properties still loads.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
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
			// New instance first, then the shared filling loop assigns _baseKey when present.
			var saveData = new GamePlayEvent.Hall.AddAndReduceMythologicalItem();
			ReadObject<T>(reader, saveData);
			return saveData;
		}
	}

	public class ES3UserType_GamePlayEvent_Hall_AddAndReduceMythologicalItemArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built from the element Instance; if the element serializer is not yet constructed, this
		/// receives null.
		/// </summary>
		public ES3UserType_GamePlayEvent_Hall_AddAndReduceMythologicalItemArray() : base(typeof(GamePlayEvent.Hall.AddAndReduceMythologicalItem[]), ES3UserType_GamePlayEvent_Hall_AddAndReduceMythologicalItem.Instance)
		{
			Instance = this;
		}
	}
}
