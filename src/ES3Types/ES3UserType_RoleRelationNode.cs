/*
 * Lets Easy Save 3 store and restore RoleRelationNode and arrays of it. The three lists, one of
 * relation states and two of options, are written through handlers looked up from the type manager
 * and read back by name. Handling of the elements is left to that manager. Construction sets the
 * static Instance that the array handler captures.
 */
using System.Collections.Generic;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "TriggerStates", "OverrideOpts", "TouchOpts" })]
    public class ES3UserType_RoleRelationNode : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_RoleRelationNode() : base(typeof(RoleRelationNode))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RoleRelationNode)obj;
            writer.WriteProperty("TriggerStates", instance.TriggerStates, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<ERelationState>)));
            writer.WriteProperty("OverrideOpts", instance.OverrideOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
            // OverrideOpts and TouchOpts have the same list type, so only their property names
            // keep them apart in the data.
            writer.WriteProperty("TouchOpts", instance.TouchOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RoleRelationNode)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "TriggerStates":
                        instance.TriggerStates = reader.Read<List<ERelationState>>();
                        break;
                    case "OverrideOpts":
                        instance.OverrideOpts = reader.Read<List<GamePlayEvent.BaseOption>>();
                        break;
                    case "TouchOpts":
                        instance.TouchOpts = reader.Read<List<GamePlayEvent.BaseOption>>();
                        break;
                    // Unknown names are skipped. In a freshly built node, a list missing from the
                    // data stays null, since the class gives no initializers.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RoleRelationNode();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_RoleRelationNodeArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_RoleRelationNodeArray() : base(typeof(RoleRelationNode[]), ES3UserType_RoleRelationNode.Instance)
        {
            Instance = this;
        }
    }
}
