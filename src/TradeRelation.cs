/*
 * Opens the NPC's shop. A config with a shopping key opens that shop, using the configured offset
 * when either axis exceeds 0.01. Otherwise the panel is built from the NPC's own data and ShopMul,
 * in Sell mode when a key shop has an empty key.
 */
using System.Threading.Tasks;
using UnityEngine;

public class TradeRelation : BaseRelation
{
    public override void Install(MOD_Entity_Npc role)
    {
        RelationId = 4;
        base.Install(role);
    }

    /// <summary>
    /// Offered only while the override record is Active and the NPC can act and is in neither Fear
    /// nor Hatred. It must also have something to trade: a non-empty bag for NPC-stock shops, or a
    /// non-empty key for key shops, whose absence is also logged.
    /// </summary>
    public override bool ActiveCheck()
    {
        var state = MOD.ERecord.None;
        if (OverrideRelation != null)
        {
            state = OverrideRelation.State;
        }

        if (state != MOD.ERecord.Active)
        {
            return false;
        }


        if (Role.CurrentRecordData.RelationState.State == ERelationState.Fear
            || Role.CurrentRecordData.RelationState.State == ERelationState.Hatred)
        {
            return false;
        }

        if (!Role.RelationConfig.IsUseKeyShop
            && Role.BattleRole.Data.BagItems.Count <= 0)
        {
            return false;
        }

        if (Role.RelationConfig.IsUseKeyShop && string.IsNullOrEmpty(Role.RelationConfig.ShoppingKey))
        {
            Debug.LogError("配置商店Key为空,无法打开商店");
            return false;
        }

        if (Role.BattleRole.IsUnableAct)
        {
            return false;
        }

        return true;
    }

    public override async Task Trigger(MOD_Entity_BaseUnit unit)
    {
        if (Role.RelationConfig.IsUseKeyShop)
        {
            if (!string.IsNullOrEmpty(Role.RelationConfig.ShoppingKey))
            {
                // 商店打开偏移
                if (Mathf.Abs(Role.RelationConfig.ShopOffest.x) > 0.01f ||
                Mathf.Abs(Role.RelationConfig.ShopOffest.y) > 0.01f)
                {
                    // Used when either offset axis exceeds 0.01 in magnitude; for example (0.005,
                    // -0.008) falls to the overload without an offset.
                    PrefabSingleton<UIShopPanel>.Instance.Open(
                                   Role.RelationConfig.ShoppingKey,
                                   EShopMode.Shoping, false, Role.NpcData, true, Role.RelationConfig
                                                                                         .ShopOffest);
                }
                else
                {
                    PrefabSingleton<UIShopPanel>.Instance.Open(
                                   Role.RelationConfig.ShoppingKey,
                                   EShopMode.Shoping, false, Role.NpcData);
                }
            }
            else
            {
                PrefabSingleton<UIShopPanel>.Instance.Open(Role.NpcData, Role.GetNpcUnitData().RoleKey,
                               Role.RelationConfig.ShopMul, EShopMode.Sell);
            }
        }
        else
        {
            PrefabSingleton<UIShopPanel>.Instance.Open(Role.NpcData,
                           Role.GetNpcUnitData().RoleKey,
                           Role.RelationConfig.ShopMul);
        }
    }
}
