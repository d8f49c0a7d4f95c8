/*
 * Unequips a role's weapons and equipment that carry any of the listed item attributes, or all of
 * them when ItemAttrs is empty. Weapons and equips are handled in two passes with the same
 * matching rule. Each pass first gathers matches into toRemove and only then awaits the unequip
 * calls, UnEquipWeapon for weapons and UnEquipItem for equips, skipping null lists and null
 * entries.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;


namespace MOD.TraitEvent
{
    [LabelText("卸下装备")]
    public class UnequipItemOption : BaseTraitOption
    {//卸下武器和装备
        [LabelText("装备类型")]
        public List<EItemAttr> ItemAttrs=new List<EItemAttr>();

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if (role != null)
            {
                List<MOD_Dynamic_Item> toRemove;
                // Collecting matches first means the scan over role.Weapons finishes before any
                // unequip call runs.
                if (role.Weapons != null)
                {
                    toRemove = new List<MOD_Dynamic_Item>();
                    for (int i = 0; i < role.Weapons.Count; i++)
                    {
                        MOD_Dynamic_Item item = role.Weapons[i];
                        if (item != null)
                        {
                            if (ItemAttrs.Count > 0)
                            {
                                // An item matches on the first listed attribute it has; the break
                                // stops it from being added once per matching attribute.
                                for (int j = 0; j < ItemAttrs.Count; j++)
                                {
                                    EItemAttr attr = ItemAttrs[j];
                                    if (item.HaveAttr(attr))
                                    {
                                        toRemove.Add(item);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // An empty ItemAttrs list matches every non-null item, so the
                                // option then unequips everything.
                                toRemove.Add(item);
                            }
                        }
                    }
                    if(toRemove.Count>0)
                    {
                        for(int i=0;i< toRemove.Count;i++)
                        {
                            await toRemove[i].UnEquipWeapon(role.Role, false);
                        }
                    }
                }
                if (role.Equips != null)
                {
                    // toRemove is replaced, not cleared, so weapons gathered above are never
                    // passed to UnEquipItem.
                    toRemove = new List<MOD_Dynamic_Item>();
                    for (int i = 0; i < role.Equips.Count; i++)
                    {
                        MOD_Dynamic_Item item = role.Equips[i];
                        if (item != null)
                        {
                            if (ItemAttrs.Count > 0)
                            {
                                for (int j = 0; j < ItemAttrs.Count; j++)
                                {
                                    EItemAttr attr = ItemAttrs[j];
                                    if (item.HaveAttr(attr))
                                    {
                                        toRemove.Add(item);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                toRemove.Add(item);
                            }
                        }
                    }
                    if (toRemove.Count > 0)
                    {
                        for (int i = 0; i < toRemove.Count; i++)
                        {
                            // Equips are unequipped one at a time, each call awaited before the
                            // next starts.
                            await toRemove[i].UnEquipItem(role.Role, false);
                        }
                    }
                }
            }
        }
    }
}
