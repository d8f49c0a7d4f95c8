/*
 * Saves and loads MOD.Career_InSceneCheck, which carries two properties, IsInBattle and Id, and
 * also handles arrays of it. Loading matches saved keys by name, ignores unknown keys, and leaves
 * absent fields at the value they already hold.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "IsInBattle", "Id"})]
    public class ES3UserType_MOD_Career_InSceneCheck : ES3ObjectType
    {
        // The static reference the array serializer uses; it is null until this serializer's
        // constructor runs.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_InSceneCheck() : base(typeof(MOD.Career_InSceneCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_InSceneCheck)obj;
            
            // IsInBattle is written before Id, but reading goes by key, so this order carries no
            // meaning on load.
            writer.WriteProperty("IsInBattle", instance.IsInBattle, ES3Type_bool.Instance);
            writer.WriteProperty("Id", instance.Id, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_InSceneCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "IsInBattle":
                        instance.IsInBattle = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Id":
                        instance.Id = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Extra keys in the data are skipped, so loading still succeeds. Example: data
                    // {"IsInBattle", "Note", "Id"} sets two fields and skips "Note".
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Absent keys leave this new object's defaults in place.
            var instance = new MOD.Career_InSceneCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Career_InSceneCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on the element serializer having been constructed first, because it reads the
		/// static Instance.
		/// </summary>
		public ES3UserType_MOD_Career_InSceneCheckArray() : base(typeof(MOD.Career_InSceneCheck[]), ES3UserType_MOD_Career_InSceneCheck.Instance)
		{
			Instance = this;
		}
	}
}
