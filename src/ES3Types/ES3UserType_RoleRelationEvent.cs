/*
 * Lets Easy Save 3 store and restore RoleRelationEvent and arrays of it. All five fields are
 * lists. Each is written through a handler fetched from the type manager for that list type and
 * read back with the handler inferred from the generic argument. Handling of the elements is left
 * to the type manager. The array handler captures the static Instance set in the object
 * constructor.
 */
using System.Collections.Generic;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "RelationNodes", "RelationTransitions", "SkillOverrideNodes", "CommonSkillOverrideNodes", "Opts" })]
    public class ES3UserType_RoleRelationEvent : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_RoleRelationEvent() : base(typeof(RoleRelationEvent))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RoleRelationEvent)obj;
            writer.WriteProperty("RelationNodes", instance.RelationNodes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<RoleRelationNode>)));
            writer.WriteProperty("RelationTransitions", instance.RelationTransitions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<RoleRelationTransition>)));
            writer.WriteProperty("SkillOverrideNodes", instance.SkillOverrideNodes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<RoleSkillOverrideNode>)));
            writer.WriteProperty("CommonSkillOverrideNodes", instance.CommonSkillOverrideNodes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<RoleCommonSkillOverrideNode>)));
            writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RoleRelationEvent)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "RelationNodes":
                        // Each list is assigned as a new object, replacing any list the instance
                        // held before loading.
                        instance.RelationNodes = reader.Read<List<RoleRelationNode>>();
                        break;
                    case "RelationTransitions":
                        instance.RelationTransitions = reader.Read<List<RoleRelationTransition>>();
                        break;
                    case "SkillOverrideNodes":
                        instance.SkillOverrideNodes = reader.Read<List<RoleSkillOverrideNode>>();
                        break;
                    case "CommonSkillOverrideNodes":
                        instance.CommonSkillOverrideNodes = reader.Read<List<RoleCommonSkillOverrideNode>>();
                        break;
                    case "Opts":
                        instance.Opts = reader.Read<List<GamePlayEvent.BaseOption>>();
                        break;
                    // Skipping unknown names keeps the reader on track. A list not present in the
                    // data stays as it was; in a freshly built object that means null, since the
                    // fields have no initializers.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RoleRelationEvent();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_RoleRelationEventArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Must be built after the object handler; otherwise ES3UserType_RoleRelationEvent.Instance
        /// is still null when it is passed to the base.
        /// </summary>
        public ES3UserType_RoleRelationEventArray() : base(typeof(RoleRelationEvent[]), ES3UserType_RoleRelationEvent.Instance)
        {
            Instance = this;
        }
    }
}
