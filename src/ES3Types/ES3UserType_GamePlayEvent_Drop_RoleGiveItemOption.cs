/*
 * Serializes GamePlayEvent.Drop.RoleGiveItemOption: two TargetData roles, an item list and
 * _baseKey. WriteObject sends each field to the serializer for its type. ReadObject maps each
 * stored name back to its field, and the parameterless ReadObject wraps that with a new object.
 */
namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(
		"Self_Role", 
		"Target_Role", 
		"ItemList", 
		"_baseKey"
	)]
	public class ES3UserType_GamePlayEvent_Drop_RoleGiveItemOption : ES3ObjectType {
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Drop_RoleGiveItemOption() : base(typeof(GamePlayEvent.Drop.RoleGiveItemOption))
		{ 
			Instance = this; 
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Drop.RoleGiveItemOption)obj;
			
				// Self_Role and Target_Role use the same TargetData serializer; only the property
				// names tell them apart in the data.
				writer.WriteProperty("Self_Role", instance.Self_Role, ES3Types.ES3UserType_GamePlayEvent_TargetData.Instance);
				writer.WriteProperty("Target_Role", instance.Target_Role, ES3Types.ES3UserType_GamePlayEvent_TargetData.Instance);
				// ItemList is written through the MOD_NameToIdList user type, so its format
				// follows that serializer.
				writer.WriteProperty("ItemList", instance.ItemList, ES3Types.ES3UserType_MOD_NameToIdList.Instance);
				writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Drop.RoleGiveItemOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Self_Role":
						instance.Self_Role = reader.Read<GamePlayEvent.TargetData>(ES3Types.ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3Types.ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "ItemList":
						// The generic argument MOD.NameToIdList must match the type the write side
						// used, or the read cast will not fit.
						instance.ItemList = reader.Read<MOD.NameToIdList>(ES3Types.ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unknown names are consumed and ignored, not treated as errors.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Drop.RoleGiveItemOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Drop_RoleGiveItemOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element Instance passed to the base is null if RoleGiveItemOption's serializer has
		/// not yet been constructed.
		/// </summary>
		public ES3UserType_GamePlayEvent_Drop_RoleGiveItemOptionArray() : base(typeof(GamePlayEvent.Drop.RoleGiveItemOption[]), ES3UserType_GamePlayEvent_Drop_RoleGiveItemOption.Instance)
		{
			Instance = this;
		}
	}
}
