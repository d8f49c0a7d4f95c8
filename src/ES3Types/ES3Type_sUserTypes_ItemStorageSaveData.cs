/*
 * Saves and loads ItemStorageSaveData with Easy Save 3. WriteObject emits SaveNodeKey as a string
 * and StorageItems as a list of MOD_Dynamic_Item, and ReadObject matches stored property names
 * back onto those fields. The array type reuses the element handler held in the static Instance,
 * so the element type must be constructed first.
 */
#pragma warning disable 414
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"SaveNodeKey", "StorageItems"})]
	public  class ES3UserType_ItemStorageSaveData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ItemStorageSaveData() : base(typeof(global::ItemStorageSaveData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::ItemStorageSaveData)obj;
			
			writer.WriteProperty("SaveNodeKey", instance.SaveNodeKey, ES3Type_string.Instance);
			// The list handler is looked up through ES3TypeMgr by the list's type each time,
			// because no static Instance exists for a generic list of MOD_Dynamic_Item.
			writer.WriteProperty("StorageItems", instance.StorageItems, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Dynamic_Item>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::ItemStorageSaveData)obj;
			// Properties are matched by name, so their stored order does not matter. A name with
			// no case here is skipped, and fields absent from the data keep their current values.
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SaveNodeKey":
						instance.SaveNodeKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "StorageItems":
						instance.StorageItems = reader.Read<System.Collections.Generic.List<global::MOD_Dynamic_Item>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::ItemStorageSaveData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ItemStorageSaveDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemStorageSaveDataArray() : base(typeof(global::ItemStorageSaveData[]), ES3UserType_ItemStorageSaveData.Instance)
		{
			Instance = this;
		}
	}
}
