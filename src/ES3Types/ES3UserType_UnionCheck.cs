/*
 * Serializes UnionCheck for ES3 as two properties: Checks, a list of lists of BaseBranchCheck, and
 * the string _key. WriteObject writes both by name, the fill overload of ReadObject assigns
 * whichever it finds, and the create overload makes an empty UnionCheck and passes it to the fill
 * overload.
 */
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Checks", "_key")]
    public class ES3UserType_UnionCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_UnionCheck() : base(typeof(UnionCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (UnionCheck)obj;

            // The nested list is looked up as one closed type, List<List<BaseBranchCheck>>, and
            // the Checks read case asks for that same type.
            writer.WriteProperty("Checks", instance.Checks, ES3TypeMgr.GetES3Type(typeof(List<List<BaseBranchCheck>>)));
            writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnionCheck)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Checks":
                        // The whole nested list is replaced. An empty stored list gives an empty
                        // Checks, while a missing Checks entry leaves the field untouched.
                        instance.Checks = reader.Read<List<List<BaseBranchCheck>>>();
                        break;
                    case "_key":
                        instance._key = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Fields absent from the data keep the values UnionCheck's constructor gives them.
            var instance = new UnionCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_UnionCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Depends on ES3UserType_UnionCheck having been constructed first, since its Instance is
        /// passed as the element serializer.
        /// </summary>
        public ES3UserType_UnionCheckArray() : base(typeof(UnionCheck[]), ES3UserType_UnionCheck.Instance)
        {
            Instance = this;
        }
    }
}
