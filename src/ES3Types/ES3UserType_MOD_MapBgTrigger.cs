/*
 * Saves and loads MapBgTrigger. DefaultMapBg goes through the texture-reference user type, and
 * TriggerDatas goes through the serializer ES3TypeMgr resolves for List<MapRoomBgTriggerData>,
 * which in turn depends on how MapRoomBgTriggerData elements are serialized. Reading assigns each
 * recognised name as it appears and skips the rest. The array type wraps this element type.
 */
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("DefaultMapBg", "TriggerDatas")]
    public class ES3UserType_MOD_MapBgTrigger : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MapBgTrigger() : base(typeof(MOD.MapBgTrigger))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.MapBgTrigger)obj;
            // The texture-reference serializer is read from its static Instance at write time, so
            // that type must already be constructed.
            writer.WriteProperty("DefaultMapBg", instance.DefaultMapBg, ES3UserType_TextureResourceReference.Instance);
            writer.WriteProperty("TriggerDatas", instance.TriggerDatas, ES3TypeMgr.GetES3Type(typeof(List<MOD.MapRoomBgTriggerData>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.MapBgTrigger)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "DefaultMapBg":
                        instance.DefaultMapBg = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
                        break;
                    case "TriggerDatas":
                        instance.TriggerDatas = reader.Read<List<MOD.MapRoomBgTriggerData>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.MapBgTrigger();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_MapBgTriggerArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads ES3UserType_MOD_MapBgTrigger.Instance when constructed, so the element type has to
        /// exist first or a null element serializer is passed.
        /// </summary>
        public ES3UserType_MOD_MapBgTriggerArray() : base(typeof(MOD.MapBgTrigger[]), ES3UserType_MOD_MapBgTrigger.Instance)
        {
            Instance = this;
        }
    }
}
