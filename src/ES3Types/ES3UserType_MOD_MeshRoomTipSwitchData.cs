/*
 * Saves and loads the nested MeshRoomTipConfigData.MeshRoomTipSwitchData, the items of
 * SwitchDatas, as four named properties: a List<BaseBranchCheck>, an enum tip type, a bool and a
 * localization key. It reuses the outer config's property names for UseDefaultDesc and
 * OverrideSceneDesc. Unknown saved names are skipped. The array type wraps this element type.
 */
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Checks", "TipType", "UseDefaultDesc", "OverrideSceneDesc")]
    public class ES3UserType_MOD_MeshRoomTipSwitchData : ES3ObjectType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The type handled here is the nested class, so references to it elsewhere must go through
        /// MeshRoomTipConfigData.MeshRoomTipSwitchData.
        /// </summary>
        public ES3UserType_MOD_MeshRoomTipSwitchData() : base(typeof(MOD.MeshRoomTipConfigData.MeshRoomTipSwitchData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.MeshRoomTipConfigData.MeshRoomTipSwitchData)obj;
            writer.WriteProperty("Checks", instance.Checks, ES3TypeMgr.GetES3Type(typeof(List<BaseBranchCheck>)));
            writer.WriteProperty("TipType", instance.TipType, ES3Type_enum.Instance);
            writer.WriteProperty("UseDefaultDesc", instance.UseDefaultDesc, ES3Type_bool.Instance);
            writer.WriteProperty("OverrideSceneDesc", instance.OverrideSceneDesc, ES3UserType_LocalizationKeyData.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.MeshRoomTipConfigData.MeshRoomTipSwitchData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Checks":
                        // Checks is read with no explicit serializer, relying on the reader to
                        // resolve List<BaseBranchCheck> from the generic argument.
                        instance.Checks = reader.Read<List<BaseBranchCheck>>();
                        break;
                    case "TipType":
                        instance.TipType = reader.Read<MeshRoomConfig.EMeshRoomTipType>(ES3Type_enum.Instance);
                        break;
                    case "UseDefaultDesc":
                        instance.UseDefaultDesc = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "OverrideSceneDesc":
                        instance.OverrideSceneDesc = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// A new entry starts with UseDefaultDesc true from its initializer, and only names present
        /// in the data overwrite it.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.MeshRoomTipConfigData.MeshRoomTipSwitchData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_MeshRoomTipSwitchDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads ES3UserType_MOD_MeshRoomTipSwitchData.Instance at construction, so the element
        /// type must exist first.
        /// </summary>
        public ES3UserType_MOD_MeshRoomTipSwitchDataArray() : base(typeof(MOD.MeshRoomTipConfigData.MeshRoomTipSwitchData[]), ES3UserType_MOD_MeshRoomTipSwitchData.Instance)
        {
            Instance = this;
        }
    }
}
