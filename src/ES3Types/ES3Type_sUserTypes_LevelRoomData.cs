/*
 * Saves and restores LevelRoomData through Easy Save 3. It writes four fields, a bool IsBornRoom,
 * the strings ModuleKey and DataKey, and an int ActiveBranchId. On read, each name is mapped back
 * to its field, and a new instance is created when none is supplied.
 */
#pragma warning disable 414
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"IsBornRoom", "ModuleKey", "DataKey", "ActiveBranchId"})]
	public  class ES3UserType_LevelRoomData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_LevelRoomData() : base(typeof(global::LevelRoomData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::LevelRoomData)obj;
			
			writer.WriteProperty("IsBornRoom", instance.IsBornRoom, ES3Type_bool.Instance);
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			writer.WriteProperty("DataKey", instance.DataKey, ES3Type_string.Instance);
			// ActiveBranchId is stored through the int handler, so it round-trips as a 32-bit
			// value.
			writer.WriteProperty("ActiveBranchId", instance.ActiveBranchId, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LevelRoomData)obj;
			// Matching is by name. For example, data holding only DataKey and ActiveBranchId sets
			// those two fields, and IsBornRoom and ModuleKey keep the values they already had.
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsBornRoom":
						instance.IsBornRoom = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "DataKey":
						instance.DataKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ActiveBranchId":
						instance.ActiveBranchId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The new room comes from the parameterless constructor and is populated in place by
			// the overload above.
			var instance = new global::LevelRoomData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_LevelRoomDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_LevelRoomDataArray() : base(typeof(global::LevelRoomData[]), ES3UserType_LevelRoomData.Instance)
		{
			Instance = this;
		}
	}
}
