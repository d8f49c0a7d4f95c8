/*
 * Round-trips ImmuneDamageTypesData.ImmuneDamageElementData, a nested type, as two named
 * properties: a bool and a damage-type enum. Reading is keyed by name, so property order in the
 * data does not matter and unknown keys are skipped. The parameterless ReadObject creates the
 * nested object before filling it.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("OnlyImmuEnemyDamage", "DamageType")]
	public class ES3UserType_ImmuneDamageElementData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ImmuneDamageElementData() : base(typeof(ImmuneDamageTypesData.ImmuneDamageElementData))
		{ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ImmuneDamageTypesData.ImmuneDamageElementData)obj;
			
			writer.WriteProperty("OnlyImmuEnemyDamage", instance.OnlyImmuEnemyDamage, ES3Type_bool.Instance);
			// The generic enum serializer writes DamageType, and the read case names
			// Game.SkillData.EDamageType through Read<T>. That read type must match the member's
			// current enum type.
			writer.WriteProperty("DamageType", instance.DamageType, ES3Type_enum.Instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ImmuneDamageTypesData.ImmuneDamageElementData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "OnlyImmuEnemyDamage":
						instance.OnlyImmuEnemyDamage = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DamageType":
						instance.DamageType = reader.Read<Game.SkillData.EDamageType>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ImmuneDamageTypesData.ImmuneDamageElementData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_ImmuneDamageElementDataArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// Construct ES3UserType_ImmuneDamageElementData first, since its Instance is captured
		/// here.
		/// </summary>
		public ES3UserType_ImmuneDamageElementDataArray() : base(typeof(ImmuneDamageTypesData.ImmuneDamageElementData[]), ES3UserType_ImmuneDamageElementData.Instance)
		{
			Instance = this;
		}
	}
}
