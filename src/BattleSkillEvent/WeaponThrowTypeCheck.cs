/*
 * Checks the weapon types of the one item selected for the source's current item skill. It needs
 * battle, behaviour data, an item skill and exactly one selected item whose config has weapon
 * data; otherwise it returns false even with Not set.
 */
using MOD;
using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    [LabelText("检查武器投掷的武器类型")]
    public class WeaponThrowTypeCheck : BattleSkillBaseCheck
    {
        [LabelText("武器类型")]
        public EWeaponType WeaponType;
        
        [LabelText("取反")]
        public bool Not;
        
        public override bool IsReach(Game.BattleRole source)
        {
            if (BattleHelper.IsInBattle && source.CurrentBehaviourData != null && source.CurrentBehaviourData.BattleSkillData.IsItemSkill && source.CurrentBehaviourData.BattleSkillData.SelectItems != null &&
                source.CurrentBehaviourData.BattleSkillData.SelectItems.Count == 1)
            {
                MOD_Dynamic_Item item = source.CurrentBehaviourData.BattleSkillData.SelectItems[0];
                if (item.Config != null && item.Config.Weapon != null)
                {
                    if (Not)
                    {
                        // WeaponTypes may hold several types. The check passes if any of them
                        // equals WeaponType, or, with Not set, if none does.
                        return !item.Config.Weapon.WeaponTypes.Contains(this.WeaponType);
                    }
                    else
                    {
                        return item.Config.Weapon.WeaponTypes.Contains(this.WeaponType);
                    }
                }
            }
            return false;
        }
    }
}
