/*
 * Saves and loads MapRoomBgTriggerData, the element type of MapBgTrigger.TriggerDatas.
 * ConfigChecks is a List<BaseBranchCheck> whose serializer comes from ES3TypeMgr, and RoomCoverRes
 * uses the texture-reference user type. The in-place reader assigns the names it finds in the data
 * and skips unknown ones. The array type wraps this element type.
 */
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("ConfigChecks", "RoomCoverRes")]
    public class ES3UserType_MOD_MapRoomBgTriggerData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MapRoomBgTriggerData() : base(typeof(MOD.MapRoomBgTriggerData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.MapRoomBgTriggerData)obj;
            // BaseBranchCheck items are written through whatever serializer the manager resolves
            // for the list type. On read, the list is requested with no explicit serializer.
            writer.WriteProperty("ConfigChecks", instance.ConfigChecks, ES3TypeMgr.GetES3Type(typeof(List<BaseBranchCheck>)));
            writer.WriteProperty("RoomCoverRes", instance.RoomCoverRes, ES3UserType_TextureResourceReference.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.MapRoomBgTriggerData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "ConfigChecks":
                        instance.ConfigChecks = reader.Read<List<BaseBranchCheck>>();
                        break;
                    case "RoomCoverRes":
                        instance.RoomCoverRes = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// A new instance starts from MapRoomBgTriggerData's own initial field values, then takes
        /// whatever the saved data holds.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.MapRoomBgTriggerData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_MapRoomBgTriggerDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Takes the element serializer from ES3UserType_MOD_MapRoomBgTriggerData.Instance, so that
        /// type must be built first.
        /// </summary>
        public ES3UserType_MOD_MapRoomBgTriggerDataArray() : base(typeof(MOD.MapRoomBgTriggerData[]), ES3UserType_MOD_MapRoomBgTriggerData.Instance)
        {
            Instance = this;
        }
    }
}
