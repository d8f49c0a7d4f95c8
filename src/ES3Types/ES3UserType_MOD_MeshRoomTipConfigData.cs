/*
 * Saves and loads MeshRoomTipConfigData: an enum default tip type, a bool, a localization key, and
 * a list of nested MeshRoomTipSwitchData entries. The list is serialized through the serializer
 * ES3TypeMgr resolves for the nested type. Reading assigns recognised names in the order they
 * appear and skips unknown ones. The parameterless read starts from a new object, so its
 * initializers (DefaultTipType None, UseDefaultDesc true) stand in for missing names. The array
 * type wraps this element type.
 */
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("DefaultTipType", "UseDefaultDesc", "OverrideSceneDesc", "SwitchDatas")]
    public class ES3UserType_MOD_MeshRoomTipConfigData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MeshRoomTipConfigData() : base(typeof(MOD.MeshRoomTipConfigData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.MeshRoomTipConfigData)obj;
            // The enum is MeshRoomConfig.EMeshRoomTipType, written through the shared enum
            // serializer, so the read side must name the same enum as its generic argument.
            writer.WriteProperty("DefaultTipType", instance.DefaultTipType, ES3Type_enum.Instance);
            writer.WriteProperty("UseDefaultDesc", instance.UseDefaultDesc, ES3Type_bool.Instance);
            writer.WriteProperty("OverrideSceneDesc", instance.OverrideSceneDesc, ES3UserType_LocalizationKeyData.Instance);
            writer.WriteProperty("SwitchDatas", instance.SwitchDatas, ES3TypeMgr.GetES3Type(typeof(List<MOD.MeshRoomTipConfigData.MeshRoomTipSwitchData>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.MeshRoomTipConfigData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "DefaultTipType":
                        instance.DefaultTipType = reader.Read<MeshRoomConfig.EMeshRoomTipType>(ES3Type_enum.Instance);
                        break;
                    case "UseDefaultDesc":
                        // UseDefaultDesc is overwritten only when present, so a save that lacks it
                        // keeps true on a new object.
                        instance.UseDefaultDesc = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "OverrideSceneDesc":
                        instance.OverrideSceneDesc = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
                        break;
                    case "SwitchDatas":
                        // Each switch entry is read through the list type, which relies on the
                        // MeshRoomTipSwitchData user type for its items.
                        instance.SwitchDatas = reader.Read<List<MOD.MeshRoomTipConfigData.MeshRoomTipSwitchData>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.MeshRoomTipConfigData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_MeshRoomTipConfigDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures ES3UserType_MOD_MeshRoomTipConfigData.Instance at construction, so that type
        /// must be created first.
        /// </summary>
        public ES3UserType_MOD_MeshRoomTipConfigDataArray() : base(typeof(MOD.MeshRoomTipConfigData[]), ES3UserType_MOD_MeshRoomTipConfigData.Instance)
        {
            Instance = this;
        }
    }
}
