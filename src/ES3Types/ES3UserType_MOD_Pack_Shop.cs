/*
 * Converts a MOD_Pack_Shop to and from Easy Save 3 data as sixteen named properties. Plain values
 * use the built-in string, int, bool and float serializers, nested objects use the shared Instance
 * of their own user types, and lists get a serializer from the type manager. WriteObject emits
 * properties in the attribute's order, while ReadObject matches them by name, so their order in
 * saved data does not matter. The array type wraps this element serializer, and its constructor
 * captures Instance, so the element class must be built first.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Types;

namespace ES3Types
{
	/// <summary>
	/// Preserve stops Unity's managed code stripping from removing this class in builds. The
	/// attribute lists the same sixteen names that WriteObject and ReadObject use, and all three
	/// must stay in step when a field is added.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"ShopKey","ShopRoleId","RoleImgPath","IsUseSceneRole","RoleImgReference","CanSell","ShopMoney","ShopItemData","OpenOpt","CloseOpt","TouchRoleCheck","TouchRoleOpt","ItemOptDatas","OverridePriceConfig","PriceSucOpt","PriceFailOpt"})]
	public class ES3UserType_MOD_Pack_Shop : ES3ObjectType
	{
		// Assigned only in the constructor. Until one instance has been built it stays null, and
		// the array type below would capture null.
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Pack_Shop() : base(typeof(MOD_Pack_Shop)){Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD_Pack_Shop)obj;
			
			writer.WriteProperty("ShopKey", instance.ShopKey, ES3Type_string.Instance);
			writer.WriteProperty("ShopRoleId", instance.ShopRoleId, ES3Type_int.Instance);
			writer.WriteProperty("RoleImgPath", instance.RoleImgPath, ES3Type_string.Instance);
			writer.WriteProperty("IsUseSceneRole", instance.IsUseSceneRole, ES3Type_bool.Instance);
			// The nested texture reference goes through
			// ES3UserType_TextureResourceReference.Instance, so that serializer must already be
			// constructed when a shop is written.
			writer.WriteProperty("RoleImgReference", instance.RoleImgReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("CanSell", instance.CanSell, ES3Type_bool.Instance);
			writer.WriteProperty("ShopMoney", instance.ShopMoney, ES3Type_float.Instance);
			// These lists have no fixed serializer instance, so the type manager resolves one per
			// closed generic type. OpenOpt, CloseOpt and TouchRoleOpt all share the
			// List<GamePlayEvent.BaseOption> serializer.
			writer.WriteProperty("ShopItemData", instance.ShopItemData, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ItemShopData>)));
			writer.WriteProperty("OpenOpt", instance.OpenOpt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("CloseOpt", instance.CloseOpt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("TouchRoleCheck", instance.TouchRoleCheck, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
			writer.WriteProperty("TouchRoleOpt", instance.TouchRoleOpt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("ItemOptDatas", instance.ItemOptDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ItemOptionData>)));
			writer.WriteProperty("OverridePriceConfig", instance.OverridePriceConfig, ES3Type_bool.Instance);
			// PriceSucOpt and PriceFailOpt share one ShopCheckOptonData serializer, so both are
			// stored in the same shape.
			writer.WriteProperty("PriceSucOpt", instance.PriceSucOpt, ES3UserType_ShopCheckOptonData.Instance);
			writer.WriteProperty("PriceFailOpt", instance.PriceFailOpt, ES3UserType_ShopCheckOptonData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD_Pack_Shop)obj;
			// Walks the property names found in the saved data. Each case reads that name's value,
			// and anything unmatched is skipped, so the reader always advances to the next name.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ShopKey":
						instance.ShopKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ShopRoleId":
						instance.ShopRoleId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "RoleImgPath":
						instance.RoleImgPath = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsUseSceneRole":
						instance.IsUseSceneRole = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RoleImgReference":	
						instance.RoleImgReference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "CanSell":
						instance.CanSell = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ShopMoney":
						instance.ShopMoney = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "ShopItemData":
						// List reads pass no serializer; the reader derives it from the generic
						// argument, matching what the type manager chose on write.
						instance.ShopItemData = reader.Read<System.Collections.Generic.List<ItemShopData>>();
						break;
					case "OpenOpt":
						instance.OpenOpt = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "CloseOpt":
						instance.CloseOpt = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "TouchRoleCheck":
						instance.TouchRoleCheck = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "TouchRoleOpt":
						instance.TouchRoleOpt = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "ItemOptDatas":
						instance.ItemOptDatas = reader.Read<System.Collections.Generic.List<ItemOptionData>>();
						break;
					case "OverridePriceConfig":
						instance.OverridePriceConfig = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "PriceSucOpt":	
						instance.PriceSucOpt = reader.Read<ShopCheckOptonData>(ES3UserType_ShopCheckOptonData.Instance);
						break;
					case "PriceFailOpt":	
						instance.PriceFailOpt = reader.Read<ShopCheckOptonData>(ES3UserType_ShopCheckOptonData.Instance);
						break;
					default:
						// An unrecognised name, such as a property from a differently laid-out
						// save, is skipped. No field is touched for it.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A fresh MOD_Pack_Shop from the parameterless constructor is filled through the
			// overload above. Any of the sixteen properties missing from the data keeps the
			// constructor's value.
			var instance = new MOD_Pack_Shop();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Pack_ShopArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes ES3UserType_MOD_Pack_Shop.Instance as it stands at this moment; a later
		/// assignment does not reach this array type.
		/// </summary>
		public ES3UserType_MOD_Pack_ShopArray() : base(typeof(MOD_Pack_Shop[]), ES3UserType_MOD_Pack_Shop.Instance)
		{
			Instance = this;
		}
	}
}
