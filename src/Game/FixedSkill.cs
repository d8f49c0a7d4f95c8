namespace Game
{
    /// <summary>
    /// The fixed skills carried by items: effects an equipped or carried item fires at set moments.
    /// </summary>
    public static class FixedSkill
    {
        /// <summary>
        /// The moment an item's fixed skill fires (RoleData.TriggerEquipItemEffect and
        /// BattleRole.TriggerEquipItemsEffect).
        /// </summary>
        public enum ESkillTriggerType
        {
            //道具
            Get,
            Use,
            Equip,
            Unequip,
            EquipChargeReduce,
            UseSkill,

            //战斗
            BattleStart,
            RoundStart,
            RoundEnd,
            BeforeAttackDiceCheck,
            Attack,
            AttackSuccesss,
            AttackDifficultSuccesss,
            AttackGreatSuccesss,
            AttackFail,
            AttackGreatFail,
            WeaponAttackFinish,
            UseLuckAtk,
            FirstAgainLuck,
            AgainLuckRoll,
            Damage,
            BeHit,
            BeDamage,
            EnemyDie,

            //探索
            ExploreRoundChange,
            ExploreEnterSuc,
            ExploreRollComplete,
            ExploreCalcSuc,
            ExploreCalcFail,
            ClueGet,
        }
    }
}
