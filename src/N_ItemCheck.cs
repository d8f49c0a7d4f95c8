/*
 * Tests whether a role holds items. The role is either the NPC looked up by RoleKey or, when
 * RoleKey is empty, the scene hero. Criteria are tried in a fixed priority: a non-empty Tag, then
 * NeedItems, then OneOfItems, then the single Id. The first criterion present decides the result,
 * and later ones are ignored. Type switches each test between presence (Exit) and absence
 * (NoExit). The ShowIf conditions only hide item fields in the inspector; IsReach still applies
 * the priority order itself.
 */
using System.Collections.Generic;
using Game;
using MOD;
using Sirenix.OdinInspector;

/// <summary>
/// 道具检测
/// </summary>
[Sirenix.OdinInspector.LabelText("道具检测")]
[HelpLink("https://docs.example/branch-checks#k5j62")]
public class N_ItemCheck : BaseBranchCheck
{
    /// <summary>
    /// 角色标识
    /// </summary>
    [LabelText("角色标识")]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo." + nameof(CreatorHelper.ModuleEditorInfo.NpcList))]
    public string RoleKey;

    /// <summary>
    /// 比对物品标记
    /// </summary>
    [LabelText("检测物品标记")]
    public string Tag;

    /// <summary>
    /// 道具ID
    /// </summary>
    [LabelText("道具ID")]
    [ShowIf("@NeedItems.Ids.Count==0&&OneOfItems.Ids.Count==0")]
    public NameToId Id = new NameToId() { Type = ESheetType.Item };

    /// <summary>
    /// 只需具有其中之一
    /// </summary>
    [LabelText("只需具有其中之一")]
    [ShowIf("@NeedItems.Ids.Count==0&&Id.Id==0")]
    public NameToIdList OneOfItems = new NameToIdList() { Type = ESheetType.Item };

    /// <summary>
    /// 必须具有的物品
    /// </summary>
    [LabelText("必须具有的物品")]
    [ShowIf("@OneOfItems.Ids.Count==0&&Id.Id==0")]
    public NameToIdList NeedItems = new NameToIdList() { Type = ESheetType.Item };


    /// <summary>
    /// 检测类型
    /// </summary>
    [LabelText("比对类型")]
    public EType Type;

    public enum EType
    {
        [LabelText("存在")]
        Exit,

        [LabelText("不存在")]
        NoExit
    }
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        BattleRole role = null;
        if (!string.IsNullOrEmpty(RoleKey))
        {
            // When RoleKey names no NPC, role stays null and the check returns false.
            MOD_Entity_Npc model = BattleHelper.GetTarNpcModel(RoleKey);
            if (model != null)
            {
                role = model.BattleRole;
            }
        }
        else
        {
            role = BattleHelper.SceneHeroInfo;
        }
        // An unresolved role fails both Exit and NoExit.
        if (role == null)
            return false;
        List<MOD_Dynamic_Item> itemList = role.GetCurrentAllItem();
        // Tag matching looks for any item whose config TagList contains the tag; once a Tag is
        // set, the item-id fields are never consulted.
        if (!string.IsNullOrEmpty(Tag))
        {
            MOD_Dynamic_Item item = itemList.Find(o => o.Config.TagList.Contains(Tag));
            switch (Type)
            {
                case EType.Exit:
                    if (item != null)
                    {
                        return true;
                    }

                    break;
                case EType.NoExit:
                    if (item == null)
                    {
                        return true;
                    }

                    break;
            }
            return false;
        }
        if (NeedItems != null && NeedItems.Ids.Count > 0)
        {
            // 背包中有道具
            bool isHave = true;
            // Every id in NeedItems must be present. The loop stops at the first missing id, so
            // ids [3, 8] against a bag holding only 3 give isHave false, which passes NoExit and
            // fails Exit.
            for (int i = 0; i < NeedItems.Ids.Count; i++)
            {
                if (itemList.Find(o => o.Id == NeedItems.Ids[i]) == null)
                {
                    isHave = false;
                    break;
                }
            }
            // Both enum cases return, so a non-empty NeedItems list alone decides the check.
            switch (Type)
            {
                case EType.Exit:
                    if (isHave)
                    {
                        return true;
                    }
                    return false;
                case EType.NoExit:
                    if (!isHave)
                    {
                        return true;
                    }
                    return false;
            }
        }
        if (OneOfItems != null && OneOfItems.Ids.Count > 0)
        {
            // 背包中有道具
            MOD_Dynamic_Item item = null;
            // Any one of OneOfItems suffices; the loop keeps the last found item, but only whether
            // item is non-null matters for the result.
            for (int i = 0; i < OneOfItems.Ids.Count; i++)
            {
                MOD_Dynamic_Item newItem = itemList.Find(o => o.Id == OneOfItems.Ids[i]);
                if (newItem != null)
                {
                    item = newItem;
                }
            }
            switch (Type)
            {
                case EType.Exit:
                    if (item != null)
                    {
                        return true;
                    }
                    return false;
                case EType.NoExit:
                    if (item == null)
                    {
                        return true;
                    }
                    return false;
            }
        }
        // 背包中有道具
        MOD_Dynamic_Item itemVan = itemList.Find(o => o.Id == Id.Id);
        // Fallback used when Tag is empty and NeedItems and OneOfItems have no entries: a single
        // lookup by Id.Id decides the result.
        switch (Type)
        {
            case EType.Exit:
                if (itemVan != null)
                {
                    return true;
                }

                break;
            case EType.NoExit:
                if (itemVan == null)
                {
                    return true;
                }
                break;
        }
        return false;
    }
}
