/*
 * Serializes MOD.TraitEvent.BuffTriggerCheckOption for Easy Save 3 as an integer buff id plus a
 * list of BaseTraitOption entries, and supplies an array serializer that reuses it. Writing looks
 * up the list serializer through ES3TypeMgr. Reading lets the reader resolve the list type from
 * the generic argument.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"BuffId", "Effects"})]
	public class ES3UserType_MOD_TraitEvent_BuffTriggerCheckOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_BuffTriggerCheckOption() : base(typeof(MOD.TraitEvent.BuffTriggerCheckOption)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.TraitEvent.BuffTriggerCheckOption)obj;
            writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
            // The list's serializer is fetched from ES3TypeMgr on every write rather than kept in
            // a field.
            writer.WriteProperty("Effects", instance.Effects, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.TraitEvent.BaseTraitOption>)));
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.TraitEvent.BuffTriggerCheckOption)obj;
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
                    case "BuffId":
                        instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "Effects":
                        // The list read here replaces the reference the instance held outright.
                        // Nothing is merged into an existing list.
                        instance.Effects = reader.Read<System.Collections.Generic.List<MOD.TraitEvent.BaseTraitOption>>();
                        break;
                    default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.BuffTriggerCheckOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_TraitEvent_BuffTriggerCheckOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_MOD_TraitEvent_BuffTriggerCheckOption.Instance when constructed, so
		/// that type must be created first or null is passed as the element serializer.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_BuffTriggerCheckOptionArray() : base(typeof(MOD.TraitEvent.BuffTriggerCheckOption[]), ES3UserType_MOD_TraitEvent_BuffTriggerCheckOption.Instance)
		{
			Instance = this;
		}
	}
}
