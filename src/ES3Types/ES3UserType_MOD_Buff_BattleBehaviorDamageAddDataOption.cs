/*
 * Saves and loads MOD.Buff_BattleBehaviorDamageAddDataOption through ES3 as three named
 * properties. WriteObject emits DamageRatio as an int, NewDamageRatio as a float and SourceKey as
 * a string. The filling ReadObject assigns fields by matching names, and the creating ReadObject
 * builds a new object and passes it to that overload. The array type captures the element
 * serializer's Instance, so the element type must be constructed before it.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"DamageRatio", "NewDamageRatio", "SourceKey"})]
	public class ES3UserType_MOD_Buff_BattleBehaviorDamageAddDataOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BattleBehaviorDamageAddDataOption() : base(typeof(MOD.Buff_BattleBehaviorDamageAddDataOption))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_BattleBehaviorDamageAddDataOption)obj;
			
			// Each name and serializer here must agree with its case below and with the attribute
			// list, or saved values come back skipped or misread.
			writer.WriteProperty("DamageRatio", instance.DamageRatio, ES3Type_int.Instance);
			writer.WriteProperty("NewDamageRatio", instance.NewDamageRatio, ES3Type_float.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_BattleBehaviorDamageAddDataOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "DamageRatio":
						instance.DamageRatio = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "NewDamageRatio":
						instance.NewDamageRatio = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skip consumes an unrecognized property's value so the loop can continue; a
					// field whose name is absent from the data keeps its current value.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_BattleBehaviorDamageAddDataOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

    public class ES3UserType_MOD_Buff_BattleBehaviorDamageAddDataOptionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BattleBehaviorDamageAddDataOptionArray() : base(typeof(MOD.Buff_BattleBehaviorDamageAddDataOption[]), ES3UserType_MOD_Buff_BattleBehaviorDamageAddDataOption.Instance)
		{
			Instance = this;
		}
	}
}
