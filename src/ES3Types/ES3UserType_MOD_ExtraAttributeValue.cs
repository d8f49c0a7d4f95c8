/*
 * Easy Save 3 serializer for MOD.ExtraAttributeValue, a plain object with four fields. These are
 * an ERoleExtraAttribute type, a random flag, an int change value and a config string. Writing
 * emits the four properties by name, and reading matches the names back. The factory overload
 * creates a new instance before filling it.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"AttrType", "IsRandomVaule", "ChangeValue", "ConfigStr"})]
    public class ES3UserType_MOD_ExtraAttributeValue : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_ExtraAttributeValue() : base(typeof(MOD.ExtraAttributeValue))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.ExtraAttributeValue)obj;
            
            writer.WriteProperty("AttrType", instance.AttrType, ES3Type_enum.Instance);
            // This key string must match the one in the read switch exactly. Changing it in only
            // one place would send existing saved values to the skip branch.
            writer.WriteProperty("IsRandomVaule", instance.IsRandomVaule, ES3Type_bool.Instance);
            writer.WriteProperty("ChangeValue", instance.ChangeValue, ES3Type_int.Instance);
            writer.WriteProperty("ConfigStr", instance.ConfigStr, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.ExtraAttributeValue)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "AttrType":
                        // The enum is read through ES3Type_enum, with ERoleExtraAttribute as the
                        // target type.
                        instance.AttrType = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
                        break;
                    case "IsRandomVaule":
                        instance.IsRandomVaule = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "ChangeValue":
                        instance.ChangeValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "ConfigStr":
                        instance.ConfigStr = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
				}
			}
		}

		// Starts from a newly constructed object, so a property missing from the save keeps that
		// constructor's value.
		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new MOD.ExtraAttributeValue();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_MOD_ExtraAttributeValueArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// Takes ES3UserType_MOD_ExtraAttributeValue.Instance as the element type at construction,
		/// so that serializer is needed first.
		/// </summary>
		public ES3UserType_MOD_ExtraAttributeValueArray() : base(typeof(MOD.ExtraAttributeValue[]), ES3UserType_MOD_ExtraAttributeValue.Instance)
		{
			Instance = this;
		}
	}
}
