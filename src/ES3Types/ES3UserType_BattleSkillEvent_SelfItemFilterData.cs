/*
 * Converts BattleSkillEvent.BattleItemFilter.SelfItemFilterData to and from Easy Save 3 data as
 * eleven keyed properties, and registers an array converter for it. WriteObject writes every field
 * on each call: the two ints through the int converter, the two bools through the bool converter
 * and the seven enums through the shared enum converter. ReadObject walks the keys found in the
 * stream, reads each enum back as its concrete type and skips any key it does not know. The
 * parameterless overload fills a newly constructed instance.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("FilterType", "ItemId", "ItemAttr", "DamageAttr", "AttackType", "MaxAttackCount", "InState", "WeaponType", "ItemType", "IsOffhandWeapon", "Not")]
	public class ES3UserType_BattleSkillEvent_SelfItemFilterData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_SelfItemFilterData() : base(typeof(BattleSkillEvent.BattleItemFilter.SelfItemFilterData))
		{ Instance = this; priority = 1;}

		/// <summary>
		/// The cast requires obj to be a SelfItemFilterData; any other type throws
		/// InvalidCastException before anything is written.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (BattleSkillEvent.BattleItemFilter.SelfItemFilterData)obj;
			
			writer.WriteProperty("FilterType", instance.FilterType, ES3Type_enum.Instance);
			writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
			writer.WriteProperty("ItemAttr", instance.ItemAttr, ES3Type_enum.Instance);
			writer.WriteProperty("DamageAttr", instance.DamageAttr, ES3Type_enum.Instance);
			writer.WriteProperty("AttackType", instance.AttackType, ES3Type_enum.Instance);
			writer.WriteProperty("MaxAttackCount", instance.MaxAttackCount, ES3Type_int.Instance);
			writer.WriteProperty("InState", instance.InState, ES3Type_enum.Instance);
			writer.WriteProperty("WeaponType", instance.WeaponType, ES3Type_enum.Instance);
			writer.WriteProperty("ItemType", instance.ItemType, ES3Type_enum.Instance);
			writer.WriteProperty("IsOffhandWeapon", instance.IsOffhandWeapon, ES3Type_bool.Instance);
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
		}

		/// <summary>
		/// Keys can arrive in any order, and each case assigns one field. For a stream holding only
		/// ItemId and Not, the other nine fields keep their values from before the call.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (BattleSkillEvent.BattleItemFilter.SelfItemFilterData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "FilterType":
						// ES3Type_enum.Instance is shared by every enum field; the concrete enum
						// to produce comes from the generic argument, which here is
						// BattleItemFilter.EItemFilterType.
						instance.FilterType = reader.Read<BattleSkillEvent.BattleItemFilter.EItemFilterType>(ES3Type_enum.Instance);
						break;
					case "ItemId":
						instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ItemAttr":
						instance.ItemAttr = reader.Read<EItemAttr>(ES3Type_enum.Instance);
						break;
					case "DamageAttr":
						instance.DamageAttr = reader.Read<EDamageAttr>(ES3Type_enum.Instance);
						break;
					case "AttackType":
						instance.AttackType = reader.Read<Game.SkillData.EAttackType>(ES3Type_enum.Instance);
						break;
					case "MaxAttackCount":
						instance.MaxAttackCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "InState":
						instance.InState = reader.Read<EItemInState>(ES3Type_enum.Instance);
						break;
					case "WeaponType":
						instance.WeaponType = reader.Read<MOD.EWeaponType>(ES3Type_enum.Instance);
						break;
					case "ItemType":
						instance.ItemType = reader.Read<MOD.EItemType>(ES3Type_enum.Instance);
						break;
					case "IsOffhandWeapon":
						instance.IsOffhandWeapon = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Not":
						instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new BattleSkillEvent.BattleItemFilter.SelfItemFilterData();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_SelfItemFilterDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element converter's Instance when constructed, which is null if the
		/// SelfItemFilterData converter does not exist yet.
		/// </summary>
		public ES3UserType_BattleSkillEvent_SelfItemFilterDataArray() : base(typeof(BattleSkillEvent.BattleItemFilter.SelfItemFilterData[]), ES3UserType_BattleSkillEvent_SelfItemFilterData.Instance)
		{
			Instance = this;
		}
	}
}
