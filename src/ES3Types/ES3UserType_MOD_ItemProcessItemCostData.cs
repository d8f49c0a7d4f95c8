/*
 * Serialises MOD.ItemProcessScheme.ItemProcessItemCostData with Easy Save as two int properties,
 * ItemId and Count. WriteObject writes them in that order. When loading, a new object is created
 * and then filled by the overload that matches saved names to fields, so a value in the save
 * overwrites the field only when its name appears.
 */
using ES3Internal;
using System;

namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"ItemId", "Count"})]
	public class ES3UserType_MOD_ItemProcessItemCostData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_ItemProcessItemCostData() : base(typeof(MOD.ItemProcessScheme.ItemProcessItemCostData)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.ItemProcessScheme.ItemProcessItemCostData)obj;

			writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
			writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.ItemProcessScheme.ItemProcessItemCostData)obj;
			// Saved properties are handled in the order they appear, not the order of the case
			// labels.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ItemId":
						instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Count":
						instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// Any unrecognised name is consumed by Skip, so the reader stays positioned
					// for the next property.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.ItemProcessScheme.ItemProcessItemCostData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
