/*
 * Saves and restores GamePlayEvent.Drop.StorageOption: a flag, a list of BaseBranchCheck entry
 * checks, an ItemStorageData payload and _baseKey. Each field is written under its own name and
 * read back by a switch on that name. The parameterless ReadObject creates the object that the
 * two-argument form then fills.
 */
namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(
		"IsCloseAutoCheck", 
		"EnterChecks", 
		"Data", 
		"_baseKey"
	)]
	public class ES3UserType_GamePlayEvent_Drop_StorageOption : ES3ObjectType {
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Drop_StorageOption() : base(typeof(GamePlayEvent.Drop.StorageOption))
		{ 
			Instance = this; 
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Drop.StorageOption)obj;
			
				writer.WriteProperty("IsCloseAutoCheck", instance.IsCloseAutoCheck, ES3Type_bool.Instance);
				// The List<BaseBranchCheck> serializer is looked up through ES3TypeMgr at write
				// time, not held as a static instance.
				writer.WriteProperty("EnterChecks", instance.EnterChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
				writer.WriteProperty("Data", instance.Data, ES3Types.ES3UserType_ItemStorageData.Instance);
				writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Drop.StorageOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsCloseAutoCheck":
						instance.IsCloseAutoCheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "EnterChecks":
						// The reader works out the list's serializer from the generic argument,
						// matching the lookup used on write.
						instance.EnterChecks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "Data":
						// Data goes through the ItemStorageData user type, so its inner fields
						// follow that serializer's property names.
						instance.Data = reader.Read<ItemStorageData>(ES3Types.ES3UserType_ItemStorageData.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						// Skipping unknown names leaves the other fields intact.
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Drop.StorageOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Drop_StorageOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer must already be constructed, since its static Instance is read
		/// here.
		/// </summary>
		public ES3UserType_GamePlayEvent_Drop_StorageOptionArray() : base(typeof(GamePlayEvent.Drop.StorageOption[]), ES3UserType_GamePlayEvent_Drop_StorageOption.Instance)
		{
			Instance = this;
		}
	}
}
