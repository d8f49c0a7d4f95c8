using System;
using System.Collections.Generic;
using MOD;
using UnityEngine;

namespace MOD
{
    public class BattleRandomEvent_ItemChangeOption : BattleRandomEventBaseOption
    {
 
        public EAddChangeMode ChangeType;
        public bool UseRandomPool;
        public List<int> ItemPool = new List<int>();
        public int ItemId;
        public int ChangeCount;
        public bool EquipOnGet;
        public bool RemoveOnBattleEnd;

    }
}
    
#if MOD_OP
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("ChangeType", "UseRandomPool", "ItemPool", "ItemId", "ChangeCount", "EquipOnGet", "RemoveOnBattleEnd", "TargetType")]
    public class ES3UserType_MOD_BattleRandomEvent_ItemChangeOption : ES3ObjectType
    {
        public static ES3Type Instance;
        public ES3UserType_MOD_BattleRandomEvent_ItemChangeOption() : base(typeof(BattleRandomEvent_ItemChangeOption)) { Instance = this; priority=1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleRandomEvent_ItemChangeOption)obj;
            writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
            writer.WriteProperty("UseRandomPool", instance.UseRandomPool, ES3Type_bool.Instance);
            writer.WriteProperty("ItemPool", instance.ItemPool, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<System.Int32>)));
            writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
            writer.WriteProperty("ChangeCount", instance.ChangeCount, ES3Type_int.Instance);
            writer.WriteProperty("EquipOnGet", instance.EquipOnGet, ES3Type_bool.Instance);
            writer.WriteProperty("RemoveOnBattleEnd", instance.RemoveOnBattleEnd, ES3Type_bool.Instance);
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleRandomEvent_ItemChangeOption)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "ChangeType":
                        instance.ChangeType = reader.Read<EAddChangeMode>(ES3Type_enum.Instance);
                        break;
                    case "UseRandomPool":
                        instance.UseRandomPool = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "ItemPool":
                        instance.ItemPool = reader.Read<System.Collections.Generic.List<System.Int32>>();
                        break;
                    case "ItemId":
                        instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "ChangeCount":
                        instance.ChangeCount = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "EquipOnGet":
                        instance.EquipOnGet = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "RemoveOnBattleEnd":
                        instance.RemoveOnBattleEnd = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "TargetType":
                        instance.TargetType = reader.Read<BattleRandomEventBaseOption.ETargetType>(ES3Type_enum.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleRandomEvent_ItemChangeOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
    
    public class ES3UserType_MOD_BattleRandomEvent_ItemChangeOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_BattleRandomEvent_ItemChangeOptionArray() : base(typeof(BattleRandomEvent_ItemChangeOption[]), ES3UserType_MOD_BattleRandomEvent_ItemChangeOption.Instance)
        {
            Instance = this;
        }
    }
}
#endif
