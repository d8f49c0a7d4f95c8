/*
 * Branch check for whether a record key exists, either in the open shop's own records or in the
 * hero's world event records. Exit and NoExit choose whether presence or absence passes.
 */
using System.Collections.Generic;
using Game;
using Sirenix.OdinInspector;
using GamePlayEvent.Record;

namespace Check.NPC
{
    [HelpLink("https://docs.example/mod-guide/checks#ue65u")]
    [LabelText("商店记录检测")]
    public class ShopRecordCheck : BaseBranchCheck
    {
        public enum EType
        {
            [LabelText("存在")]
            Exit,
            [LabelText("不存在")]
            NoExit
        }
        /// <summary>
        /// Chooses the record store: Element uses the open shop's records, World uses the scene
        /// hero's event records.
        /// </summary>
        [LabelText("记录类型")]
        public ERecordType RecordType = ERecordType.World;
        [LabelText("记录标识")]
        public string RecordKey;
        [LabelText("检测类型")]
        public EType Type;
        
        /// <summary>
        /// A RecordType value other than Element or World returns false.
        /// </summary>
        public override bool IsReach(MOD_Entity_BaseUnit element)
        {
            string worldKey = "";
            switch (RecordType)
            {
                case ERecordType.Element:
                    // A closed shop fails for both Exit and NoExit.
                    if (PrefabSingleton<UIShopPanel>.Instance.IsOpen == false)
                        return false;
                    // Element records are matched by the raw RecordKey.
                    MapRecordValue shopRecordVal = PrefabSingleton<UIShopPanel>.Instance.ShopUnitRecord.Records.Find(o => o.Key == this.RecordKey);
                    if (Type == EType.Exit)
                    {
                        if (shopRecordVal != null)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        //不存在
                        if (shopRecordVal == null)
                        {
                            return true;
                        }
                    }
                    break;
                case ERecordType.World:
                    // World records are stored under the key with "_ShopKey" appended, so a
                    // RecordKey of Sold is looked up as Sold_ShopKey.
                    worldKey = RecordKey + "_ShopKey";
                    // A null EventRecords list is replaced by an empty one, so this check can
                    // change the hero's saved info.
                    if (BattleHelper.SceneHeroData.Info.EventRecords == null)
                        BattleHelper.SceneHeroData.Info.EventRecords = new List<MapRecordValue>();
                    MapRecordValue record = BattleHelper.SceneHeroData.Info.EventRecords.Find(o => o.Key == worldKey);
                    if (Type == EType.Exit)
                    {
                        if (record != null)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        //不存在
                        if (record == null)
                        {
                            return true;
                        }
                    }
                    // A record that doesn't meet the test falls through to false, just like an
                    // unhandled type.
                    break;
            }
            return false;
        }
    }
}
