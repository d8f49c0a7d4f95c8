/*
 * Lets Easy Save 3 store and restore RoleRelationTransition and arrays of it. It holds four lists:
 * two of relation states, one of branch checks and one of options. Each is written through a list
 * handler fetched from the type manager and read back by name, with the handler inferred from the
 * generic argument. The array handler captures the static Instance set when the object handler is
 * built.
 */
using System.Collections.Generic;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "FromStates", "ToStates", "Checks", "Funcs" })]
    public class ES3UserType_RoleRelationTransition : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_RoleRelationTransition() : base(typeof(RoleRelationTransition))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RoleRelationTransition)obj;
            writer.WriteProperty("FromStates", instance.FromStates, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<ERelationState>)));
            // FromStates and ToStates share a list type, so the property names alone keep them
            // apart.
            writer.WriteProperty("ToStates", instance.ToStates, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<ERelationState>)));
            writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BaseBranchCheck>)));
            writer.WriteProperty("Funcs", instance.Funcs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RoleRelationTransition)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "FromStates":
                        instance.FromStates = reader.Read<List<ERelationState>>();
                        break;
                    case "ToStates":
                        instance.ToStates = reader.Read<List<ERelationState>>();
                        break;
                    case "Checks":
                        // Each read assigns a new list, replacing whatever the object held.
                        instance.Checks = reader.Read<List<BaseBranchCheck>>();
                        break;
                    case "Funcs":
                        instance.Funcs = reader.Read<List<GamePlayEvent.BaseOption>>();
                        break;
                    // Unknown names are skipped. On a freshly built transition, a list absent from
                    // the data stays null, so code that reads loaded data may meet null lists.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RoleRelationTransition();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_RoleRelationTransitionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_RoleRelationTransitionArray() : base(typeof(RoleRelationTransition[]), ES3UserType_RoleRelationTransition.Instance)
        {
            Instance = this;
        }
    }
}
