/*
 * Saves and loads GamePlayEvent.Drop.ChangeItemChargeOption objects by writing five named
 * properties and reading them back by name. The constructor stores itself in the static Instance
 * field, and the array type below and other serializers use that field to reach it. The
 * parameterless ReadObject creates a blank object and hands it to the two-argument ReadObject,
 * which fills it field by field.
 */
namespace ES3Types {
	/// <summary>
	/// Preserve keeps Unity's code stripping from removing this class; it may only be created by
	/// reflection.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(
		"Target_Role", 
		"Id", 
		"AddChange", 
		"SetChange", 
		"_baseKey"
	)]
	public class ES3UserType_GamePlayEvent_Drop_ChangeItemChargeOption : ES3ObjectType {
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Drop_ChangeItemChargeOption() : base(typeof(GamePlayEvent.Drop.ChangeItemChargeOption))
		{ 
			Instance = this; 
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Drop.ChangeItemChargeOption)obj;
			
				// Target_Role is nested through the shared TargetData serializer instance, not
				// through a type lookup.
				writer.WriteProperty("Target_Role", instance.Target_Role, ES3Types.ES3UserType_GamePlayEvent_TargetData.Instance);
				writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
				writer.WriteProperty("AddChange", instance.AddChange, ES3Type_int.Instance);
				writer.WriteProperty("SetChange", instance.SetChange, ES3Type_int.Instance);
				writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Drop.ChangeItemChargeOption)obj;
			// Properties are matched in the order the stream holds them, so the write order above
			// does not matter. A name missing from the data leaves that field as it was.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3Types.ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "AddChange":
						instance.AddChange = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SetChange":
						instance.SetChange = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// An unrecognised name is skipped, so data that carries extra properties
						// still loads the known ones.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Drop.ChangeItemChargeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Drop_ChangeItemChargeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is read when this constructor runs. It is null unless
		/// that serializer has already been constructed.
		/// </summary>
		public ES3UserType_GamePlayEvent_Drop_ChangeItemChargeOptionArray() : base(typeof(GamePlayEvent.Drop.ChangeItemChargeOption[]), ES3UserType_GamePlayEvent_Drop_ChangeItemChargeOption.Instance)
		{
			Instance = this;
		}
	}
}
