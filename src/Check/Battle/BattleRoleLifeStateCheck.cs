/*
 * Branch check on one character's life state in battle. The role is looked up by config id among
 * the current wave's enemies first, then among the allies.
 */
using Newtonsoft.Json;
using Check;
using Sirenix.OdinInspector;

namespace Check.Battle
{
    [LabelText("战斗角色生命状态")]
    [HelpLink("https://docs.example/mod-guide/checks#KpcaL")]
    public class BattleRoleLifeStateCheck : BaseBranchCheck
    {
        public enum EType
        {
            [LabelText("存在")]
            Exist,
            [LabelText("不存在")]
            NoExist
        }
        //角色
        [LabelText("角色标识")]
        [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
        public int CharacterId;
        [LabelText("生命状态")]
        public ELifeState State;
        [LabelText("比对类型")]
        public EType Type;
        /// <summary>
        /// Returns false outside battle regardless of Type.
        /// </summary>
        public override bool IsReach(MOD_Entity_BaseUnit element)
        {
            //非战斗状态
            if (!BattleHelper.IsInBattle)
                return false;
            //战斗状态
            Game.BattleRole role = BattleHelper.FightContent.CurWaveEnemies.Find(o => o.Data.ConfigId == CharacterId);
            if (role == null)
            {
                role = BattleHelper.FightContent.Allies.Find(o => o.Data.ConfigId == CharacterId);
            }
            // An absent role fails Exist and passes NoExist, whatever State is.
            if(role == null)
            {
                switch (Type)
                {
                    case EType.Exist:
                        return false;
                    case EType.NoExist:
                        return true;
                }
            }
            // For a present role, Exist means its LifeState equals State and NoExist means it
            // differs.
            switch (Type)
            {
                case EType.Exist:
                    return role.Data.LifeState == State;
                case EType.NoExist:
                    return role.Data.LifeState != State;
            }
            return false;
        }
    }
}
