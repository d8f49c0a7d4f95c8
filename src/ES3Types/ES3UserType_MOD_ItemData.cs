/*
 * Saves and loads MOD.ItemData, the largest record here, as 27 named properties, and hands nested
 * parts to other serializers in this set. The affix lists hold MOD.ItemAffixData, ConfigData holds
 * MOD.ItemInfoData, and Disassemble goes through the ItemDisassembleData serializer's Instance.
 * Localization, texture, equipment and throw data go through further user-type serializers.
 * WriteObject writes every member in declaration order, and ReadObject<T> assigns each stored name
 * back to its member and skips unknown ones. Each nested serializer is read from its static
 * Instance at call time.
 */
using System;
using ES3Types;
using UnityEngine;


namespace ES3Types
{
	/// <summary>
	/// The attribute's 27 names match the members written and read below. A member added to
	/// MOD.ItemData is not saved until it gets a WriteProperty call and a case in ReadObject.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"IconPath","ItemId","UniqueKey","ItemName","ItemDes","ItemEffectDes","IconPathReference","Price","ChargingCount","ReplaceChargingConfig","AutoDestruct","Disassemble","IsCantDisboard","DesignTag","TagList","ItemAttrValue","MythicalId","ItemType","ItemStaticAffixList","ItemDynamicAffixList","IsBindCharacter","ConfigData","EquipmentConfigData","ThrowConfigData","GetItemOpts","EndingOpts","EditorSheetKey"})]
	public class ES3UserType_MOD_ItemData : ES3ObjectType
	{
		// The constructor sets this field, and the array type below reads it.
		public static ES3Type Instance;

		public ES3UserType_MOD_ItemData() : base(typeof(MOD.ItemData))
		{ Instance = this; priority = 1;}


		// Writes each member under its own name. ItemStaticAffixList and ItemDynamicAffixList both
		// use the List<MOD.ItemAffixData> serializer, so in the data they differ only by property
		// name.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// The cast throws InvalidCastException if obj is not a MOD.ItemData, and it does so
			// before anything is written.
			var instance = (MOD.ItemData)obj;
			
			// IconPath
			writer.WriteProperty("IconPath", instance.IconPath, ES3Type_string.Instance);
			
			// ItemId
			writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
			
			// UniqueKey
			writer.WriteProperty("UniqueKey", instance.UniqueKey, ES3Type_string.Instance);
			
			// ItemName
			writer.WriteProperty("ItemName", instance.ItemName, ES3UserType_LocalizationItemKeyData.Instance);
			
			// ItemDes
			writer.WriteProperty("ItemDes", instance.ItemDes, ES3UserType_LocalizationItemKeyData.Instance);
			
			// ItemEffectDes
			writer.WriteProperty("ItemEffectDes", instance.ItemEffectDes, ES3UserType_LocalizationItemKeyData.Instance);
			
			// IconPathReference
			writer.WriteProperty("IconPathReference", instance.IconPathReference, ES3UserType_TextureResourceReference.Instance);
			
			// Price
			writer.WriteProperty("Price", instance.Price, ES3Type_int.Instance);
			
