/*
 * Serialises MOD.Item_PursueAttack for Easy Save 3 as one named string property, SourceKey, with
 * an array type built on the element serialiser.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"SourceKey"})]
	public class ES3UserType_MOD_Item_PursueAttack : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_PursueAttack() : base(typeof(MOD.Item_PursueAttack)){Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Item_PursueAttack)obj;
			
			// This key must match the case label in ReadObject. A mismatched name would be skipped
			// on load and leave SourceKey unset.
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Item_PursueAttack)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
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
			// The new object starts with whatever its parameterless constructor sets, and only
			// properties found in the data overwrite it.
			var instance = new MOD.Item_PursueAttack();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_PursueAttackArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_PursueAttackArray() : base(typeof(MOD.Item_PursueAttack[]), ES3UserType_MOD_Item_PursueAttack.Instance)
		{
			Instance = this;
		}
	}
}
