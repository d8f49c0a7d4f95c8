/*
 * Stores MOD.TraitEvent.ChangeRoleValueDataOption in Easy Save 3 as a target-type enum, a list of
 * MOD.ChangeAttrData entries and a removal flag, and supplies an array serializer for it. The list
 * is handed to whatever serializer ES3TypeMgr returns for that list type. Reading matches names
 * and skips the rest.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3Properties(new string[]{"TargetType", "Datas", "IsRemove"})]
	public class ES3UserType_MOD_TraitEvent_ChangeRoleValueDataOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_ChangeRoleValueDataOption() : base(typeof(MOD.TraitEvent.ChangeRoleValueDataOption)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.TraitEvent.ChangeRoleValueDataOption)obj;
            // TargetType is written with the generic enum serializer and read back as
            // BaseTraitOption.ETraitTargetType, the enum nested in that class.
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            // The list serializer is resolved from ES3TypeMgr at write time, so each
            // ChangeAttrData element is handled by whatever serializer is registered for that
            // type.
            writer.WriteProperty("Datas", instance.Datas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ChangeAttrData>)));
            writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
        }

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.TraitEvent.ChangeRoleValueDataOption)obj;
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
                    case "TargetType":
                        instance.TargetType = reader.Read<MOD.TraitEvent.BaseTraitOption.ETraitTargetType>(ES3Type_enum.Instance);
                        break;
                    case "Datas":
                        // The loaded list replaces the instance's existing Datas reference rather
                        // than adding to it.
                        instance.Datas = reader.Read<System.Collections.Generic.List<MOD.ChangeAttrData>>();
                        break;
                    case "IsRemove":
                        instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.ChangeRoleValueDataOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_TraitEvent_ChangeRoleValueDataOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built from the element serializer's static Instance as it stands when this constructor
		/// runs.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_ChangeRoleValueDataOptionArray() : base(typeof(MOD.TraitEvent.ChangeRoleValueDataOption[]), ES3UserType_MOD_TraitEvent_ChangeRoleValueDataOption.Instance)
		{
			Instance = this;
		}
	}
}
