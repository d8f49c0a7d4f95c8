/*
 * Saves and loads MOD.Item_WakeOrSleepCrazyTraitOption through Easy Save 3 as five properties: two
 * flags, an int trait id, a nested MOD.ItemBaseOption and a string key. The nested option is
 * handled by ES3UserType_MOD_ItemBaseOption. Saving or loading this type therefore relies on that
 * serialiser having been constructed and stored in its Instance first.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"IsRandom", "TraitId", "IsSleep", "Opt", "SourceKey"})]
	public class ES3UserType_MOD_Item_WakeOrSleepCrazyTraitOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_WakeOrSleepCrazyTraitOption() : base(typeof(MOD.Item_WakeOrSleepCrazyTraitOption)){Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Item_WakeOrSleepCrazyTraitOption)obj;
			
			writer.WriteProperty("IsRandom", instance.IsRandom, ES3Type_bool.Instance);
			writer.WriteProperty("TraitId", instance.TraitId, ES3Type_int.Instance);
			writer.WriteProperty("IsSleep", instance.IsSleep, ES3Type_bool.Instance);
			// Opt is handed directly to ES3UserType_MOD_ItemBaseOption.Instance rather than looked
			// up through ES3TypeMgr, so it is written with the serialiser for MOD.ItemBaseOption.
			writer.WriteProperty("Opt", instance.Opt, ES3UserType_MOD_ItemBaseOption.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Item_WakeOrSleepCrazyTraitOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsRandom":
						instance.IsRandom = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TraitId":
						instance.TraitId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsSleep":
						instance.IsSleep = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Opt":
						// Reads Opt with the same serialiser WriteObject used, keeping both
						// directions symmetric. The object read replaces any existing Opt
						// reference.
						instance.Opt = reader.Read<MOD.ItemBaseOption>(ES3UserType_MOD_ItemBaseOption.Instance);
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
			var instance = new MOD.Item_WakeOrSleepCrazyTraitOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_WakeOrSleepCrazyTraitOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_WakeOrSleepCrazyTraitOptionArray() : base(typeof(MOD.Item_WakeOrSleepCrazyTraitOption[]), ES3UserType_MOD_Item_WakeOrSleepCrazyTraitOption.Instance)
		{
			Instance = this;
		}
	}
}
