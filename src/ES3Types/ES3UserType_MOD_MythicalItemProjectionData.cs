/*
 * Converts a MythicalItemProjectionData to and from two named properties: the Grade enum and the
 * Cost int. Both use shared built-in serializers. Loading builds a new object and fills it by
 * name, so the two keys may arrive in either order, and unknown keys are skipped.
 */
using MOD;
using Pathfinding;
using Sirenix.Serialization;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "Grade", "Cost" })]
    public class ES3UserType_MOD_MythicalItemProjectionData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MythicalItemProjectionData() : base(typeof(MOD.MythicalItemProjectionData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.MythicalItemProjectionData)obj;

            // The same enum serializer instance handles every enum property in these files. The
            // concrete enum type comes from the member on write and from the generic argument on
            // read.
            writer.WriteProperty("Grade", instance.Grade, ES3Type_enum.Instance);
            writer.WriteProperty("Cost", instance.Cost, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.MythicalItemProjectionData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Grade":
                        // The generic argument tells the shared enum serializer which enum type to
                        // produce.
                        instance.Grade = reader.Read<global::EMythicalItemPriceGrade>(ES3Type_enum.Instance);
                        break;
                    case "Cost":
                        instance.Cost = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Data with Cost = 50 and no Grade key returns Cost 50, with Grade left as the
        // parameterless constructor set it.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.MythicalItemProjectionData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
