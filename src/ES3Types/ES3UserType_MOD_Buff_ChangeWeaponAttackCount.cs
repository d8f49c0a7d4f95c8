/*
 * Lets Easy Save 3 store MOD.Buff_ChangeWeaponAttackCount as three named properties, Count,
 * IsRemove and SourceKey, and read them back onto a fresh object. A second class wraps the same
 * handler for arrays.
 */
using UnityEngine;
using System;
using ES3Internal;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Count", "IsRemove", "SourceKey")]
	public class ES3UserType_MOD_Buff_ChangeWeaponAttackCount : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_ChangeWeaponAttackCount() : base(typeof(MOD.Buff_ChangeWeaponAttackCount))
		{
			Instance = this;
			priority = 1;
		}


		/// <summary>
		/// Writes the properties in the order the ES3Properties attribute lists them. These names
		/// must stay equal to the case labels in ReadObject, or saved values are skipped on load.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_ChangeWeaponAttackCount)obj;
			
			writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
			writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_ChangeWeaponAttackCount)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Count":
						instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsRemove":
						instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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

		/// <summary>
		/// Builds the object with its parameterless constructor first, so any property absent from
		/// the save keeps that constructor's value.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_ChangeWeaponAttackCount();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_ChangeWeaponAttackCountArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Requires the element handler to be constructed earlier, so that its Instance is not null
		/// here.
		/// </summary>
		public ES3UserType_MOD_Buff_ChangeWeaponAttackCountArray() : base(typeof(MOD.Buff_ChangeWeaponAttackCount[]), ES3UserType_MOD_Buff_ChangeWeaponAttackCount.Instance)
		{
			Instance = this;
		}
	}
}
