/*
 * Handles Easy Save 3 serialization of MOD.Career_RoleAttrChange and its array. The static import
 * of MOD.CareerBaseOption only shortens names; the read still spells out the nested
 * ECareerTargetType. Datas, a list of ChangeAttrData, goes through a type-manager lookup on write
 * and a generic read on load. The other properties use the shared enum, bool and string
 * serializers. Field values are matched to saved keys by name, and unmatched keys are skipped.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;
using static MOD.CareerBaseOption;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "TargetType", "Datas", "IsRemove", "SourceKey"})]
    public class ES3UserType_MOD_Career_RoleAttrChange : ES3ObjectType
    {
        // Assigned in the constructor and read by the array serializer below.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_RoleAttrChange() : base(typeof(MOD.Career_RoleAttrChange))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_RoleAttrChange)obj;
            
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            // The list serializer is resolved for List<ChangeAttrData> at write time. Each
            // element's format depends on whatever serializer handles ChangeAttrData.
            writer.WriteProperty("Datas", instance.Datas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ChangeAttrData>)));
            writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_RoleAttrChange)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "TargetType":
                        // TargetType is a nested enum of CareerBaseOption. ES3Type_enum is shared,
                        // and the type argument selects the enum.
                        instance.TargetType = reader.Read<MOD.CareerBaseOption.ECareerTargetType>(ES3Type_enum.Instance);
                        break;
                    case "Datas":
                        instance.Datas = reader.Read<System.Collections.Generic.List<MOD.ChangeAttrData>>();
                        break;
                    case "IsRemove":
                        instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Keys other than these four are skipped, and their values are discarded.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Fields with no saved key, for example IsRemove in older data, keep this
            // constructor's defaults.
            var instance = new MOD.Career_RoleAttrChange();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Career_RoleAttrChangeArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Requires ES3UserType_MOD_Career_RoleAttrChange to be constructed beforehand, since its
		/// static Instance is passed to the base.
		/// </summary>
		public ES3UserType_MOD_Career_RoleAttrChangeArray() : base(typeof(MOD.Career_RoleAttrChange[]), ES3UserType_MOD_Career_RoleAttrChange.Instance)
		{
			Instance = this;
		}
	}
}
