/*
 * Maps MOD.Item_RandomEnemyBuff to Easy Save 3 data as an int BuffId and a string SourceKey, with
 * a matching array serialiser.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"BuffId", "SourceKey"})]
	public class ES3UserType_MOD_Item_RandomEnemyBuff : ES3ObjectType
	{
		public static ES3Type Instance;

		// Registers this object as the shared Instance when constructed. The array type below
		// reads that field in its own constructor, so this one must be built first.
		public ES3UserType_MOD_Item_RandomEnemyBuff() : base(typeof(MOD.Item_RandomEnemyBuff)){Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Item_RandomEnemyBuff)obj;
			
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Item_RandomEnemyBuff)obj;
			// Names are matched in whatever order the data stores them, so the order of the
			// WriteProperty calls need not match the case order here. For example, data holding
			// only SourceKey leaves BuffId at its prior value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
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
			var instance = new MOD.Item_RandomEnemyBuff();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_RandomEnemyBuffArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_RandomEnemyBuffArray() : base(typeof(MOD.Item_RandomEnemyBuff[]), ES3UserType_MOD_Item_RandomEnemyBuff.Instance)
		{
			Instance = this;
		}
	}
}
