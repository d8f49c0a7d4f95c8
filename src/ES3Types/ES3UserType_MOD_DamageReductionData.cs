/*
 * Reads and writes a damage-reduction entry for Easy Save 3: an effect-type enum, a damage-type
 * enum and an integer reduce value. It also provides a matching array serializer.
 */
using UnityEngine;
using System;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"AddEffectType", "Type", "ReduceValue"})]
	public class ES3UserType_MOD_DamageReductionData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_DamageReductionData() : base(typeof(MOD.DamageReductionData))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.DamageReductionData)obj;

			writer.WriteProperty("AddEffectType", instance.AddEffectType, ES3Type_enum.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			// ReduceValue goes through the int serializer, so storing a fractional reduction would
			// require changing both this line and the matching read case.
			writer.WriteProperty("ReduceValue", instance.ReduceValue, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.DamageReductionData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "AddEffectType":
						instance.AddEffectType = reader.Read<EBattleAttackAddEffectType>(ES3Type_enum.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<Game.SkillData.EDamageType>(ES3Type_enum.Instance);
						break;
					case "ReduceValue":
						instance.ReduceValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			// This overload is the creating path. It constructs the entry and then reuses the
			// filling overload, so both load paths share one switch.
			var instance = new MOD.DamageReductionData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	/// <summary>
	/// Wraps the element serializer for arrays of entries. It captures
	/// ES3UserType_MOD_DamageReductionData.Instance at construction, and that field is null until
	/// the element serializer's constructor has run.
	/// </summary>
	public class ES3UserType_MOD_DamageReductionDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DamageReductionDataArray() : base(typeof(MOD.DamageReductionData[]), ES3UserType_MOD_DamageReductionData.Instance)
		{
			Instance = this;
		}
	}
}
