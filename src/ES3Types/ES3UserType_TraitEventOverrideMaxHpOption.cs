/*
 * Persists MOD.TraitEvent.OverrideMaxHpOption, whose only saved member is the int MaxHp, and
 * provides an array serializer for it. Loading constructs a new object and sets MaxHp only when
 * that property is present in the stream.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("MaxHp")]
	public class ES3UserType_MOD_TraitEvent_OverrideMaxHpOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_OverrideMaxHpOption() : base(typeof(MOD.TraitEvent.OverrideMaxHpOption))
		{
			Instance = this;
			priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.OverrideMaxHpOption)obj;
			
			// MaxHp is written as a 32-bit int exactly as held. No range check is made here, so
			// zero or negative values round-trip unchanged.
			writer.WriteProperty("MaxHp", instance.MaxHp, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.OverrideMaxHpOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "MaxHp":
						instance.MaxHp = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// Any other property is skipped, which leaves MaxHp untouched if it never
					// appears.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.OverrideMaxHpOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_OverrideMaxHpOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This takes OverrideMaxHpOption's static Instance, so that serializer must be created
		/// first.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_OverrideMaxHpOptionArray() : base(typeof(MOD.TraitEvent.OverrideMaxHpOption[]), ES3UserType_MOD_TraitEvent_OverrideMaxHpOption.Instance)
		{
			Instance = this;
		}
	}
}
