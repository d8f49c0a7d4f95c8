/*
 * Persists Buff_ItemChargingCheck as an item id, an equip flag, a count and a comparison enum.
 * Writing and reading are keyed on the same four string names. Renaming a key on one side only
 * would make the reader skip that value and leave the field at its default.
 */
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"ItemId","CheckEquipItem","CharingCount","CompareType"})]
	public class ES3UserType_MOD_Buff_ItemChargingCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_ItemChargingCheck() : base(typeof(MOD.Buff_ItemChargingCheck)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_ItemChargingCheck)obj;
			
			writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
			writer.WriteProperty("CheckEquipItem", instance.CheckEquipItem, ES3Type_bool.Instance);
			// The key CharingCount must stay identical to the read case below, since saves hold
			// the value under this exact name.
			writer.WriteProperty("CharingCount", instance.CharingCount, ES3Type_int.Instance);
			writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_ItemChargingCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ItemId":
						instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CheckEquipItem":
						instance.CheckEquipItem = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CharingCount":
						instance.CharingCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CompareType":
						// CompareType comes back as the ECompareType enum named by the generic
						// argument.
						instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_ItemChargingCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_ItemChargingCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The base array type handles arrays of the check element by element, using the serializer
		/// above.
		/// </summary>
		public ES3UserType_MOD_Buff_ItemChargingCheckArray() : base(typeof(MOD.Buff_ItemChargingCheck[]), ES3UserType_MOD_Buff_ItemChargingCheck.Instance)
		{
			Instance = this;
		}
	}
}
