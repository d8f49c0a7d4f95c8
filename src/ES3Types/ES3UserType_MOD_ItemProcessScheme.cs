/*
 * Maps MOD.ItemProcessScheme to Easy Save data as seven named properties: two bools, an int, an
 * enum, a CheckSelectOperationData record and two lists of the nested cost types. WriteObject
 * writes each field in a fixed order. The filling ReadObject assigns each field whose name appears
 * in the save, and the creating ReadObject starts from a new MOD.ItemProcessScheme. The cost lists
 * go through list handlers from ES3TypeMgr, while the record uses its own user type.
 */
using ES3Internal;
using System;
using System.Collections.Generic;

namespace ES3Types {
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"CanMakeDirectly", "CheckSelectOperationData", "ExtraAttrCosts", "ItemCosta", "OriginCount", "EItemProcessType", "CanRemedy"})]
	public class ES3UserType_MOD_ItemProcessScheme : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_ItemProcessScheme() : base(typeof(MOD.ItemProcessScheme)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.ItemProcessScheme)obj;

			writer.WriteProperty("CanMakeDirectly", instance.CanMakeDirectly, ES3Type_bool.Instance);
			// The CheckSelectOperationData handler is taken from its static Instance when this
			// call runs, so that handler must be constructed first.
			writer.WriteProperty("CheckSelectOperationData", instance.CheckSelectOperationData, ES3UserType_CheckSelectOperationData.Instance);
			writer.WriteProperty("ExtraAttrCosts", instance.ExtraAttrCosts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ItemProcessScheme.ItemProcessAttrCostData>)));
			// The key ItemCosta must match the attribute list and the case label exactly. The
			// spelling is part of the saved data, so changing it breaks loading of existing saves.
			writer.WriteProperty("ItemCosta", instance.ItemCosta, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ItemProcessScheme.ItemProcessItemCostData>)));
			writer.WriteProperty("OriginCount", instance.OriginCount, ES3Type_int.Instance);
			// EItemProcessType is written with the shared enum handler, and the read side supplies
			// MOD.EItemProcessType as the target type.
			writer.WriteProperty("EItemProcessType", instance.EItemProcessType, ES3Type_enum.Instance);
			writer.WriteProperty("CanRemedy", instance.CanRemedy, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.ItemProcessScheme)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CanMakeDirectly":
						instance.CanMakeDirectly = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CheckSelectOperationData":
						instance.CheckSelectOperationData = reader.Read<CheckSelectOperationData>(ES3UserType_CheckSelectOperationData.Instance);
						break;
					case "ExtraAttrCosts":
						// Both cost lists are read by their generic list type, and the reader
						// finds the handler itself.
						instance.ExtraAttrCosts = reader.Read<System.Collections.Generic.List<MOD.ItemProcessScheme.ItemProcessAttrCostData>>();
						break;
					case "ItemCosta":
						instance.ItemCosta = reader.Read<System.Collections.Generic.List<MOD.ItemProcessScheme.ItemProcessItemCostData>>();
						break;
					case "OriginCount":
						instance.OriginCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "EItemProcessType":
						instance.EItemProcessType = reader.Read<MOD.EItemProcessType>(ES3Type_enum.Instance);
						break;
					case "CanRemedy":
						instance.CanRemedy = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					// Properties not named above are skipped, so a save with extra or retired
					// fields still fills the known ones.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// The new scheme keeps its constructor defaults for any property the save lacks.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.ItemProcessScheme();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
