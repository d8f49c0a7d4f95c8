/*
 * Saves and loads MOD.ItemProcessScheme.ItemProcessAttrCostData with Easy Save as two named
 * properties: ExtraAttr as an enum and Count as an int. WriteObject emits both in a fixed order.
 * The ReadObject overload that creates a new object passes it to the overload that fills an
 * existing one, so all decoding lives in one place.
 */
using ES3Internal;
using System;

namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"ExtraAttr", "Count"})]
	public class ES3UserType_MOD_ItemProcessAttrCostData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_ItemProcessAttrCostData() : base(typeof(MOD.ItemProcessScheme.ItemProcessAttrCostData)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.ItemProcessScheme.ItemProcessAttrCostData)obj;

			writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Type_enum.Instance);
			writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.ItemProcessScheme.ItemProcessAttrCostData)obj;
			// Properties are matched by name, so their order in the save does not matter, and a
			// property missing from the save leaves the field at its current value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ExtraAttr":
						instance.ExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "Count":
						instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// Unknown names are skipped, so saves that carry extra properties still load.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.ItemProcessScheme.ItemProcessAttrCostData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
