/*
 * Maps MOD.Career_ItemUsageCheck to five named save properties and back, with an array serializer
 * built on top. Writing stores two booleans around an int, a third boolean and the Id string.
 * Reading assigns only the keys present in the data and skips any others, so older or partial
 * saves load with the remaining fields at their existing values.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "CheckItemId", "Itemid", "CheckUsageTargets", "HaveAlly", "Id"})]
    public class ES3UserType_MOD_Career_ItemUsageCheck : ES3ObjectType
    {
        // Stays null until construction; the array serializer captures it.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_ItemUsageCheck() : base(typeof(MOD.Career_ItemUsageCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_ItemUsageCheck)obj;
            
            writer.WriteProperty("CheckItemId", instance.CheckItemId, ES3Type_bool.Instance);
            // The key is "Itemid" with a lower-case i, matching the field. Saves and loads must
            // keep exactly this spelling.
            writer.WriteProperty("Itemid", instance.Itemid, ES3Type_int.Instance);
            writer.WriteProperty("CheckUsageTargets", instance.CheckUsageTargets, ES3Type_bool.Instance);
            writer.WriteProperty("HaveAlly", instance.HaveAlly, ES3Type_bool.Instance);
            writer.WriteProperty("Id", instance.Id, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_ItemUsageCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                // The string switch is case-sensitive: a key "ItemId" would reach default and
                // leave Itemid unchanged.
                switch(propertyName)
                {
                    
                    case "CheckItemId":
                        instance.CheckItemId = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Itemid is read as Int32 whether or not CheckItemId is set; both are stored
                    // independently.
                    case "Itemid":
                        instance.Itemid = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "CheckUsageTargets":
                        instance.CheckUsageTargets = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "HaveAlly":
                        instance.HaveAlly = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Id":
                        instance.Id = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Skips the value of any unrecognised key so the reader stays positioned on
                    // the next property.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new object whose defaults cover keys missing from the save.
            var instance = new MOD.Career_ItemUsageCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Career_ItemUsageCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_MOD_Career_ItemUsageCheck.Instance at construction, so the element
		/// serializer must be created first.
		/// </summary>
		public ES3UserType_MOD_Career_ItemUsageCheckArray() : base(typeof(MOD.Career_ItemUsageCheck[]), ES3UserType_MOD_Career_ItemUsageCheck.Instance)
		{
			Instance = this;
		}
	}
}
