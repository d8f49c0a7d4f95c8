/*
 * Serializes AddMythicalItem for ES3 as an Ids list, an Index int and _baseKey. It restores them
 * by name into a new or existing object and skips unknown properties.
 */
using System.Collections.Generic;
using ES3Internal;
using GamePlayEvent.Drop;

namespace ES3Types
{
	/// <summary>
	/// Preserve stops Unity's managed code stripping from removing this type, which nothing here
	/// constructs directly.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties("Ids", "Index", "_baseKey")]
	public class ES3UserType_GamePlayEvent_Drop_AddMythicalItem : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Drop_AddMythicalItem() : base(typeof(AddMythicalItem))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var option = (AddMythicalItem)obj;
			// Ids is looked up as List<int> through ES3TypeMgr on each write, the same lookup
			// AddItemOption uses.
			writer.WriteProperty("Ids", option.Ids, ES3TypeMgr.GetES3Type(typeof(List<int>)));
			writer.WriteProperty("Index", option.Index, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", option._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var option = (AddMythicalItem)obj;
			foreach (string propertyName in reader.Properties)
			{
				switch (propertyName)
				{
					case "Ids":
						option.Ids = reader.Read<List<int>>();
						break;
					case "Index":
						option.Index = reader.Read<int>(ES3Type_int.Instance);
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
			// Ids has no initializer, so data without an Ids property leaves it null; Index
			// likewise stays 0 if absent.
			var option = new AddMythicalItem();
			ReadObject<T>(reader, option);
			return option;
		}
	}

	public class ES3UserType_GamePlayEvent_Drop_AddMythicalItemArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Drop_AddMythicalItemArray() : base(typeof(AddMythicalItem[]), ES3UserType_GamePlayEvent_Drop_AddMythicalItem.Instance)
		{
			Instance = this;
		}
	}
}
