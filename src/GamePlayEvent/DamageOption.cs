/*
 * Deals damage to the roles resolved from TargetKeys, optionally attributed to a role resolved
 * from SourceKey. A unit with Hero maps to the scene hero's BattleRole; otherwise a unit with Npc
 * maps to that NPC's BattleRole. For each target, the raw amount comes from the target's current
 * HP, its max HP plus one, or Damage.Value. That amount is run through
 * BattleHelper.CalculationDamage on a cloned DamageData, and the result is subtracted from
 * CurrentHp. IsUnblock decides whether targets are hit one after another or all without waiting.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GamePlayEvent.ModuleGamePlay;
using Sirenix.OdinInspector;
using UnityEngine;
namespace GamePlayEvent
{
    [LabelText("角色受到伤害")]
    [HelpLink("https://mod-guide.example/events#oN1je")]
    public class DamageOption : BaseOption
    {
        [LabelText("受伤角色(必填)")]
        public List<TargetData> TargetKeys = new List<TargetData>();
        
        [LabelText("攻击角色(选填)")]
        public TargetData SourceKey = new TargetData()
        {
            ShowType = TargetData.EShowType.Npc,
        };
        [LabelText("伤害配置")]
        public MOD.DamageData Damage = new MOD.DamageData();
        [LabelText("直接造成伤害")]
        public bool IsDirectDamage;
        [LabelText("受到至重伤的伤害")]
        [ShowIf("@HitToDeath == false")]
        public bool HitToSevereWound;
        [LabelText("受到至死亡的伤害")]
        [ShowIf("@HitToSevereWound == false")]
        public bool HitToDeath;
        [LabelText("伤害倍数")]
        public float DamageRatio = 1f;
        [LabelText("多个目标时同时触发伤害")]
        public bool IsUnblock;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            Game.BattleRole source = null;
            // If SourceKey resolves to nothing, source stays null and the damage is calculated
            // without an attacker.
            if (SourceKey != null)
            {
                MOD_Entity_BaseUnit unit = SourceKey.GetTarget(element);
                if (unit!=null)
                {
                    if (unit.Hero!=null)
                    {
                        source = BattleHelper.SceneHeroInfo;
                    }
                    else if(unit.Npc!=null)
                    {
                        source = unit.Npc.BattleRole;
                    }
                }
            }
            List<Game.BattleRole> targets = new List<Game.BattleRole>();
            if (TargetKeys != null)
            {
                for (int i = 0; i < TargetKeys.Count; i++)
                {
                    TargetData key = TargetKeys[i];
                    MOD_Entity_BaseUnit unit = key.GetTarget(element);
                    if (unit != null)
                    {
                        // Hero is checked before Npc, so a unit carrying both counts as the scene
                        // hero.
                        if (unit.Hero != null)
                        {
                            targets.Add(BattleHelper.SceneHeroInfo);
                        }
                        else if (unit.Npc != null)
                        {
                            targets.Add(unit.Npc.BattleRole);
                        }
                    }
                }
            }
            // No duplicate filtering is done, so a unit listed twice in TargetKeys is damaged
            // twice.
            for (int i = 0; i < targets.Count; i++)
            {
                Game.BattleRole target = targets[i];
                if (target!=null)
                {
                    string currentValue = "";
                    // Severe-wound mode uses current HP as the raw amount; 35 HP gives "35". At 0
                    // or less, currentValue stays "".
                    if (HitToSevereWound)
                    {
                        int target_crrent_hp = target.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
                        if (target_crrent_hp>0)
                        {
                            currentValue = target_crrent_hp.ToString();
                        }
                    }
                    else if(HitToDeath)
                    {
                        // Death mode uses max HP plus one; 100 gives "101". The hit is also marked
                        // critical below.
                        int target_max_hp = target.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp) + 1;
                        currentValue = target_max_hp.ToString();
                    }
                    else
                    {
                        currentValue = Damage.Value;
                    }
                    DamageAdditionalData additional_data = new DamageAdditionalData();
                    additional_data.SourceType = EDamageSourceType.Other;
                    additional_data.IsDirectDamage = IsDirectDamage;
                    additional_data.IsCritical = HitToDeath;
                    additional_data.EnableChangeDamageValue = true;
                    additional_data.DamageRatio = DamageRatio;
                    MOD.ChangeAttrData change_data = new MOD.ChangeAttrData();
                    // The clone takes the per-target value, so the configured Damage.Value stays
                    // intact for later targets and later runs.
                    MOD.DamageData damage = GameHelper.Clone(Damage);
                    damage.Value = currentValue;
                    additional_data.AddEffectTypes = BattleHelper.GetBattleAttackEffectByDamageAttr(damage);
                    int result = BattleHelper.CalculationDamage(damage, source, target, additional_data);
                    // The result is negated for the HP change; a result of 20 becomes "-20" on
                    // CurrentHp.
                    change_data = new MOD.ChangeAttrData(ERoleExtraAttribute.CurrentHp, (-result).ToString(), false);
                    if(IsUnblock)
                    {
                        // Without await, every target's HP change starts at once and Run can
                        // return before they finish.
                        target.Data.ChangeAttr(true, change_data, "", true, false, null);
                    }
                    else
                    {
                        // When awaited, each target's HP change completes before the next target
                        // is processed.
                        await target.Data.ChangeAttr(true, change_data, "", true, false, null);
                    }
                }
            }
        }
    }
}
