/*
 * Registers ItemEvent.BaseItemCheck with Easy Save 3 without persisting any of its members: the
 * property list is empty, writing emits nothing, and reading skips every stored property. A loaded
 * object therefore carries only what its parameterless constructor sets. The array class lets
 * BaseItemCheck[] be saved through the same element serializer.
 */
using ES3Types;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute()]
	public class ES3UserType_ItemEvent_BaseItemCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ItemEvent_BaseItemCheck() : base(typeof(ItemEvent.BaseItemCheck)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ItemEvent.BaseItemCheck)obj;
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ItemEvent.BaseItemCheck)obj;
			// Skipping each property keeps the reader positioned past this object's data, although
			// nothing is assigned.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ItemEvent.BaseItemCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_ItemEvent_BaseItemCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemEvent_BaseItemCheckArray() : base(typeof(ItemEvent.BaseItemCheck[]), ES3UserType_ItemEvent_BaseItemCheck.Instance)
		{
			Instance = this;
		}
	}
}
