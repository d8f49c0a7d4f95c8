/*
 * Stores a TraitToGameOption through Easy Save as a single property, "Opts", which is a list of
 * GamePlayEvent.BaseOption. Writing looks up the list serializer from Easy Save's type manager,
 * while reading lets the reader resolve it from the generic list type. The create overload builds
 * the object and fills it, and the array type hands each element to this type's Instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"Opts"})]
    public class ES3UserType_MOD_TraitEvent_TraitToGameOption : ES3ObjectType
    {
        public static ES3Type Instance;
        
        public ES3UserType_MOD_TraitEvent_TraitToGameOption() : base(typeof(MOD.TraitEvent.TraitToGameOption)) { Instance = this; priority = 1; }
        
        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.TraitEvent.TraitToGameOption)obj;
            
            // The list serializer is looked up on every write rather than cached in a field.
            writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.TraitEvent.TraitToGameOption)obj;
            foreach(var propertyName in reader.Properties) {
                switch(propertyName) {
                    case "Opts":
                        // Assigns the list the reader returns, replacing any list the object
                        // already held.
                        instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.TraitEvent.TraitToGameOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_TraitEvent_TraitToGameOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_TraitEvent_TraitToGameOptionArray() : base(typeof(MOD.TraitEvent.TraitToGameOption[]), ES3UserType_MOD_TraitEvent_TraitToGameOption.Instance)
        {
            Instance = this;
        }
    }
}
