/*
 * Converts a RoleCommonSkillOverrideNode object to and from ES3 save data. It stores an enum
 * SkillType, an int RelationId and a List of GamePlayEvent.BaseOption under matching keys.
 * ReadObject assigns whichever of those keys it finds, in any order, and skips the rest. The
 * one-argument overload creates the object first and then fills it the same way.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace ES3Types
{
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] { "SkillType", "RelationId", "Opts" })]
    public class ES3UserType_RoleCommonSkillOverrideNode : ES3ObjectType
    {
        // Null until this converter is constructed. The array converter reads it at its own
        // construction.
        public static ES3Type Instance = null;

        public ES3UserType_RoleCommonSkillOverrideNode() : base(typeof(RoleCommonSkillOverrideNode)) { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RoleCommonSkillOverrideNode)obj;
            
            // SkillType goes through the general enum converter, and on load it is read back as
            // ERelationCommonSKill. Changing the field's enum type therefore changes how stored
            // values are interpreted.
            writer.WriteProperty("SkillType", instance.SkillType, ES3Type_enum.Instance);
            writer.WriteProperty("RelationId", instance.RelationId, ES3Type_int.Instance);
            // The Opts converter is looked up by the exact generic type
            // List<GamePlayEvent.BaseOption>. The read side uses that same type argument.
            writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RoleCommonSkillOverrideNode)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "SkillType":
                        // The type argument ERelationCommonSKill tells the enum converter which
                        // enum to produce.
                        instance.SkillType = reader.Read<ERelationCommonSKill>(ES3Type_enum.Instance);
                        break;
                    case "RelationId":
                        instance.RelationId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "Opts":
                        // No explicit ES3Type is passed here. The list type in the angle brackets
                        // has to match the one the writer looked up.
                        instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
                        break;
                    // Stored names with no case, for example a key no longer written, are skipped
                    // so the remaining properties still load.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Fields absent from the data keep the values RoleCommonSkillOverrideNode's parameterless
        // constructor gave them.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RoleCommonSkillOverrideNode();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_RoleCommonSkillOverrideNodeArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element converter must already exist when this runs. Otherwise its static Instance
        /// is still null when it is handed to the base.
        /// </summary>
        public ES3UserType_RoleCommonSkillOverrideNodeArray() : base(typeof(RoleCommonSkillOverrideNode[]), ES3UserType_RoleCommonSkillOverrideNode.Instance)
        {
            Instance = this;
        }
    }
}
