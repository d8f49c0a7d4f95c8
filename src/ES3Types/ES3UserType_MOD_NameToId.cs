/*
 * Stores a NameToId pair as the Type enum of sheet type and the Id int, and rebuilds it from those
 * two named properties. Writing uses the shared enum and int serializers. Reading creates a new
 * object, assigns whichever of the two keys are present, and skips any others.
 */
using MOD;
using Pathfinding;
using Sirenix.Serialization;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "Type", "Id" })]
    public class ES3UserType_MOD_NameToId : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_NameToId() : base(typeof(MOD.NameToId))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.NameToId)obj;

            // Type is written through the shared enum serializer, and Id as a plain int.
            writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
            writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.NameToId)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Type":
                        // The generic argument ESheetType tells the shared enum serializer which
                        // enum to produce for Type.
                        instance.Type = reader.Read<MOD.ESheetType>(ES3Type_enum.Instance);
                        break;
                    case "Id":
                        instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // A stream holding only Id = 7 returns an object with Id 7 and Type as the parameterless
        // constructor left it.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.NameToId();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
