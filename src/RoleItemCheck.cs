/*
 * Tests whether a target role holds items, with the role resolved from the Role target data
 * against the checked element. Item criteria are tried in a fixed priority: a non-empty Tag first,
 * then NeedItems, then OneOfItems, then the single Id. The first criterion present alone decides.
 * Type switches each test between presence (Exit) and absence (NoExit).
 */
using System.Collections.Generic;
using Game;
using MOD;
using Sirenix.OdinInspector;

/// <summary>
/// 道具检测
/// </summary>
[Sirenix.OdinInspector.LabelText("角色道具检测")]
[HelpLink("https://docs.example/branch-checks#k5j62")]
public class RoleItemCheck : BaseBranchCheck
{
    /// <summary>
    /// 角色
    /// </summary>
    [LabelText("目标")]
    public GamePlayEvent.TargetData Role = new GamePlayEvent.TargetData() {  ShowType = GamePlayEvent.TargetData.EShowType.Npc};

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
        MOD_Entity_Role role = Role.GetTargetRole(element);
        // An unresolved target counts as having no items, so NoExit passes and Exit fails.
        if (role == null)
        {
            if (Type == EType.NoExit)
            {
                return true;
            }
            return false;
        }
        List<MOD_Dynamic_Item> itemList = role.GetRoleData().Role.GetCurrentAllItem();
        // A set Tag short-circuits the id fields. The check passes for Exit when any item's config
        // TagList contains the tag, and for NoExit when none does.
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
            // Every NeedItems id must be found; e.g. ids [4, 9] with only 9 held stops at 4 and
            // gives isHave false, so NoExit passes and Exit fails.
            for (int i = 0; i < NeedItems.Ids.Count; i++)
            {
                if (itemList.Find(o => o.Id == NeedItems.Ids[i]) == null)
                {
                    isHave = false;
                    break;
                }
            }
            // Both enum cases return, so a non-empty NeedItems list ends the check here.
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
            // Each listed id is looked up without breaking early; only whether any lookup
            // succeeded affects the result.
            for (int i = 0; i < OneOfItems.Ids.Count; i++)
            {
                MOD_Dynamic_Item newItem = itemList.Find(o => o.Id == OneOfItems.Ids[i]);
                if (newItem != null)
                {
                    item = newItem;
                }
            }
            // With ids [2, 6] and only 6 held, item is non-null, so Exit passes and NoExit fails.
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
        // Reached only when Tag, NeedItems and OneOfItems are all empty: a single lookup by Id.Id
        // decides.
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
