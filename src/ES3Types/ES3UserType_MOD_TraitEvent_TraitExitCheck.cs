/*
 * Saves and loads a TraitExitCheck through Easy Save as an integer Id and an IsExit flag.
 * WriteObject writes both by name. The fill overload assigns whichever of them it finds and skips
 * anything else, and the create overload supplies a fresh object to fill. The array type handles
 * each element with this type's Instance.
 */
using System;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"Id", "IsExit"})]
    public class ES3UserType_MOD_TraitEvent_TraitExitCheck : ES3ObjectType
    {
        public static ES3Type Instance;
        
        public ES3UserType_MOD_TraitEvent_TraitExitCheck() : base(typeof(MOD.TraitEvent.TraitExitCheck)) { Instance = this; priority = 1; }
        
        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.TraitEvent.TraitExitCheck)obj;
            
            writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
            writer.WriteProperty("IsExit", instance.IsExit, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.TraitEvent.TraitExitCheck)obj;
            // Because matching is by name, data holding the two properties in either order loads
            // the same.
            foreach(var propertyName in reader.Properties) {
                switch(propertyName) {
                    case "Id":
                        instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "IsExit":
                        instance.IsExit = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // If IsExit is missing from the save, it keeps the constructor's value.
            var instance = new MOD.TraitEvent.TraitExitCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_TraitEvent_TraitExitCheckArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_TraitEvent_TraitExitCheckArray() : base(typeof(MOD.TraitEvent.TraitExitCheck[]), ES3UserType_MOD_TraitEvent_TraitExitCheck.Instance)
        {
            Instance = this;
        }
    }
}
