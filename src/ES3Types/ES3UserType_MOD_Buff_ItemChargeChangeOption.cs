/*
 * Serializes Buff_ItemChargeChangeOption as eight named properties: target type and target data,
 * an item id, a calculation enum with an int value, two flags and a source key. WriteObject and
 * the ES3Properties list name the same eight fields in the same order. Reading fills a fresh or
 * given object one named property at a time. Fields can arrive in any order, and names this class
 * does not read are passed over.
 */
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"TargetType","TargetAddData","ItemId","CalculateType","Value","ChangeEquipItem","EnableReplaceConfig","SourceKey"})]
	public class ES3UserType_MOD_Buff_ItemChargeChangeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_ItemChargeChangeOption() : base(typeof(MOD.Buff_ItemChargeChangeOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_ItemChargeChangeOption)obj;
			
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			// The nested target data is written through its own serializer, so its fields are
			// stored inside this property rather than beside it.
			writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
			writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
			writer.WriteProperty("CalculateType", instance.CalculateType, ES3Type_enum.Instance);
			writer.WriteProperty("Value", instance.Value, ES3Type_int.Instance);
			writer.WriteProperty("ChangeEquipItem", instance.ChangeEquipItem, ES3Type_bool.Instance);
			writer.WriteProperty("EnableReplaceConfig", instance.EnableReplaceConfig, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_ItemChargeChangeOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TargetType":
						instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
						break;
					case "TargetAddData":
						instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
						break;
					case "ItemId":
						instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CalculateType":
						// CalculateType and Value are read independently. A save holding Value but
						// no CalculateType keeps the constructor's calculation type alongside the
						// loaded number.
						instance.CalculateType = reader.Read<MOD.ECalculationType>(ES3Type_enum.Instance);
						break;
					case "Value":
						instance.Value = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ChangeEquipItem":
						instance.ChangeEquipItem = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "EnableReplaceConfig":
						instance.EnableReplaceConfig = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// This builds the object with its parameterless constructor and then delegates to the
			// filling overload, so both read paths share one switch.
			var instance = new MOD.Buff_ItemChargeChangeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_ItemChargeChangeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is captured here, so it has to be constructed before
		/// this array type.
		/// </summary>
		public ES3UserType_MOD_Buff_ItemChargeChangeOptionArray() : base(typeof(MOD.Buff_ItemChargeChangeOption[]), ES3UserType_MOD_Buff_ItemChargeChangeOption.Instance)
		{
			Instance = this;
		}
	}
}
