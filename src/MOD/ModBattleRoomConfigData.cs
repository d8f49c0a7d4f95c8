using System;
using System.Collections.Generic;
using MOD;

namespace MOD
{
    public class BattleRoomConfigData
    {

        public bool IsNoise;

        public float CameraSize;

        public UnityEngine.Vector2 CameraOffset;

        public AudioTrigger Auido;

        public EBattleSceneType SceneType;

        public List<BattleSkillEffectData> Effects = new List<BattleSkillEffectData>();

    }
}
    
#if MOD_OP
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("IsNoise", "CameraSize", "CameraOffset", "Auido", "SceneType", "Effects")]
    public class ES3UserType_MOD_BattleRoomConfigData : ES3ObjectType
    {
        public static ES3Type Instance;
        public ES3UserType_MOD_BattleRoomConfigData() : base(typeof(BattleRoomConfigData)) { Instance = this; priority=1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleRoomConfigData)obj;
            writer.WriteProperty("IsNoise", instance.IsNoise, ES3Type_bool.Instance);
            writer.WriteProperty("CameraSize", instance.CameraSize, ES3Type_float.Instance);
            writer.WriteProperty("CameraOffset", instance.CameraOffset, ES3Type_Vector2.Instance);
            writer.WriteProperty("Auido", instance.Auido, ES3UserType_AudioTrigger.Instance);
            writer.WriteProperty("SceneType", instance.SceneType, ES3Type_enum.Instance);
            writer.WriteProperty("Effects", instance.Effects, ES3Internal.ES3TypeMgr.GetOrCreateES3Type(typeof(System.Collections.Generic.List<MOD.BattleSkillEffectData>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleRoomConfigData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "IsNoise":
                        instance.IsNoise = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CameraSize":
                        instance.CameraSize = reader.Read<System.Single>(ES3Type_float.Instance);
                        break;
                    case "CameraOffset":
                        instance.CameraOffset = reader.Read<UnityEngine.Vector2>(ES3Type_Vector2.Instance);
                        break;
                    case "Auido":
                        instance.Auido = reader.Read<global::AudioTrigger>(ES3UserType_AudioTrigger.Instance);
                        break;
                    case "SceneType":
                        instance.SceneType = reader.Read<EBattleSceneType>(ES3Type_enum.Instance);
                        break;
                    case "Effects":
                        instance.Effects = reader.Read<System.Collections.Generic.List<MOD.BattleSkillEffectData>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleRoomConfigData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
    
    public class ES3UserType_MOD_BattleRoomConfigDataArray : ES3ArrayType
    {
        public static ES3Type Instance;
        public ES3UserType_MOD_BattleRoomConfigDataArray() : base(typeof(BattleRoomConfigData[]), ES3UserType_MOD_BattleRoomConfigData.Instance) { Instance = this; }
    }
}
#endif
