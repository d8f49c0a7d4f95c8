/*
 * Reads and writes Initiative_ItemChargeChangeOption for Easy Save 3 as named entries. WriteObject
 * sends each value to a matching handler, and the private _baseKey is written by reflection.
 * ReadObject loops over the names in the stored data, sets each recognised field, and skips the
 * rest. A blank instance is created first whenever no target object is supplied. The array type
 * reuses the element handler.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// The saved fields are the item id list, an all-equips flag, two int counts and the inherited
	/// _baseKey.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ItemIds", "ChangeAllEquips", "ChangeCount", "ChargeLimit", "_baseKey")]
	public class ES3UserType_Initiative_ItemChargeChangeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Initiative_ItemChargeChangeOption() : base(typeof(Initiative_ItemChargeChangeOption)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (Initiative_ItemChargeChangeOption)obj;
			
			writer.WriteProperty("ItemIds", instance.ItemIds, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("ChangeAllEquips", instance.ChangeAllEquips, ES3Type_bool.Instance);
			// ChangeCount and ChargeLimit are both written as int; the read cases use ES3Type_int
			// as well, so a change of field type must be made on both sides.
			writer.WriteProperty("ChangeCount", instance.ChangeCount, ES3Type_int.Instance);
			writer.WriteProperty("ChargeLimit", instance.ChargeLimit, ES3Type_int.Instance);
			writer.WritePrivateField("_baseKey", instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (Initiative_ItemChargeChangeOption)obj;
			// For example, stored data holding only ItemIds and ChargeLimit updates those two, and
			// ChangeAllEquips, ChangeCount and _baseKey keep their prior values.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ItemIds":
						instance.ItemIds = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "ChangeAllEquips":
						instance.ChangeAllEquips = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ChangeCount":
						instance.ChangeCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ChargeLimit":
						instance.ChargeLimit = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						// _baseKey is private, so it is assigned by name rather than through a
						// member access.
						reader.SetPrivateField("_baseKey", reader.Read<System.String>(), instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // Fresh objects start from the parameterless constructor, which supplies any value the
            // data lacks.
            var instance = new Initiative_ItemChargeChangeOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Initiative_ItemChargeChangeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on the element handler's Instance being non-null at this point.
		/// </summary>
		public ES3UserType_Initiative_ItemChargeChangeOptionArray() : base(typeof(Initiative_ItemChargeChangeOption[]), ES3UserType_Initiative_ItemChargeChangeOption.Instance)
		{
			Instance = this;
		}
	}
}
