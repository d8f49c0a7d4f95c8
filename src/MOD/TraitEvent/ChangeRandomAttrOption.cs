/*
 * Changes a role's base attributes by ChangeValue in one of three ways. With IsAdd false, every
 * attribute in role.Attribute.AttrDict is reduced, always against the trait's SourceKey. With
 * IsAdd and ChangeMinimumAttr, the ChangeCount attributes with the lowest values are raised.
 * Otherwise ChangeCount attributes are picked at random, one independent draw each, so one
 * attribute can be raised more than once.
 */
using GamePlayEvent;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD.TraitEvent
{
    [LabelText("更改随机基础属性值")]
    public class ChangeRandomAttrOption:BaseTraitOption
    {
        [LabelText("是否为添加")]
        public bool IsAdd;
        [LabelText("变化值")]
        [ShowIf("@IsAdd == true")]
        public string ChangeValue;
        [LabelText("修改数量")]
        [ShowIf("@IsAdd == true")]
        public int ChangeCount=1;
        [LabelText("跟踪来源")]
        [ShowIf("@IsAdd == true")]
        public bool TrackSource;
        [LabelText("修改数值最低的属性(根据数量由小到大)")]
        [ShowIf("@IsAdd == true")]
        public bool ChangeMinimumAttr;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if (role != null)
            {
                if (IsAdd == false)//扣除
                {
                    // ChangeCount is not used in this branch; every attribute gets exactly one
                    // deducting call.
                    foreach (var attr in role.Attribute.AttrDict)
                    {
                        EHeroAttribute attrEnum = attr.Key;
                        await role.ChangeAttr(false,new ChangeAttrData(attrEnum, ChangeValue.ToString(),TrackSource), trait.SourceKey);
                    }
                }
                else
                {
                    if(ChangeMinimumAttr)
                    {
                        Dictionary<EHeroAttribute, int> attrList = new Dictionary<EHeroAttribute, int>();
                        foreach (var attr in role.Attribute.AttrDict)
                        {
                            // The ranking uses what GetAttributeValue returns for each key, not
                            // the dictionary entry's own value.
                            int value =  role.GetAttributeValue(attr.Key);
                            attrList.Add(attr.Key, value);
                        }
                        // LINQ orderby is stable, so equal values keep dictionary order. Example:
                        // STR 40, DEX 55, CON 30 with ChangeCount 2 raises CON, then STR.
                        var attrNewList = from entry in attrList orderby entry.Value select entry;
                        int count = 0;
                        foreach(var attr in attrNewList)
                        {
                            if(count >= ChangeCount)
                            {
                                break;
                            }
                            // With TrackSource, the trait's SourceKey is passed as the change's
                            // source; otherwise an empty source is passed.
                            if (TrackSource)
                            {
                                await role.ChangeAttr(IsAdd, new ChangeAttrData(attr.Key, ChangeValue.ToString(), TrackSource), trait.SourceKey);
                            }
                            else
                            {
                                await role.ChangeAttr(IsAdd, new ChangeAttrData(attr.Key, ChangeValue.ToString(), TrackSource), "");
                            }
                            count++;
                        }
                    }
                    else
                    {
                        int count = 0;
                        while (count < ChangeCount)
                        {
                            // A random position in the dictionary is drawn, and the loop below
                            // walks the entries until dictCount reaches it, then applies the
                            // change to that entry.
                            int randomValue = BattleHelper.RandomRange(0, role.Attribute.AttrDict.Count);
                            int dictCount = 0;
                            foreach (var attr in role.Attribute.AttrDict)
                            {
                                EHeroAttribute attrEnum = attr.Key;
                                if (dictCount == randomValue)
                                {
                                    if (TrackSource)
                                    {
                                        await role.ChangeAttr(IsAdd, new ChangeAttrData(attrEnum, ChangeValue.ToString(), TrackSource), trait.SourceKey);
                                    }
                                    else
                                    {
                                        await role.ChangeAttr(IsAdd, new ChangeAttrData(attrEnum, ChangeValue.ToString(), TrackSource), "");
                                    }
                                    break;
                                }
                                else
                                {
                                    dictCount++;
                                }
                            }
                            // count rises once per draw, so the loop makes ChangeCount draws in
                            // total; a ChangeCount of zero or less makes none.
                            count++;
                        }
                    }
                }
            }
        }
    }
}
