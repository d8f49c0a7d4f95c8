/*
 * Writes and reads AddMagicOption for ES3 as three properties: Target_Role through the TargetData
 * user type, Magic through the NameToId user type and _baseKey as a string. Any other property is
 * ignored on read.
 */
using GamePlayEvent;
using GamePlayEvent.Drop;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties("Target_Role", "Magic", "_baseKey")]
	public class ES3UserType_GamePlayEvent_Drop_AddMagicOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Drop_AddMagicOption() : base(typeof(AddMagicOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var option = (AddMagicOption)obj;
			writer.WriteProperty("Target_Role", option.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			// Magic uses ES3UserType_MOD_NameToId.Instance on both write and read, so the nested
			// format matches.
			writer.WriteProperty("Magic", option.Magic, ES3UserType_MOD_NameToId.Instance);
			writer.WriteProperty("_baseKey", option._baseKey, ES3Type_string.Instance);
		}

		/// <summary>
		/// Fills the given object in place; the cast throws InvalidCastException if an object of
		/// another type is passed.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var option = (AddMagicOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "Target_Role":
						option.Target_Role = reader.Read<TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Magic":
						option.Magic = reader.Read<NameToId>(ES3UserType_MOD_NameToId.Instance);
						break;
					case "_baseKey":
						option._baseKey = reader.Read<string>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A fresh option defaults Target_Role to TargetData.Current, and that value stays if
			// the data lacks the property.
			var option = new AddMagicOption();
			ReadObject<T>(reader, option);
			return option;
		}
	}

	public class ES3UserType_GamePlayEvent_Drop_AddMagicOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Drop_AddMagicOptionArray() : base(typeof(AddMagicOption[]), ES3UserType_GamePlayEvent_Drop_AddMagicOption.Instance)
		{
			Instance = this;
		}
	}
}
