/*
 * Lets the player ask an NPC for help with healing items. Trigger scans the NPC's bag for
 * Item-type entries that count as medicine and opens the item storage panel on that list. With
 * none found it shows a no-medicine dialog: in text mode outside exploration modules, and through
 * the NPC model inside them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GamePlayEvent.TimeLine;
using MOD;

/// <summary>
/// 求助
/// </summary>
public class SeekHelpRelation : BaseRelation
{
    public override void Install(MOD_Entity_Npc role)
    {
        RelationId = 9;
        base.Install(role);
    }

    /// <summary>
    /// Offered only while the override record is Active, the NPC can act, and it is in neither Fear
    /// nor Hatred.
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
            || Role.CurrentRecordData.RelationState.State == ERelationState.Hatred
            || Role.BattleRole.IsUnableAct)
        {
            return false;
        }

        return true;
    }

    public override async Task Trigger(MOD_Entity_BaseUnit unit)
    {
        List<MOD_Dynamic_Item> itemList = new List<MOD_Dynamic_Item>();
        bool                   isMedicine = false;

        for (int i = 0; i < Role.BattleRole.Data.BagItems.Count; i++)
        {
            var item = Role.BattleRole.Data.BagItems[i];

            if (item.Config.ItemType == EItemType.Item)
            {
                // Reset for each item, so a medicine found in one bag entry does not mark the
                // next.
                isMedicine = false;
                for (int j = 0; j < item.Config.ConfigData.Count; j++)
                {
                    ItemInfoData ii = item.Config.ConfigData[j];

                    // A config entry counts when its explore skill is Medicine. For any other
                    // skill, it counts when one of its result options is an Item_RoleAttrOption
                    // changing CurrentHp or CurrentSan; for example, an entry that raises
                    // CurrentSan marks the item.
                    if (ii.ExploreSkill != GamePlayEvent.EExploreSkill.Medicine)
                    {
                        // 找恢复SIN
                        foreach (var o in ii.N_ResultFuncs)
                        {
                            // ForEach cannot break, so the whole option list is scanned; the flag
                            // checked after it stops at the first qualifying result list and,
                            // below, at the first qualifying config entry.
                            o.Value.ForEach(oL =>
                            {
                                // 道具带医疗检定
                                if (oL is Item_RoleAttrOption roleAttrOption
                                    && roleAttrOption.Datas != null)
                                {
                                    if (roleAttrOption.Datas.Find(b =>
                                                                  b.RoleExAttr != null
                                                                  && (b.RoleExAttr.Type == ERoleExtraAttribute.CurrentHp
                                                                      || b.RoleExAttr.Type ==
                                                                      ERoleExtraAttribute.CurrentSan)) != null)
                                    {
                                        isMedicine = true;
                                    }
                                }
                            });

                            if (isMedicine)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        isMedicine = true;
                    }

                    if (isMedicine)
                    {
                        break;
                    }
                }

                if (isMedicine)
                {
                    itemList.Add(item);
                }
            }
        }

        if (itemList.Count == 0)
        {
            DialogBoxData boxData = new DialogBoxData();
            boxData.Localization_DesKey = new LocalizationGlobalKeyData() { InputText = "通用交互无医疗道具提示" };
            boxData.Type    = DialogBoxData.EType.Dialog;
            // With no MapContent, the empty case shows nothing.
            if (BattleHelper.MapContent != null)
            {
                if (!BattleHelper.MapContent.CheckModuleType(EModuleType.Exploration))
                {
                    await AvgPresenterHelper.ShowDialogToTextMode(boxData, Role);
                }
                else
                {
                    await Role.NpcData.Role.Model.ShowDialog(boxData);
                }
            }
        }
        else
        {
            // Only the qualifying items are passed to the panel, in their bag order.
            await PrefabSingleton<UIItemStoragePanel>.Instance.Open(Role,
                                                                    itemList, true, false, false);
        }
    }
}
