/*
 * Converts the nested DamageChangePercentData.DamageChangePercentElement to and from Easy Save 3
 * data as five properties: the ChangeByValue flag, a float Percent, the ints ChangeValue and
 * FloorDamageValue, and a list of Game.SkillData.EDamageType. WriteObject writes all five by name.
 * ReadObject assigns each recognised name in whatever order it appears and skips the rest. The
 * factory overload builds an element with the parameterless constructor before filling it, and the
 * array converter uses this type's static Instance as its element converter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"ChangeByValue","Percent","ChangeValue","FloorDamageValue","DamageTypes"})]
	public class ES3UserType_DamageChangePercentElement : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_DamageChangePercentElement() : base(typeof(global::DamageChangePercentData.DamageChangePercentElement)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::DamageChangePercentData.DamageChangePercentElement)obj;
			
			writer.WriteProperty("ChangeByValue", instance.ChangeByValue, ES3Type_bool.Instance);
			// Percent and ChangeValue are both written whatever ChangeByValue holds, so a save and
			// load keeps the one not in use as well.
			writer.WriteProperty("Percent", instance.Percent, ES3Type_float.Instance);
			writer.WriteProperty("ChangeValue", instance.ChangeValue, ES3Type_int.Instance);
			writer.WriteProperty("FloorDamageValue", instance.FloorDamageValue, ES3Type_int.Instance);
			// The enum list converter is looked up at write time; the read below names the same
			// List<EDamageType> so the element types line up.
			writer.WriteProperty("DamageTypes", instance.DamageTypes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<Game.SkillData.EDamageType>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::DamageChangePercentData.DamageChangePercentElement)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ChangeByValue":
						instance.ChangeByValue = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Percent":
						instance.Percent = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "ChangeValue":
						instance.ChangeValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "FloorDamageValue":
						instance.FloorDamageValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "DamageTypes":
						instance.DamageTypes = reader.Read<System.Collections.Generic.List<Game.SkillData.EDamageType>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Data lacking DamageTypes gives an element whose list is whatever the parameterless
		// constructor set.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::DamageChangePercentData.DamageChangePercentElement();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_DamageChangePercentElementArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_DamageChangePercentElement.Instance at construction, so it is null
		/// here unless the element converter was created earlier.
		/// </summary>
		public ES3UserType_DamageChangePercentElementArray() : base(typeof(global::DamageChangePercentData.DamageChangePercentElement[]), ES3UserType_DamageChangePercentElement.Instance)
		{
			Instance = this;
		}
	}
}
