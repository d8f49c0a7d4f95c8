/*
 * Changes only the prompt text of the item-and-attribute check, while GetResult, CheckItem,
 * CheckAttr and both consume steps are inherited unchanged from ItemAttrSelectPassSelectData.
 * GetShowDesc joins item names and attribute text exactly as the base class does, including the
 * "、" separators and the empty result when both lists give no text, but fills separate localized
 * templates.
 */
using MOD;
using Sirenix.OdinInspector;
using UnityEngine.Events;
using static Game.BattleRole;

/// <summary>
/// 道具属性扩展选择信息
/// </summary>
public class ItemProcessItemAttrSelectPassSelectData : ItemAttrSelectPassSelectData
{
    public override string GetShowDesc()
    {
        string itemsDesc = "";
        if (Items != null)
        {
            for (int i = 0; i < Items.Ids.Count; ++i)
            {
                MOD.ItemData itemData = Singleton<ResManager>.Instance.ItemFactory.Find(Items.Ids[i]);
                if (itemData != null && itemData.ItemName != null)
                    itemsDesc += itemData.ItemName.GetValue();
                if (i != Items.Ids.Count - 1)
                    itemsDesc += "、";
            }
        }
        string attrDesc = "";
        if (Attrs != null)
        {
            for (int i = 0; i < Attrs.Count; ++i)
            {
                attrDesc += Attrs[i].GetShowDesc();
                if (i != Attrs.Count - 1)
                    attrDesc += "、";
            }
        }
        string desc = "";
        if (!string.IsNullOrEmpty(itemsDesc))
        {
            string interactGlobalConst = "";
            // This is the same used-versus-consumed choice as in the base class, but it reads the
            // extra-item templates instead.
            if (!IsConsumeItem)
            {
                interactGlobalConst = Singleton<LocalizationHandler>.Instance.GetGlobalValue("额外使用道具提示");
            }
            else
            {
                interactGlobalConst = Singleton<LocalizationHandler>.Instance.GetGlobalValue("额外消耗道具提示");
            }
            itemsDesc = string.Format(interactGlobalConst, itemsDesc);
            if (!string.IsNullOrEmpty(attrDesc))
            {
                desc = itemsDesc + "、" + attrDesc;
            }
            else
            {
                desc = itemsDesc;
            }
        }
        else if (!string.IsNullOrEmpty(attrDesc))
        {
            // With attributes but no items, this uses a different template from the one the base
            // class uses in the same case.
            desc = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("直接成功"), attrDesc);
        }

        return desc;        
    }
}
