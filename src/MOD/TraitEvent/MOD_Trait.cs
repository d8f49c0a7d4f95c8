/*
 * Trait effect options: each class is a configurable step that a trait runs through Active, and
 * for some also UnActive, against a role's data. They raise crazy-trait progress, change attribute
 * or skill caps, put a source trait to sleep, fire buffs, set MP, change space points, change item
 * charges and register extra battle loot. Several of them use the trait's SourceKey so a later
 * removal undoes only that trait's effect.
 */
using Battlehub.RTCommon;
using Cinemachine;
using GamePlayEvent;
using Game;
using NPOI.OpenXmlFormats.Dml;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MOD.TraitEvent
{
    #region 特质时间
    [LabelText("增加指定疯狂特质的自定义触发沉睡进度")]
    public class TriggerCrazyTraitEffectOption : BaseTraitOption
    {
        [LabelText("特质id")]
        [ValueDropdown("@MODHelper.EditorTraitIdList")]
        public int TraitId;

        public async override Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            // Needs a battle role on the role data; the configured trait id goes with the custom
            // trigger.
            if (role != null && role.Role != null)
            {
                await TraitHelper.TriggerCrazyTrait(role.Role, ECrazyTraitTrigger.CustomTrigger, TraitId);
            }
        }
    }
    [LabelText("属性或技能的上限修改")]
    public class Trait_AddAttrMaxValueOption : BaseTraitOption
    {
        /// <summary>
        /// Only one of attribute, skill and extra attribute is normally shown, since each hides
        /// once another is set.
        /// </summary>
        [ShowIf("@Skill == EExploreSkill.None && ExtraAttr == ERoleExtraAttribute.None", true)]
        [LabelText("基础属性")]
        public EHeroAttribute Attribute;

        [ShowIf("@Attribute == EHeroAttribute.None && ExtraAttr == ERoleExtraAttribute.None", true)]
        [LabelText("技能")]
        public EExploreSkill Skill;

        [ShowIf("@Skill == EExploreSkill.None && Attribute == EHeroAttribute.None", true)]
        [LabelText("二级属性")]
        public ERoleExtraAttribute ExtraAttr;

        [LabelText("变化值")]
        public string AddValue;

        [LabelText("是否移除")]
        public bool IsRemove;

        public async override Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if (role == null || trait == null) return;

            // IsRemove selects the direction of the change, and the trait's source key tags it.
            await role.ChangeMaxValue(!IsRemove, AddValue.ToString(), trait.SourceKey, Attribute, Skill, ExtraAttr);
        }

        public async override Task UnActive(RoleData role, MOD_Dynamic_Trait trait)
        {
            if (role == null || trait == null) return;

            // UnActive always passes false, the same direction Active uses when IsRemove is set.
            await role.ChangeMaxValue(false, AddValue.ToString(), trait.SourceKey, Attribute, Skill, ExtraAttr);
        }
    }
    [LabelText("昼伏夜出特质效果(与增加经历的特质触发点配合使用，非通用配置)")]
    public class Trait_ComeByDayAndComeOutByNightEffectOption : BaseTraitOption
    {
        [HideInInspector]
        public int Id;
        public async override Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            // Expects the source trait as the second parameter; it is put to sleep only when its
            // config has both wake and sleep events, and otherwise nothing happens.
            if (param != null && param.Length >= 2)
            {
                var sourceTrait = param[1];
                if (sourceTrait is MOD_Dynamic_Trait)
                {
                    var tempTrait = sourceTrait as MOD_Dynamic_Trait;
                    if (tempTrait.Config != null && tempTrait.Config.WakeEvent != null && tempTrait.Config.SleepyEvent != null)
                    {
                        await tempTrait.SleepTrait();
                    }
                }
            }
        }
    }

    [LabelText("触发特定buff效果")]
    public class Trait_TriggerSpecificBuffsOption : BaseTraitOption
    {
        [LabelText("触发类型")]
        public EBuffTriggerType BuffTrigger;

        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [LabelText("指定buff id")]
        public List<int> BuffIds = new List<int>();
        public async override Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if (role != null && role.Role != null)
            {
                // With ids configured only those buffs fire; an empty list fires every buff of the
                // role. The trait's parameters are forwarded as trigger arguments.
                if (BuffIds != null && BuffIds.Count > 0)
                {
                    await role.Role.TriggerSpecificBuffs(BuffTrigger, BuffIds, param);
                }
                else
                {
                    await role.Role.TriggerBuffs(BuffTrigger, param);
                }
            }
        }
    }

    [LabelText("法术值变化至特定值")]
    public class ChangeMpToFixValue : BaseTraitOption
    {
        [ShowIf("@AddToMax == false", true)]
        [LabelText("指定值")]
        public int TargetValue;

        [LabelText("变化到最大值")]
        public bool AddToMax;

        public async override Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if (role != null)
            {
                // Reaches the target by sending the difference from current MP. Example: current 3
                // and target 8 send +5; AddToMax with maximum 10 sends +7. A TargetValue of 0 or
                // less, or a zero difference, changes nothing.
                var currentMp = role.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentMp);
                var change = 0;
                if (AddToMax)
                {
                    change = role.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentMp) - currentMp;
                }
                else
                {
                    if (TargetValue > 0)
                    {
                        change = TargetValue - currentMp;
                    }
                }

                if (change != 0)
                {
                    await role.ChangeAttr(true, new ChangeAttrData(ERoleExtraAttribute.CurrentMp, change.ToString()));
                }
            }
        }
    }
    [LabelText("修改时空点数")]
    public class Trait_ChangeSpacePointOption : BaseTraitOption
    {
        [LabelText("修改模式")]
        public ECalculationType ChangeMode;
        [LabelText("修改的时空点数")]
        public int Point;
        public async override Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            // Assignment sets the space points to Point, Increase adds Point and Reduce subtracts
            // it; any other mode changes nothing.
            switch (ChangeMode)
            {
                case ECalculationType.Assignment:
                    HallWorld.Instance.SetSpacePoint(Point);
                    break;
                case ECalculationType.Increase:
                    HallWorld.Instance.ChangeSpacePoint(Point);
                    break;
                case ECalculationType.Reduce:
                    HallWorld.Instance.ChangeSpacePoint(Point * -1);
                    break;
                default:
                    break;
            }
        }
    }

    [LabelText("修改道具充能")]
    public class Trait_ItemChargeChangeOption : BaseTraitOption
    {
        [ShowIf("@ChangeRandomItemCharge == false",true)]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        [LabelText("道具ID")]
        public int ItemId;

        [LabelText("修改随机有充能的道具")]
        public bool ChangeRandomItemCharge;
        [LabelText("计算方式")]
        public ECalculationType CalculateType;
        [LabelText("改变值")]
        public int Value;

        [LabelText("目标类型")]
        public ETraitTargetType TargetType = ETraitTargetType.Self;

        [LabelText("仅修改装备中的道具充能")]
        public bool ChangeEquipItem;

        [LabelText("允许替代充能效果")]
        public bool EnableReplaceConfig;
        public async override Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            // Applies to every target that GetTargets returns for the target type.
            var targets = GetTargets(TargetType, role, trait);
            for (int i = 0; i < targets.Count; i++)
            {
                // Random mode picks one item that shows a charge per target, optionally only those
                // not in the bag; a target with none is skipped.
                if (ChangeRandomItemCharge)
                {
                    List<MOD_Dynamic_Item> items = new List<MOD_Dynamic_Item>();
                    if (ChangeEquipItem)
                    {
                        items = targets[i].AllItem.Where(o => o.InState != EItemInState.InBag && o.IsShowCharge).ToList();
                    }
                    else
                    {
                        items = targets[i].AllItem.Where(o => o.IsShowCharge).ToList();
                    }
                    if (items != null && items.Count > 0)
                    {
                        var index = BattleHelper.RandomRange(0, items.Count);
                        var item = items[index];
                        await _SetCharge(targets[i], item);
                    }
                }
                else
                {
                    // Fixed mode takes the first item with ItemId, optionally excluding bag items;
                    // a target without it is skipped.
                    MOD_Dynamic_Item item = null;
                    if (ChangeEquipItem)
                    {
                        item = targets[i].AllItem.Find(o => o.Id == ItemId && o.InState != EItemInState.InBag);
                    }
                    else
                    {
                        item = targets[i].AllItem.Find(o => o.Id == ItemId);
                    }
                    if (item != null)
                    {
                        await _SetCharge(targets[i], item);
                    }
                }
            }
        }

        private async Task _SetCharge(BattleRole target, MOD_Dynamic_Item item)
        {
            // Assignment uses Value directly, while Increase and Reduce adjust the item's current
            // charge for the target. Example: charge 2 with Reduce 3 gives -1, and this method
            // does no clamping; None sends 0.
            var final = 0;
            switch (CalculateType)
            {
                case ECalculationType.Assignment:
                    final = Value;
                    break;
                case ECalculationType.Increase:
                    final = item.GetCharge(target.Data) + Value;
                    break;
                case ECalculationType.Reduce:
                    final = item.GetCharge(target.Data) - Value;
                    break;
                case ECalculationType.None:
                default:
                    break;
            }

            await item.SetCharge(target, final, EnableReplaceConfig);
        }
    }

    [LabelText("战斗胜利后的额外掉落配置")]
    public class Trait_AdditionalBattleSuccessGetItemOption : BaseTraitOption
    {
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        [ShowIf("@IsRemove == false")]
        [LabelText("额外掉落池")]
        public List<int> Items = new List<int>();
        [LabelText("随机抽取")]
        [ShowIf("@IsRemove == false")]
        public bool IsRandomGet;
        [LabelText("随机抽取数量")]
        [ShowIf("@IsRandomGet == true && IsRemove == false")]
        public int RandomGetCount;
        [LabelText("根据敌人类型多次获取")]
        [ShowIf("@IsRemove == false")]
        public bool RepeatByEnemyType;
        [LabelText("敌人类型限制")]
        [ShowIf("@RepeatByEnemyType == true && IsRemove == false")]
        public List<ERoleType> RoleTypeLimits = new List<ERoleType>();

        [LabelText("是否移除")]
        public bool IsRemove;

        public async override Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            // Needs the role's extra-loot data to exist; entries are keyed by the trait's source
            // key, so removal drops only this trait's entry.
            if (role != null && trait != null && role.AdditionalBattleSuccessGetItemData != null)
            {
                if (IsRemove)
                {
                    role.AdditionalBattleSuccessGetItemData.Remove(trait.SourceKey);
                }
                else
                {
                    role.AdditionalBattleSuccessGetItemData.Add(trait.SourceKey, Items, IsRandomGet, RandomGetCount, RepeatByEnemyType, RoleTypeLimits);
                }
            }

        }
        public async override Task UnActive(RoleData role, MOD_Dynamic_Trait trait)
        {
            // UnActive removes the entry for the source key, the same as Active with IsRemove set.
            if (role != null && trait != null && role.AdditionalBattleSuccessGetItemData != null)
            {
                role.AdditionalBattleSuccessGetItemData.Remove(trait.SourceKey);
            }
        }
    }
    #endregion
}
