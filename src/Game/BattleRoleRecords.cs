/*
 * Small data holders used with battle roles: the grab link between a holder and the role it holds,
 * the record of one hit passed to buff and career triggers, an override of which attribute or
 * skill a passive check uses, and luck-attack settings.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Newtonsoft.Json;
using DG.Tweening;
using MOD;

namespace Game
{
    /// <summary>
    /// BattleRole.TriggerBuffs and TriggerSpecificBuffs forward every trigger to Role when it is
    /// set.
    /// </summary>
    public class GrabRoleData
    {
        public BattleRole Source = null;
        public BattleRole Role = null;

    }
    public class RoleHitData
    {
        public MOD.DamageData DamageData = new MOD.DamageData();
        public DamageAdditionalData AddData = new DamageAdditionalData();
        public int Damage = 0;

        public int SkillID = -1;
        public bool IsMonsterSkill = false;
        public BattleRole Attacker = null;
        public BattleRole Target = null;



        /// <summary>
        /// OnHit builds this with the final damage and the attacker's battle skill id, or 0 when
        /// there is none; Attacker and Target are assigned after construction.
        /// </summary>
        public RoleHitData(MOD.DamageData damageData, DamageAdditionalData addData,int damage,int skill,bool isMonsterSkill)
        {
            DamageData = damageData;
            AddData = addData;
            Damage = damage;
            SkillID = skill;
            IsMonsterSkill = isMonsterSkill;
        }
    }
    public class OverridePassiveCheckData
    {
        public EHeroAttribute Attr;
        public GamePlayEvent.EExploreSkill Skill;
        public ERoleExtraAttribute ExtraAttr;
    }
    public class LuckAtkData
    {
        public bool UseLuckAtk;
        public MOD.ELuckAtkResultType ResultType;
        public int LuckAtkCHangeValue;
    }
}
