/*
 * Converts AddItemOption to and from ES3 data. It stores the target through the TargetData user
 * type, a single Id, an Ids list whose ES3Type is resolved by runtime type on write, and _baseKey.
 * ReadObject assigns each known property in stream order and skips the others.
 */
using System.Collections.Generic;
using ES3Internal;
using GamePlayEvent;
using GamePlayEvent.Drop;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties("Target_Role", "Id", "Ids", "_baseKey")]
	public class ES3UserType_GamePlayEvent_Drop_AddItemOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Drop_AddItemOption() : base(typeof(AddItemOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var option = (AddItemOption)obj;
			// Target_Role is saved here although the field is marked [NonSerialized] and lacks
			// [OdinSerialize]; this explicit call is what stores it for ES3.
			writer.WriteProperty("Target_Role", option.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("Id", option.Id, ES3Type_int.Instance);
			writer.WriteProperty("Ids", option.Ids, ES3TypeMgr.GetES3Type(typeof(List<int>)));
			writer.WriteProperty("_baseKey", option._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var option = (AddItemOption)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "Target_Role":
						option.Target_Role = reader.Read<TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Id":
						option.Id = reader.Read<int>(ES3Type_int.Instance);
						break;
					case "Ids":
						// Ids is read without an explicit ES3Type, so the reader picks one from
						// List<int>.
						option.Ids = reader.Read<List<int>>();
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
			// A new option starts with Target_Role = TargetData.Current, Id 0 and Ids null.
			var option = new AddItemOption();
			ReadObject<T>(reader, option);
			return option;
		}
	}

	public class ES3UserType_GamePlayEvent_Drop_AddItemOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Drop_AddItemOptionArray() : base(typeof(AddItemOption[]), ES3UserType_GamePlayEvent_Drop_AddItemOption.Instance)
		{
			Instance = this;
		}
	}
}
