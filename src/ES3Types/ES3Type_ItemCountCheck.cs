/*
 * Saves and loads global::ItemCountCheck with Easy Save 3. Target_Role and ItemId go through the
 * GamePlayEvent.TargetData and MOD.NameToId serializers, Count is written as an int, Type as an
 * enum and _key as a string. Reading fills those five fields by name from the stored data and
 * skips any other name. An array class handles ItemCountCheck[] on top of the element serializer.
 */
using System;
using ES3Types;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("Target_Role", "ItemId", "Count", "Type", "_key")]
	public class ES3UserType_ItemCountCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ItemCountCheck() : base(typeof(global::ItemCountCheck)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::ItemCountCheck)obj;
			
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("ItemId", instance.ItemId, ES3UserType_MOD_NameToId.Instance);
			// Count is stored as a plain int next to Type, a MOD.ECompareType, and the two are
			// saved and restored independently of each other.
			writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::ItemCountCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Role":
						// The nested TargetData serializer rebuilds Target_Role, which is then
						// assigned to the field in one step.
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "ItemId":
						instance.ItemId = reader.Read<MOD.NameToId>(ES3UserType_MOD_NameToId.Instance);
						break;
					case "Count":
						instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::ItemCountCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_ItemCountCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemCountCheckArray() : base(typeof(global::ItemCountCheck[]), ES3UserType_ItemCountCheck.Instance)
		{
			Instance = this;
		}
	}
}
