/*
 * Maps Initiative_ItemChangeOption to named Easy Save 3 entries and back. The entries are an
 * MOD.EAddChangeMode enum, two int lists, a bool and the private _baseKey. WriteObject writes each
 * one with an explicit handler. ReadObject dispatches on each stored name and skips names it does
 * not know. New objects are built with the parameterless constructor and then filled by that loop.
 * The array handler delegates element work to this class.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Four fields and the inherited _baseKey are saved by name. Reordering writes is harmless
	/// because the reader switches on names, not positions.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ChangeType", "ItemIds", "AddByRandomPool", "RandomItemIds", "_baseKey")]
	public class ES3UserType_Initiative_ItemChangeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Initiative_ItemChangeOption() : base(typeof(Initiative_ItemChangeOption)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (Initiative_ItemChangeOption)obj;
			
			// ChangeType goes through the shared enum handler; on load the concrete enum comes
			// from the generic argument MOD.EAddChangeMode.
			writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
			// ItemIds and RandomItemIds are both List<int> and use the handler the type manager
			// returns for that type, so they share one encoding.
			writer.WriteProperty("ItemIds", instance.ItemIds, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("AddByRandomPool", instance.AddByRandomPool, ES3Type_bool.Instance);
			writer.WriteProperty("RandomItemIds", instance.RandomItemIds, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WritePrivateField("_baseKey", instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (Initiative_ItemChangeOption)obj;
			// For example, a file with ChangeType, ItemIds and an unknown name Extra sets two
			// fields, skips Extra, and leaves AddByRandomPool, RandomItemIds and _baseKey
			// unchanged.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ChangeType":
						instance.ChangeType = reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
						break;
					case "ItemIds":
						instance.ItemIds = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "AddByRandomPool":
						instance.AddByRandomPool = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RandomItemIds":
						// Reading RandomItemIds assigns a new list object and does not append to
						// ItemIds or to any list already on the instance.
						instance.RandomItemIds = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "_baseKey":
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
            var instance = new Initiative_ItemChangeOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Initiative_ItemChangeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element handler's static Instance is read when this constructor runs and must
		/// already be set.
		/// </summary>
		public ES3UserType_Initiative_ItemChangeOptionArray() : base(typeof(Initiative_ItemChangeOption[]), ES3UserType_Initiative_ItemChangeOption.Instance)
		{
			Instance = this;
		}
	}
}
