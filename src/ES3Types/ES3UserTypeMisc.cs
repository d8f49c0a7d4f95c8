/*
 * Converts an exploration relation skill check, which stores a single int, to and from named ES3
 * properties, and provides a serializer for arrays of it. The write side emits RelationId, and the
 * read side assigns it when found and skips other names. The array serializer reuses the element
 * serializer's static Instance, so the element type must be constructed first.
 */
using ES3Internal;
using MOD;
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3PropertiesAttribute(new string[]
    {
        "RelationId"
    })]
    public class ES3UserType_MOD_Buff_ExploreRelationSkillCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_ExploreRelationSkillCheck() : base(typeof(MOD.Buff_ExploreRelationSkillCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_ExploreRelationSkillCheck)obj;
            
            writer.WriteProperty("RelationId", instance.RelationId, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_ExploreRelationSkillCheck)obj;
            // With RelationId 5 plus an unlisted key in the stream, the field becomes 5 and the
            // other entry is skipped.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "RelationId":
                        instance.RelationId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A stream without RelationId returns the constructor's value, which is 0 when neither
            // the constructor nor a field initializer sets one.
            var instance = new MOD.Buff_ExploreRelationSkillCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Buff_ExploreRelationSkillCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures the element serializer when this array type is built, so it depends on that
        /// serializer already existing.
        /// </summary>
        public ES3UserType_MOD_Buff_ExploreRelationSkillCheckArray() : base(typeof(MOD.Buff_ExploreRelationSkillCheck[]), ES3UserType_MOD_Buff_ExploreRelationSkillCheck.Instance)
        {
            Instance = this;
        }
    }
}
