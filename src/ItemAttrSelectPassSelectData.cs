/*
 * Decides whether a role passes an option by checking that it owns every listed item and has at
 * least the listed amount of each extra attribute, then optionally spends them. GetResult runs the
 * attribute test first through CheckAttr. It runs the item test through CheckItem only if the
 * attribute test did not fail, and removes items through ConsumeItem when IsConsumeItem is set.
 * ConsumeAttr deducts attributes last, and only when the final result is Success. The callback
 * receives Success, Fail, or None when neither test applies, and GetShowDesc builds the localized
 * prompt from the same Items and Attrs lists.
 */
using MOD;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine.Events;
using static Game.BattleRole;

/// <summary>
/// 获取道具的信息
/// </summary>
public class ItemAttrSelectPassSelectData : BaseSelectData
{
    /// <summary>
    /// When set, items that pass the check are removed from the role; when clear, the items must
    /// still be owned but are kept.
    /// </summary>
    [LabelText("消耗道具")]
    public bool IsConsumeItem;

    [LabelText("选择的物品")]
    [ShowIf("IsConsumeItem",true)]
    public NameToIdList Items = new NameToIdList();

    [LabelText("消耗属性")]
    public bool IsConsumeAttr;

    [LabelText("属性消耗列表")]
    [ShowIf("IsConsumeAttr", true)]
    public List<ExtraAttributeValue> Attrs = new List<ExtraAttributeValue>();

    /// <summary>
    /// 获得结果
    /// </summary>
    public override async Task GetResult(UnityAction<EDiceResult> callback, Game.BattleRole role, bool BigAll = true, EDiceResult fixedResult = EDiceResult.None
        , PseudorandomDiceResultData pseudorandomDiceData = null) 
    {
        EDiceResult result = EDiceResult.None;
        bool consumeAttr = false;
        // The attribute test runs if IsConsumeAttr is set or any entry has a non-zero AttrType;
        // with neither, result stays None at this point.
        if (IsConsumeAttr || (Attrs != null && Attrs.Find(o => o != null && o.AttrType != 0) != null))
        {
            //如果还存在有的属性，检测属性
            if (CheckAttr(role))
            {
                result = EDiceResult.Success;
                // Remembers that the attributes passed so they can be deducted at the end, after
                // the item step has had its chance to fail.
                consumeAttr = true;
            }
            else 
            {
                result = EDiceResult.Fail;
            }
        }
        if (IsConsumeItem || (Items != null && Items.Ids != null && Items.Ids.Count != 0))
        {
            //属性检测未失败时，检测物品
            if (result != EDiceResult.Fail)
            {
                if (!CheckItem(role))
                {
                    result = EDiceResult.Fail;
                }
                else
                {
                    // On success the listed items are removed only when IsConsumeItem is set.
                    result = EDiceResult.Success;
                    if (IsConsumeItem)
                        await ConsumeItem(role);
                }
            }
        }

        // Deducting last means a failed item check leaves attributes untouched: enough attributes
        // but a missing item gives Fail and no deduction. If neither test ran, result is None and
        // nothing is spent.
        if (consumeAttr && result == EDiceResult.Success)
            await ConsumeAttr(role);

        callback.Invoke(result);
    }

    /// <summary>
    /// 是否存在这些东东
    /// </summary>
    /// <returns></returns>
    public bool CheckItem(Game.BattleRole role) 
    {
        // Every listed id must match an item in role.AllItem by Id; the first missing id returns
        // false, and an empty list returns true.
        for (int i = 0; i < Items.Ids.Count; i++)
        {
            int id = Items.Ids[i];
            MOD_Dynamic_Item md = role.AllItem.Find(o => o.Id == id);
            if (md == null)
                return false;
        }
        return true;
    }

    /// <summary>
    /// 消耗物品
    /// </summary>
    /// <param name="role"></param>
    public async Task ConsumeItem(Game.BattleRole role)
    {
        //彻底移除这些道具
        for (int i = 0; i < Items.Ids.Count; ++i)
        {
            int id = Items.Ids[i];

            // Each listed id is looked up and removed in list order, and each removal is awaited
            // before the next lookup.
            MOD_Dynamic_Item md = role.AllItem.Find(o => o.Id == id);
            await role.Data.RemoveItem(false, md);
        }
    }

    //检测属性是否足够
    public bool CheckAttr(Game.BattleRole role)
    {
        //检测属性
        for (int i = 0; i < Attrs.Count; i++)
        {
            ExtraAttributeValue attrValue = Attrs[i];
            // A requirement fails only when its amount exceeds the role's current value, so equal
            // is enough: needing 5 with 5 passes, needing 5 with 4 fails. Entries are checked
            // whatever their AttrType.
            int infoAttrValue = role.Data.GetRoleExtraAttrValue(attrValue.AttrType);
            int getAttrValue = attrValue.GetValue(true);
            if (getAttrValue > infoAttrValue)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 消耗属性
    /// </summary>
    /// <param name="role"></param>
    /// <returns></returns>
    public async Task ConsumeAttr(Game.BattleRole role)
    {
        for (int i = 0; i < Attrs.Count; i++)
        {
            ExtraAttributeValue attrValue = Attrs[i];
            // The amount here comes from GetValue(false), not the GetValue(true) that CheckAttr
            // tests against, and is negated so a value of 3 becomes the change string "-3".
            int deductionAttrValue = -attrValue.GetValue(false);
            MOD.ChangeAttrData changeAttrData = new MOD.ChangeAttrData(
                attrValue.AttrType, deductionAttrValue.ToString(), false);
            await role.Data.ChangeAttr(true, changeAttrData, "", true, true, null);
        }
    }

    public override string GetShowDesc()
    {
        string itemsDesc = "";
        if (Items != null)
        {
            // Item names are joined with "、", and the separator is added even when an id has no
            // item data, so ids A, B and C give "A、B、C".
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
            // The template depends on whether the items are consumed or only used, and the joined
            // names fill its placeholder.
            if (!IsConsumeItem)
            {
                interactGlobalConst = Singleton<LocalizationHandler>.Instance.GetGlobalValue("使用道具提示");
            }
            else 
            {
                interactGlobalConst = Singleton<LocalizationHandler>.Instance.GetGlobalValue("消耗道具提示");
            }
            itemsDesc = string.Format(interactGlobalConst ,  itemsDesc);
            if (!string.IsNullOrEmpty(attrDesc))
            {
                // When both lists give text, the formatted item part comes first and the attribute
                // text is appended after a "、".
                desc = itemsDesc + "、" + attrDesc;
            }
            else 
            {
                desc = itemsDesc;
            }
        }
        else if (!string.IsNullOrEmpty(attrDesc))
        {
            // With no item text, only the attribute text fills a separate template; when neither
            // list gives text, the result is an empty string.
            desc = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("完成行动") ,  attrDesc);
        }

        return desc;
    }
}