			// ChargingCount
			writer.WriteProperty("ChargingCount", instance.ChargingCount, ES3Type_int.Instance);
			
		
			// ReplaceChargingConfig
			writer.WriteProperty("ReplaceChargingConfig", instance.ReplaceChargingConfig, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ReplaceChargingConfigData>)));
			
			// AutoDestruct
			writer.WriteProperty("AutoDestruct", instance.AutoDestruct, ES3Type_bool.Instance);
			
			// Disassemble
			writer.WriteProperty("Disassemble", instance.Disassemble, ES3UserType_MOD_ItemDisassembleData.Instance);
			
			// IsCantDisboard
			writer.WriteProperty("IsCantDisboard", instance.IsCantDisboard, ES3Type_bool.Instance);
			
			// DesignTag
			writer.WriteProperty("DesignTag", instance.DesignTag, ES3Type_enum.Instance);
			
		
			// TagList
			writer.WriteProperty("TagList", instance.TagList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			
		
			// ItemAttrValue
			writer.WriteProperty("ItemAttrValue", instance.ItemAttrValue, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<EItemAttr>)));
			
			// MythicalId
			writer.WriteProperty("MythicalId", instance.MythicalId, ES3Type_int.Instance);
			
			// ItemType
			writer.WriteProperty("ItemType", instance.ItemType, ES3Type_enum.Instance);
			
		
			// ItemStaticAffixList
			writer.WriteProperty("ItemStaticAffixList", instance.ItemStaticAffixList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ItemAffixData>)));
			
		
			// ItemDynamicAffixList
			writer.WriteProperty("ItemDynamicAffixList", instance.ItemDynamicAffixList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ItemAffixData>)));
			
			// IsBindCharacter
			writer.WriteProperty("IsBindCharacter", instance.IsBindCharacter, ES3Type_bool.Instance);
			
		
			// ConfigData
			writer.WriteProperty("ConfigData", instance.ConfigData, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ItemInfoData>)));
			
			// EquipmentConfigData
			writer.WriteProperty("EquipmentConfigData", instance.EquipmentConfigData, ES3UserType_MOD_BaseEquipmentConfigData.Instance);
			
			// ThrowConfigData
			writer.WriteProperty("ThrowConfigData", instance.ThrowConfigData, ES3UserType_MOD_ThrowItemInfoData.Instance);
			
		
			// GetItemOpts
			writer.WriteProperty("GetItemOpts", instance.GetItemOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.Item_CheckOption>)));
			
		
			// EndingOpts
			writer.WriteProperty("EndingOpts", instance.EndingOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseModuleEndingOption>)));
			
			// EditorSheetKey
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.ItemData)obj;
			// Iterates the names present in the stored data, not the 27 declared ones. For
			// example, data holding only ItemId and Price sets those two members and leaves the
			// other 25 at the values of the instance passed in.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IconPath":
						instance.IconPath = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ItemId":
						instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "UniqueKey":
						instance.UniqueKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// The three text members share one serializer,
					// ES3UserType_LocalizationItemKeyData, and differ only by their stored names.
					case "ItemName":
						instance.ItemName = reader.Read<LocalizationItemKeyData>(ES3UserType_LocalizationItemKeyData.Instance);
						break;
					case "ItemDes":
						instance.ItemDes = reader.Read<LocalizationItemKeyData>(ES3UserType_LocalizationItemKeyData.Instance);
						break;
					case "ItemEffectDes":
						instance.ItemEffectDes = reader.Read<LocalizationItemKeyData>(ES3UserType_LocalizationItemKeyData.Instance);
						break;
					case "IconPathReference":
						instance.IconPathReference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "Price":
						instance.Price = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ChargingCount":
						instance.ChargingCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ReplaceChargingConfig":
						// Read without a serializer argument, so the reader resolves the
						// serializer for List<MOD.ReplaceChargingConfigData>, just as the writer
						// fetched it from the type manager.
						instance.ReplaceChargingConfig = reader.Read<System.Collections.Generic.List<MOD.ReplaceChargingConfigData>>();
						break;
					case "AutoDestruct":
						instance.AutoDestruct = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Disassemble":
						instance.Disassemble = reader.Read<MOD.ItemDisassembleData>(ES3UserType_MOD_ItemDisassembleData.Instance);
						break;
					case "IsCantDisboard":
						instance.IsCantDisboard = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DesignTag":
						// DesignTag is an enum nested in MOD.ItemData itself and is read through
						// the shared enum serializer.
						instance.DesignTag = reader.Read<MOD.ItemData.EItemDesignTag>(ES3Type_enum.Instance);
						break;
					case "TagList":
						instance.TagList = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "ItemAttrValue":
						instance.ItemAttrValue = reader.Read<System.Collections.Generic.List<EItemAttr>>();
						break;
					case "MythicalId":
						instance.MythicalId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ItemType":
						instance.ItemType = reader.Read<MOD.EItemType>(ES3Type_enum.Instance);
						break;
					// Static and dynamic affixes are stored under separate names, so a record
					// holding only ItemDynamicAffixList leaves ItemStaticAffixList as it was.
					case "ItemStaticAffixList":
						instance.ItemStaticAffixList = reader.Read<System.Collections.Generic.List<MOD.ItemAffixData>>();
						break;
					case "ItemDynamicAffixList":
						instance.ItemDynamicAffixList = reader.Read<System.Collections.Generic.List<MOD.ItemAffixData>>();
						break;
					case "IsBindCharacter":
						instance.IsBindCharacter = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ConfigData":
						// ConfigData's elements are MOD.ItemInfoData, the record handled by
						// ES3UserType_MOD_ItemInfoData.
						instance.ConfigData = reader.Read<System.Collections.Generic.List<MOD.ItemInfoData>>();
						break;
					case "EquipmentConfigData":
						instance.EquipmentConfigData = reader.Read<MOD.BaseEquipmentConfigData>(ES3UserType_MOD_BaseEquipmentConfigData.Instance);
						break;
					case "ThrowConfigData":
						instance.ThrowConfigData = reader.Read<MOD.ThrowItemInfoData>(ES3UserType_MOD_ThrowItemInfoData.Instance);
						break;
					case "GetItemOpts":
						instance.GetItemOpts = reader.Read<System.Collections.Generic.List<MOD.Item_CheckOption>>();
						break;
					case "EndingOpts":
						instance.EndingOpts = reader.Read<System.Collections.Generic.List<BaseModuleEndingOption>>();
						break;
					case "EditorSheetKey":
						instance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Names outside the 27 cases are skipped, so reading moves on past their
					// values to the next stored property. If a case is removed here, that member's
					// saved value is skipped rather than loaded.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The parameterless constructor's values become the defaults for any property absent
			// from the stored data.
			var instance = new MOD.ItemData();
			ReadObject<T>(reader, instance);
			return instance;
		}

	}


	public class ES3UserType_MOD_ItemDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Wraps the element serializer for MOD.ItemData[]. ES3UserType_MOD_ItemData.Instance is
		/// read when this constructor runs, so it is null if the element serializer has not been
		/// built yet.
		/// </summary>
		public ES3UserType_MOD_ItemDataArray() : base(typeof(MOD.ItemData[]), ES3UserType_MOD_ItemData.Instance)
		{
			Instance = this;
		}
	}
}
