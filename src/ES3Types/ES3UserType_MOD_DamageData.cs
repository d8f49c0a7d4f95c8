/*
 * Maps a damage record of twelve fields to and from Easy Save 3 data. Writing emits every field in
 * a fixed sequence. Reading walks whatever names the data holds and routes each one through the
 * serializer that matches its field; it skips names it does not know, so records saved with extra
 * fields still load. The nested attribute list and the effect-display record are delegated to
 * other serializers rather than written inline.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Types;

namespace ES3Types
{
	/// <summary>
	/// Preserve stops Unity's managed code stripping from removing this class. The ES3Properties
	/// list names the fields this serializer covers.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"DamageType", "AttackType", "AddAttrs", "Value", "DB_Bonus", "WithSuckBlood", "SuckBloodRatio", "UseCommonEffect", "CommonEffectId", "EffectShow", "IsDirectDeath", "IsNotBlock"})]
	public class ES3UserType_MOD_DamageData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_DamageData() : base(typeof(MOD.DamageData))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.DamageData)obj;

			writer.WriteProperty("DamageType", instance.DamageType, ES3Type_enum.Instance);
			writer.WriteProperty("AttackType", instance.AttackType, ES3Type_enum.Instance);
			// The list serializer is looked up by type on every write instead of being held in a
			// static. The read side passes no serializer and lets the generic argument
			// List<EDamageAttr> select one.
			writer.WriteProperty("AddAttrs", instance.AddAttrs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<EDamageAttr>)));
			// Value is stored through the string serializer, so whatever text the field holds
			// round-trips as text and not as a number.
			writer.WriteProperty("Value", instance.Value, ES3Type_string.Instance);
			writer.WriteProperty("DB_Bonus", instance.DB_Bonus, ES3Type_float.Instance);
			writer.WriteProperty("WithSuckBlood", instance.WithSuckBlood, ES3Type_bool.Instance);
			writer.WriteProperty("SuckBloodRatio", instance.SuckBloodRatio, ES3Type_float.Instance);
			writer.WriteProperty("UseCommonEffect", instance.UseCommonEffect, ES3Type_bool.Instance);
			writer.WriteProperty("CommonEffectId", instance.CommonEffectId, ES3Type_int.Instance);
			writer.WriteProperty("EffectShow", instance.EffectShow, ES3UserType_MOD_EffectShowData.Instance);
			writer.WriteProperty("IsDirectDeath", instance.IsDirectDeath, ES3Type_bool.Instance);
			writer.WriteProperty("IsNotBlock", instance.IsNotBlock, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.DamageData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "DamageType":
						// Every enum is written through the one shared enum serializer. On read,
						// the generic argument supplies the concrete enum type, so if a field's
						// enum type changes, the type named in its read case must change with it.
						instance.DamageType = reader.Read<Game.SkillData.EDamageType>(ES3Type_enum.Instance);
						break;
					case "AttackType":
						instance.AttackType = reader.Read<Game.SkillData.EAttackEffectType>(ES3Type_enum.Instance);
						break;
					case "AddAttrs":
						instance.AddAttrs = reader.Read<System.Collections.Generic.List<EDamageAttr>>();
						break;
					case "Value":
						instance.Value = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "DB_Bonus":
						instance.DB_Bonus = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "WithSuckBlood":
						instance.WithSuckBlood = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SuckBloodRatio":
						instance.SuckBloodRatio = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "UseCommonEffect":
						instance.UseCommonEffect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CommonEffectId":
						instance.CommonEffectId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "EffectShow":
						instance.EffectShow = reader.Read<MOD.EffectShowData>(ES3UserType_MOD_EffectShowData.Instance);
						break;
					case "IsDirectDeath":
						instance.IsDirectDeath = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsNotBlock":
						instance.IsNotBlock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						// Skip consumes the value of an unrecognised name, so the loop stays
						// aligned on the next property name instead of reading a value as a name.
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.DamageData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_DamageDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DamageDataArray() : base(typeof(MOD.DamageData[]), ES3UserType_MOD_DamageData.Instance)
		{
			Instance = this;
		}
	}
}
