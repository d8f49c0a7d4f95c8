/*
 * Saves and loads ActiveHeroModelOption objects through Easy Save 3 by writing IsShow and _baseKey
 * as named properties and reading them back by name. Loading goes through ReadObject<T>(reader),
 * which builds a fresh object and hands it to the overload that fills an existing one. The array
 * type reuses the element serializer through its static Instance, so that serializer must already
 * be constructed when the array type is created.
 */
using GamePlayEvent.TimeLine;
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "IsShow", "_baseKey" })]
    public class ES3UserType_GamePlayEvent_TimeLine_ActiveHeroModelOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_TimeLine_ActiveHeroModelOption() : base(typeof(ActiveHeroModelOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (ActiveHeroModelOption)obj;
            writer.WriteProperty("IsShow", instance.IsShow, ES3Type_bool.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (ActiveHeroModelOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "IsShow":
                        instance.IsShow = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        // Names not matched above fall through to Skip, so unrecognised data does
                        // not stop the load. String switches compare exactly, so a case variant
                        // such as isShow also lands here.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new ActiveHeroModelOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_TimeLine_ActiveHeroModelOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element serializer's static Instance at this moment. It is null until
        /// ES3UserType_GamePlayEvent_TimeLine_ActiveHeroModelOption has been constructed.
        /// </summary>
        public ES3UserType_GamePlayEvent_TimeLine_ActiveHeroModelOptionArray() : base(typeof(ActiveHeroModelOption[]), ES3UserType_GamePlayEvent_TimeLine_ActiveHeroModelOption.Instance)
        {
            Instance = this;
        }
    }
}
