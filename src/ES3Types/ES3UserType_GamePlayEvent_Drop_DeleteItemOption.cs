/*
 * Serializes GamePlayEvent.Drop.DeleteItemOption for Easy Save: a target role, a list of integer
 * ids, a clear flag and _baseKey. WriteObject writes each field under its own name. ReadObject
 * switches on each stored name to put the value back, and the parameterless overload builds a new
 * object first.
 */
namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(
		"Target_Role", 
		"IdList", 
		"IsClearId", 
		"_baseKey"
	)]
	public class ES3UserType_GamePlayEvent_Drop_DeleteItemOption : ES3ObjectType {
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Drop_DeleteItemOption() : base(typeof(GamePlayEvent.Drop.DeleteItemOption))
		{ 
			Instance = this; 
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Drop.DeleteItemOption)obj;
			
				writer.WriteProperty("Target_Role", instance.Target_Role, ES3Types.ES3UserType_GamePlayEvent_TargetData.Instance);
				// IdList has no dedicated serializer instance, so the serializer for List<int> is
				// looked up through ES3TypeMgr on every write.
				writer.WriteProperty("IdList", instance.IdList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
				writer.WriteProperty("IsClearId", instance.IsClearId, ES3Type_bool.Instance);
				writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Drop.DeleteItemOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3Types.ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "IdList":
						// The read passes no serializer; the reader works out List<int> from the
						// generic argument. If IdList is absent, the list the new object was built
						// with is kept.
						instance.IdList = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "IsClearId":
						instance.IsClearId = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skipping unknown names keeps the reader aligned on the next property.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Drop.DeleteItemOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Drop_DeleteItemOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This depends on DeleteItemOption's serializer having set its Instance before this runs.
		/// </summary>
		public ES3UserType_GamePlayEvent_Drop_DeleteItemOptionArray() : base(typeof(GamePlayEvent.Drop.DeleteItemOption[]), ES3UserType_GamePlayEvent_Drop_DeleteItemOption.Instance)
		{
			Instance = this;
		}
	}
}
