/*
 * Resolves a thrown weapon when the skill uses exactly one selected item and the check is not a
 * great failure. On Success or better, it builds a one-off DirectDamageOption from the weapon's
 * damage config and runs it against the selected target. Then, except on a great success, it rolls
 * for breakage: a charged item with at least three charges loses three, otherwise the item is
 * removed and its disassembly ids and parts count are recorded per thrower in
 * BattleHelper.FightContent. Any item not removed is marked as thrown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Game.SkillData;
using MOD;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityWeld.Binding;

namespace BattleSkillEvent
{
    [LabelText("触发武器投掷效果")]
    public class TriggerWeaponThrowEffect : BattleSkillBaseOption
    {
        /// <summary>
        /// 投掷检定结果
        /// </summary>
        [LabelText("投掷结果")]
        public EDiceResult Result;
        /// <summary>
        /// 武器损坏的概率
        /// </summary>
        [LabelText("武器损坏概率")]
        [Range(0, 100)]
        public int BrokenChance;
        /// <summary>
        /// 大成功额外伤害比例
        /// </summary>
        [ShowIf("@Result == EDiceResult.GreatSuccess")]
        [LabelText("大成功伤害倍数")]
        public float GreatSuccessRatio = 1.2f;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (data == null || !BattleHelper.IsInBattle)
                return;

            // 如果是武器，且检定不是大失败
            if (data.BattleSkillData != null && data.BattleSkillData.IsItemSkill && data.BattleSkillData.SelectItems != null && data.BattleSkillData.SelectItems.Count == 1
                && Result != EDiceResult.GreatFail)
            {
                // The Count == 1 test above guarantees index 0 exists, so only this one item is
                // thrown.
                MOD_Dynamic_Item item = data.BattleSkillData.SelectItems[0];
                // 伤害计算
                if (item.Config != null && item.Config.Weapon != null && item.Config.Weapon.Damage != null
                    && BattleHelper.GetLevel(Result) >= BattleHelper.GetLevel(EDiceResult.Success))
                {
                    // Damage requires a result ranked at least as high as Success by GetLevel;
                    // lower results skip damage and still go on to the breakage roll.
                    DirectDamageOption directDamageOption = new DirectDamageOption();
                    directDamageOption.Damage = new DamageData();
                    directDamageOption.Damage.DamageType = item.Config.Weapon.Damage.DamageType;
                    directDamageOption.Damage.AttackType = EAttackEffectType.NoStrikeBack; // 投掷武器攻击默认不出现反击
                    directDamageOption.Damage.AddAttrs.AddRange(item.GetWeaponDamageAttr());
                    directDamageOption.Damage.DB_Bonus = 1; // 默认伤害加成为1
                    directDamageOption.Damage.UseCommonEffect = true; // 使用通用特效
                    directDamageOption.Damage.CommonEffectId = 1; // 默认为1
                    // Damage.Value is a string, so shield armor is appended as text rather than
                    // added numerically.
                    directDamageOption.Damage.Value = item.Config.Weapon.Damage.Value;
                    // 若为盾牌，则额外加上值
                    if (item.Config.Weapon.WeaponTypes.Contains(EWeaponType.Shield) && item.Config.Weapon.Def != null && item.Config.Weapon.Def.ArmorValue > 0)
                    {
                        // For a shield with ArmorValue 2, the weapon's damage string gets "+2"
                        // appended; a shield with zero armor keeps the plain weapon value.
                        directDamageOption.Damage.Value = item.Config.Weapon.Damage.Value + "+" + item.Config.Weapon.Def.ArmorValue.ToString();
                    }

                    directDamageOption.TargetType = ETargetType.SelectTarget; // 默认投掷选中目标
                    // 大成功，使用大成功伤害倍数
                    if (Result == EDiceResult.GreatSuccess)
                    {
                        // With the default GreatSuccessRatio of 1.2, a great success scales damage
                        // by 1.2, while every other passing result uses 1.
                        directDamageOption.DamageRatio = GreatSuccessRatio;
                    }
                    else
                    {
                        directDamageOption.DamageRatio = 1;
                    }
                    await directDamageOption.Run(data, param);
                }


                bool isBroken = false;
                // 大成功不损坏
                if (Result != EDiceResult.GreatSuccess && BrokenChance > 0)
                {
                    // A roll at or below BrokenChance breaks the item, so BrokenChance 30 breaks
                    // on rolls 1 to 30; a BrokenChance of 0 skips the roll entirely.
                    int rollVaule = BattleHelper.RandomRange(1, 101);
                    if (rollVaule <= BrokenChance)
                    {
                        //存在装载弹药
                        if (item.IsShowCharge && item.ChargeCount >= 3)
                        {
                            //扣除3个弹药
                            await item.SetCharge(data.Self, item.ChargeCount - 3, false);
                        }
                        else
                        {
                            // 不存在装载弹药，进行损坏，并获取零件/零件数
                            if (item.Config.Disassemble != null)
                            {
                                // Each disassembly id is appended to the thrower's list, keyed by
                                // data.Self; the list is created on first use, and repeated ids
                                // stay as separate entries.
                                for (int i = 0; i < item.Config.Disassemble.Items.Ids.Count; i++)
                                {
                                    if (!BattleHelper.FightContent.ThrownBrokenWeaponDisassembleItems.ContainsKey(data.Self))
                                        BattleHelper.FightContent.ThrownBrokenWeaponDisassembleItems.Add(data.Self, new List<int>());
                                    BattleHelper.FightContent.ThrownBrokenWeaponDisassembleItems[data.Self].Add(item.Config.Disassemble.Items.Ids[i]);
                                }

                                if (item.Config.Disassemble.PartsCount > 0)
                                {
                                    // Parts counts add up per thrower across breaks, so weapons
                                    // with 2 and 3 parts leave a total of 5.
                                    if (!BattleHelper.FightContent.ThrownBrokenWeaponDisassembleParts.ContainsKey(data.Self))
                                        BattleHelper.FightContent.ThrownBrokenWeaponDisassembleParts.Add(data.Self, item.Config.Disassemble.PartsCount);
                                    else
                                        BattleHelper.FightContent.ThrownBrokenWeaponDisassembleParts[data.Self] += item.Config.Disassemble.PartsCount;
                                }
                            }

                            // isBroken is set only here, when the item is removed; a break that
                            // only spends charges leaves it false, so that item is still marked as
                            // thrown below.
                            isBroken = true;
                            await item.RemoveItem(data.Self);
                            GameHelper.MyDebug("武器损坏，roll点数值:" + rollVaule.ToString(), 5);
                            await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("投掷道具损坏提示", false);
                        }

                    }
                }

                // Surviving items are flagged, including those that missed the damage threshold or
                // only lost charges.
                if (!isBroken)
                    item.IsThrown = true;

            }
        }
    }
}
