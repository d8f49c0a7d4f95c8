/*
 * Serializes MOD.TraitEvent.CheckOption for Easy Save 3 as three lists and a flag, and adds an
 * array serializer for it. One list holds BaseTraitCheck entries, and two hold BaseTraitOption
 * entries for the success and failure branches. Each list is passed to the list serializer
 * ES3TypeMgr returns. Because those options can themselves be CheckOption-like types, one save can
 * nest option lists inside option lists.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"Checks", "SuccessOpts", "FailOpts", "AnyReach"})]
	public class ES3UserType_MOD_TraitEvent_CheckOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_CheckOption() : base(typeof(MOD.TraitEvent.CheckOption)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.TraitEvent.CheckOption)obj;
            // The check list gets its own serializer for List<BaseTraitCheck>, separate from the
            // option lists below.
            writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.TraitEvent.BaseTraitCheck>)));
            // SuccessOpts and FailOpts both use the serializer for List<BaseTraitOption>, looked
            // up anew on each write.
            writer.WriteProperty("SuccessOpts", instance.SuccessOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.TraitEvent.BaseTraitOption>)));
            writer.WriteProperty("FailOpts", instance.FailOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.TraitEvent.BaseTraitOption>)));
            writer.WriteProperty("AnyReach", instance.AnyReach, ES3Type_bool.Instance);
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.TraitEvent.CheckOption)obj;
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
                    case "Checks":
                        // Each list read here becomes a new reference on the instance, replacing
                        // any list set by the constructor.
                        instance.Checks = reader.Read<System.Collections.Generic.List<MOD.TraitEvent.BaseTraitCheck>>();
                        break;
                    case "SuccessOpts":
                        instance.SuccessOpts = reader.Read<System.Collections.Generic.List<MOD.TraitEvent.BaseTraitOption>>();
                        break;
                    case "FailOpts":
                        instance.FailOpts = reader.Read<System.Collections.Generic.List<MOD.TraitEvent.BaseTraitOption>>();
                        break;
                    case "AnyReach":
                        // AnyReach is the only primitive field here and is read with the bool
                        // serializer directly.
                        instance.AnyReach = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.CheckOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_TraitEvent_CheckOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Requires ES3UserType_MOD_TraitEvent_CheckOption to be constructed first, or null is
		/// passed as the element serializer.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_CheckOptionArray() : base(typeof(MOD.TraitEvent.CheckOption[]), ES3UserType_MOD_TraitEvent_CheckOption.Instance)
		{
			Instance = this;
		}
	}
}
