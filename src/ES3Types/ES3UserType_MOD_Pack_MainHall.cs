/*
 * Saves and loads a MOD_Pack_MainHall through three named properties: a list of stages, a
 * person-dialog object and an editor sheet key string. The stage list's serializer is fetched from
 * the type manager on each write. The dialog goes through its own user-type serializer's Instance.
 * Loading builds a new object and assigns each recognised name, skipping the rest.
 */
using Pathfinding;
using UnityEngine;
using Sirenix.Serialization;
using System.Collections.Generic;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "Stages", "PersonDialog", "EditorSheetKey" })]
    public class ES3UserType_MOD_Pack_MainHall : ES3ObjectType
    {
        public static ES3Type Instance;

        // MOD_Pack_MainHall is in the global namespace. The global:: qualifier makes the name
        // resolve there rather than against anything in the ES3Types namespace.
        public ES3UserType_MOD_Pack_MainHall() : base(typeof(global::MOD_Pack_MainHall))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::MOD_Pack_MainHall)obj;

            // No serializer field exists for List<MOD_Pack_Stage> here, so it is looked up by type
            // on every write.
            writer.WriteProperty("Stages", instance.Stages, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Pack_Stage>)));
            // PersonDialog uses the dialog serializer's Instance, which must already be
            // constructed when the hall is written.
            writer.WriteProperty("PersonDialog", instance.PersonDialog, ES3UserType_MOD_Pack_PersonDialog.Instance);
            writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::MOD_Pack_MainHall)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Stages":
                        // The stage list serializer is inferred from the generic argument,
                        // matching the type the write side looks up.
                        instance.Stages = reader.Read<System.Collections.Generic.List<global::MOD_Pack_Stage>>();
                        break;
                    case "PersonDialog":
                        instance.PersonDialog = reader.Read<global::MOD_Pack_PersonDialog>(ES3UserType_MOD_Pack_PersonDialog.Instance);
                        break;
                    case "EditorSheetKey":
                        instance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // If the stream has no Stages entry, the returned hall keeps the list its parameterless
        // constructor gives it.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::MOD_Pack_MainHall();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
