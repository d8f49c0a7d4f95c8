/*
 * Lets Easy Save 3 save and load MOD.Career_DiceResultCheck objects and arrays of them.
 * WriteObject emits six named properties, each with its serializer given explicitly. ReadObject
 * walks whatever property names the saved data holds and assigns the matching fields. The
 * parameterless ReadObject builds a fresh object and hands it to the populating overload, so both
 * load paths share one set of name-to-field rules. The array serializer reuses the element
 * serializer through the static Instance that the element constructor sets, so the element
 * serializer must be constructed first.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    /// <summary>
    /// Preserve keeps Unity's code stripping from removing this class. The property list must use
    /// the same strings as the WriteProperty calls and the read cases.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "DiceCheckElements", "CheckDiceType", "DiceType", "CheckIsCompare", "CompareResult", "Id"})]
    public class ES3UserType_MOD_Career_DiceResultCheck : ES3ObjectType
    {
        // Null until the constructor runs; after that it holds the last constructed serializer,
        // and the array serializer reads it.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_DiceResultCheck() : base(typeof(MOD.Career_DiceResultCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_DiceResultCheck)obj;
            
            // The list serializer is looked up by type here. The matching read passes only the
            // type argument, so both sides resolve it from List<DiceCheckElement>.
            writer.WriteProperty("DiceCheckElements", instance.DiceCheckElements, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.BuffEventData.DiceCheckElement>)));
            writer.WriteProperty("CheckDiceType", instance.CheckDiceType, ES3Type_bool.Instance);
            writer.WriteProperty("DiceType", instance.DiceType, ES3Type_enum.Instance);
            writer.WriteProperty("CheckIsCompare", instance.CheckIsCompare, ES3Type_bool.Instance);
            writer.WriteProperty("CompareResult", instance.CompareResult, ES3Type_enum.Instance);
            writer.WriteProperty("Id", instance.Id, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_DiceResultCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                // Matching is by name, so property order in the data does not matter, and a field
                // whose name is absent keeps its current value. For example, data holding only
                // "Id" and "DiceType" leaves DiceCheckElements, both flags and CompareResult
                // untouched.
                switch(propertyName)
                {
                    
                    case "DiceCheckElements":
                        instance.DiceCheckElements = reader.Read<System.Collections.Generic.List<MOD.BuffEventData.DiceCheckElement>>();
                        break;
                    case "CheckDiceType":
                        instance.CheckDiceType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "DiceType":
                        instance.DiceType = reader.Read<MOD.EDiceType>(ES3Type_enum.Instance);
                        break;
                    case "CheckIsCompare":
                        instance.CheckIsCompare = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CompareResult":
                        instance.CompareResult = reader.Read<global::EDiceResult>(ES3Type_enum.Instance);
                        break;
                    case "Id":
                        instance.Id = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Unknown names are skipped so the rest of the object still loads. A key
                    // renamed on one side only lands here, and its saved value is dropped.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Fields missing from the data keep whatever defaults this constructor gives them.
            var instance = new MOD.Career_DiceResultCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Career_DiceResultCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is read from the static Instance at construction time. If the
		/// element serializer has not been constructed yet, this passes null.
		/// </summary>
		public ES3UserType_MOD_Career_DiceResultCheckArray() : base(typeof(MOD.Career_DiceResultCheck[]), ES3UserType_MOD_Career_DiceResultCheck.Instance)
		{
			Instance = this;
		}
	}
}
