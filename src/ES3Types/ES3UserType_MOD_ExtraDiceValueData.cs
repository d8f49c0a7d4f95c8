/*
 * Serializes MOD.ExtraDiceValueData with Easy Save 3 as a bool IsCover and three ints: Value,
 * OverrideValue and DiceCount. Save and load pair each property name with a fixed serializer.
 * Loading either fills an object supplied by the caller or constructs one first.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"IsCover", "Value", "OverrideValue", "DiceCount"})]
    public class ES3UserType_MOD_ExtraDiceValueData : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_ExtraDiceValueData() : base(typeof(MOD.ExtraDiceValueData))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.ExtraDiceValueData)obj;
            
            writer.WriteProperty("IsCover", instance.IsCover, ES3Type_bool.Instance);
            // Value and OverrideValue are written as separate ints, so both are kept whatever
            // IsCover holds.
            writer.WriteProperty("Value", instance.Value, ES3Type_int.Instance);
            writer.WriteProperty("OverrideValue", instance.OverrideValue, ES3Type_int.Instance);
            writer.WriteProperty("DiceCount", instance.DiceCount, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.ExtraDiceValueData)obj;
            // Suppose the saved properties are DiceCount 2 and IsCover true. The loop sets those
            // two fields and leaves Value and OverrideValue unchanged.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "IsCover":
                        instance.IsCover = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Value":
                        instance.Value = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "OverrideValue":
                        instance.OverrideValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "DiceCount":
                        instance.DiceCount = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // A new object is built first, so any int or bool absent from the save keeps its
            // constructed value.
            var instance = new MOD.ExtraDiceValueData();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_MOD_ExtraDiceValueDataArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// Reads the element serializer's Instance once at construction, so
		/// ES3UserType_MOD_ExtraDiceValueData has to be created beforehand.
		/// </summary>
		public ES3UserType_MOD_ExtraDiceValueDataArray() : base(typeof(MOD.ExtraDiceValueData[]), ES3UserType_MOD_ExtraDiceValueData.Instance)
		{
			Instance = this;
		}
	}
}
