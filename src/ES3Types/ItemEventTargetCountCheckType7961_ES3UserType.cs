/*
 * Persists ItemEvent.TargetCountCheck through Easy Save 3 as the int EnemyCount and the
 * MOD.ECompareType CompareType, and restores both by key name. For example, a save that holds
 * EnemyCount 3 plus a CompareType value loads into a new TargetCountCheck with those two values,
 * and any extra key in it is skipped. The array type handles TargetCountCheck[] and uses the
 * object type's static Instance as its element type, which must already be set when the array type
 * is built.
 */
using System;
using UnityEngine;
using ES3Types;
using ItemEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("EnemyCount", "CompareType")]
	public class ES3UserType_ItemEvent_TargetCountCheck : ES3ObjectType
	{
        /// <summary>
        /// Holds the most recently constructed serializer for TargetCountCheck. It is null until
        /// one has been constructed.
        /// </summary>
        public static ES3Type Instance = null;

		public ES3UserType_ItemEvent_TargetCountCheck() : base(typeof(ItemEvent.TargetCountCheck))
		{
            Instance = this;
            this.priority = 1;
        }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ItemEvent.TargetCountCheck)obj;
			
			writer.WriteProperty("EnemyCount", instance.EnemyCount, ES3Type_int.Instance);
			writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ItemEvent.TargetCountCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "EnemyCount":
						instance.EnemyCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CompareType":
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
			var instance = new ItemEvent.TargetCountCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ItemEvent_TargetCountCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemEvent_TargetCountCheckArray() : base(typeof(ItemEvent.TargetCountCheck[]), ES3UserType_ItemEvent_TargetCountCheck.Instance)
		{
			Instance = this;
		}
	}
}
