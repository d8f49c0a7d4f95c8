/*
 * Saves and restores GamePlayEvent.Hall.EnterMainHall through Easy Save 3 as three named
 * properties: the string RoomKey, a GamePlayEvent.TargetData under Target_Node, and the string
 * _baseKey. WriteObject writes them in that order; ReadObject assigns each one found in the data
 * by name and skips the rest. New objects are built by the one-argument ReadObject and then filled
 * by the same loop.
 */
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "RoomKey", "Target_Node", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_Hall_EnterMainHall : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Hall_EnterMainHall() : base(typeof(GamePlayEvent.Hall.EnterMainHall))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var saveData = (GamePlayEvent.Hall.EnterMainHall)obj;
			
			writer.WriteProperty("RoomKey", saveData.RoomKey, ES3Type_string.Instance);
			// Target_Node goes through the TargetData user type, so its inner layout is decided by
			// that serializer, not here.
			writer.WriteProperty("Target_Node", saveData.Target_Node, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("_baseKey", saveData._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var saveData = (GamePlayEvent.Hall.EnterMainHall)obj;
			// Stored order is irrelevant because each property is dispatched by name.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RoomKey":
						saveData.RoomKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Target_Node":
						// Depends on the TargetData serializer's static Instance being set before
						// this read.
						saveData.Target_Node = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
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
			// Creates the entry object, then fills RoomKey, Target_Node and _baseKey from
			// whichever of them are stored.
			var saveData = new GamePlayEvent.Hall.EnterMainHall();
			ReadObject<T>(reader, saveData);
			return saveData;
		}
	}

	public class ES3UserType_GamePlayEvent_Hall_EnterMainHallArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element serializer's Instance at construction, so that serializer must be
		/// built first.
		/// </summary>
		public ES3UserType_GamePlayEvent_Hall_EnterMainHallArray() : base(typeof(GamePlayEvent.Hall.EnterMainHall[]), ES3UserType_GamePlayEvent_Hall_EnterMainHall.Instance)
		{
			Instance = this;
		}
	}
}
