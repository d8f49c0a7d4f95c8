/*
 * Serializes LifeStateRecord for Easy Save 3. RoleId is an int, LifeState and RecordType are
 * enums, IsHero is a bool and Key is a string. Each is written under its name and assigned back by
 * name on read.
 */
#pragma warning disable 414
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"RoleId", "LifeState", "IsHero", "RecordType", "Key"})]
	public  class ES3UserType_LifeStateRecord : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_LifeStateRecord() : base(typeof(global::LifeStateRecord)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::LifeStateRecord)obj;
			
			writer.WriteProperty("RoleId", instance.RoleId, ES3Type_int.Instance);
			// LifeState and RecordType share the generic ES3Type_enum handler. The enum type to
			// convert to comes from the generic argument on the read side.
			writer.WriteProperty("LifeState", instance.LifeState, ES3Type_enum.Instance);
			writer.WriteProperty("IsHero", instance.IsHero, ES3Type_bool.Instance);
			writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LifeStateRecord)obj;
			// Properties may arrive in any order. For example, a record holding only RoleId and
			// Key sets those two fields, and the other three keep their constructor values.
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RoleId":
						instance.RoleId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "LifeState":
						// Read<global::ELifeState> converts the stored enum value to ELifeState;
						// RecordType below does the same with EGameRecordType.
						instance.LifeState = reader.Read<global::ELifeState>(ES3Type_enum.Instance);
						break;
					case "IsHero":
						instance.IsHero = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RecordType":
						instance.RecordType = reader.Read<global::EGameRecordType>(ES3Type_enum.Instance);
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::LifeStateRecord();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_LifeStateRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Pass the element handler's Instance only after ES3UserType_LifeStateRecord has been
		/// constructed; before that the field is null.
		/// </summary>
		public ES3UserType_LifeStateRecordArray() : base(typeof(global::LifeStateRecord[]), ES3UserType_LifeStateRecord.Instance)
		{
			Instance = this;
		}
	}
}
