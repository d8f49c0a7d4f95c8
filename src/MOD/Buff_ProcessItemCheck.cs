/*
 * Checks the item obtained from processing, whose id arrives as the only element of args. It tests
 * the item against three optional filters: a specific ItemId, an ItemType, and the presence or
 * absence of the CanThrow attribute in the item's config. A filter left at its default passes. The
 * result is true only when the config exists and all three filters pass.
 */
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("检查加工获得道具(只能与加工成功后的触发节点使用)")]
    public class Buff_ProcessItemCheck : BaseBuffCheck
    {
        [LabelText("道具id")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public int ItemId = 0;//检查道具
        [LabelText("道具类型")]
        public EItemType ItemType = EItemType.None;//检查道具
        [LabelText("检查可投掷属性")]
        public bool CheckCanThrow = false;
        [LabelText("是否可投掷")]
        [ShowIf("@CheckCanThrow == true")]
        public bool CanThrow = false;
        public override bool IsReach(BuffData buff, params object[] args)
        {
            // Exactly one argument is required, and it is cast directly to int, so an argument of
            // another type raises an InvalidCastException instead of returning false.
            if (null != args && args.Length == 1)
            {
                int itemId = (int)args[0];
                var itemConfig = ResManager.Instance.ItemFactory.GetConfig(itemId);
                if(null != itemConfig)
                {
                    bool itemIdCheck = true;
                    // An ItemId of 0 or below disables the id filter.
                    if (ItemId > 0)
                    {
                        itemIdCheck = ItemId == itemId;
                    }
                    bool itemTypeCheck = true;
                    if (ItemType != EItemType.None)
                    {
                        itemTypeCheck = ItemType == itemConfig.ItemType;
                    }
                    bool canThrowCheck = true;
                    // CanThrow chooses whether the attribute must be present or must be absent,
                    // e.g. CanThrow false rejects a throwable item.
                    if(CheckCanThrow)
                    {
                        if(CanThrow)
                        {
                            canThrowCheck = itemConfig.ItemAttrValue.Contains(EItemAttr.CanThrow);
                        }
                        else
                        {
                            canThrowCheck = !itemConfig.ItemAttrValue.Contains(EItemAttr.CanThrow);
                        }
                    }
                    if (itemIdCheck && itemTypeCheck && canThrowCheck)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
