using System;
using System.Collections.Generic;
using MOD;


namespace MOD
{
    /// <summary>
    /// 随机场景事件记录
    /// </summary>
    public class BattleSceneRandomEventRecord
    {
        public EBattleSceneType SceneType;
        public List<int> RandomEvents = new List<int>();
    }
}
    
#if MOD_OP
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("SceneType", "RandomEvents")]
    public class ES3UserType_MOD_BattleSceneRandomEventRecord : ES3ObjectType
    {
        public static ES3Type Instance;
        public ES3UserType_MOD_BattleSceneRandomEventRecord() : base(typeof(BattleSceneRandomEventRecord)) { Instance = this; priority=1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSceneRandomEventRecord)obj;
            writer.WriteProperty("SceneType", instance.SceneType, ES3Type_enum.Instance);
            writer.WriteProperty("RandomEvents", instance.RandomEvents, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<System.Int32>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSceneRandomEventRecord)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "SceneType":
                        instance.SceneType = reader.Read<MOD.EBattleSceneType>(ES3Type_enum.Instance);
                        break;
                    case "RandomEvents":
                        instance.RandomEvents = reader.Read<System.Collections.Generic.List<System.Int32>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleSceneRandomEventRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
    
    public class ES3UserType_MOD_BattleSceneRandomEventRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;
        public ES3UserType_MOD_BattleSceneRandomEventRecordArray() : base(typeof(BattleSceneRandomEventRecord[]), ES3UserType_MOD_BattleSceneRandomEventRecord.Instance) { Instance = this; }
    }
}
#endif
