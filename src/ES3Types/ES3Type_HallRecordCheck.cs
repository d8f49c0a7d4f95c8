/*
 * Easy Save 3 converter for HallRecordCheck, which carries an element key, a world key, a record
 * type, a state, a float value and the backing field _key. Writing emits all six by name, and
 * reading sends each stored name to its member and skips unknown ones. The two enums share
 * ES3Type_enum; on the read side the target types are ERecordType and the nested
 * HallRecordCheck.EState.
 */
using GamePlayEvent.Record;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ElementKey", "WorldKey", "Type", "State", "Value", "_key")]
	public class ES3UserType_HallRecordCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_HallRecordCheck() : base(typeof(HallRecordCheck))
		{ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (HallRecordCheck)obj;
			writer.WriteProperty("ElementKey", instance.ElementKey, ES3Type_string.Instance);
			writer.WriteProperty("WorldKey", instance.WorldKey, ES3Type_string.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
			writer.WriteProperty("Value", instance.Value, ES3Type_float.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (HallRecordCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ElementKey":
						instance.ElementKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "WorldKey":
						instance.WorldKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<ERecordType>(ES3Type_enum.Instance);
						break;
					case "State":
						// EState is nested in HallRecordCheck, so it is named through the outer
						// class.
						instance.State = reader.Read<HallRecordCheck.EState>(ES3Type_enum.Instance);
						break;
					case "Value":
						instance.Value = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "_key":
						// Restoring _key also sets what the Key property returns, since Key reads
						// this field.
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new HallRecordCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_HallRecordCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Requires ES3UserType_HallRecordCheck to be constructed first.
		/// </summary>
		public ES3UserType_HallRecordCheckArray() : base(typeof(HallRecordCheck[]), ES3UserType_HallRecordCheck.Instance)
		{
			Instance = this;
		}
	}
}
