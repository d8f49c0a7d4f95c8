/*
 * Handles Level.Modules.Data.LevelData_TownSend for Easy Save 3. It writes CanMoveRooms as a list
 * of strings and TimeMaxCount as an int, reads them back by name, and skips anything else. An
 * array handler builds on the element handler's static Instance.
 */
#pragma warning disable 414
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"CanMoveRooms", "TimeMaxCount"})]
	public  class ES3UserType_Level_Modules_Data_LevelData_TownSend : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Level_Modules_Data_LevelData_TownSend() : base(typeof(global::Level.Modules.Data.LevelData_TownSend)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::Level.Modules.Data.LevelData_TownSend)obj;
			
			// The list handler is fetched from ES3TypeMgr by type on each write, since there is no
			// static Instance for List<string>.
			writer.WriteProperty("CanMoveRooms", instance.CanMoveRooms, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<string>)));
			writer.WriteProperty("TimeMaxCount", instance.TimeMaxCount, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::Level.Modules.Data.LevelData_TownSend)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CanMoveRooms":
						// No handler is passed here, so the reader resolves the one for
						// List<String> itself. That is the same closed type written above.
						instance.CanMoveRooms = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "TimeMaxCount":
						instance.TimeMaxCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::Level.Modules.Data.LevelData_TownSend();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Level_Modules_Data_LevelData_TownSendArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element handler's Instance must already be set when this runs, so construct
		/// ES3UserType_Level_Modules_Data_LevelData_TownSend first.
		/// </summary>
		public ES3UserType_Level_Modules_Data_LevelData_TownSendArray() : base(typeof(global::Level.Modules.Data.LevelData_TownSend[]), ES3UserType_Level_Modules_Data_LevelData_TownSend.Instance)
		{
			Instance = this;
		}
	}
}
