/*
 * Branch check for whether any listed character config id is on the battlefield, looking at the
 * current wave's enemies first and then the allies.
 */
using Newtonsoft.Json;
using Check;
using Sirenix.OdinInspector;
using System.Collections.Generic;

namespace Check.Battle
{
    [LabelText("战场角色检测(过时)")]
    public class BattleRoleCheck : BaseBranchCheck
    {
        public enum EType
        {
            [LabelText("存在")]
            Exit,
            [LabelText("不存在")]
            NoExit
        }
        [LabelText("角色配置ID")]
        [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
        public List<int> CharacterIds = new List<int>();

        [LabelText("检测类型")]
        public EType Type;
        /// <summary>
        /// Always false outside battle, for both check types.
        /// </summary>
        public override bool IsReach(MOD_Entity_BaseUnit element)
        {
            if (!BattleHelper.IsInBattle)
                return false;
            Game.BattleRole role = null;
            if (CharacterIds != null)
            {
                // The search stops at the first id found. Exit is true if any listed id is
                // present; NoExit is true only if none are.
                for (int i = 0; i < CharacterIds.Count; i++)
                {
                    role = BattleHelper.FightContent.CurWaveEnemies.Find(o => o.Data.ConfigId == CharacterIds[i]);
                    if (role == null)
                    {
                        role = BattleHelper.FightContent.Allies.Find(o => o.Data.ConfigId == CharacterIds[i]);
                    }
                    if (role != null)
                        break;
                }
            }
            // An empty or null id list leaves role null, so Exit returns false and NoExit returns
            // true.
            switch (Type)
            {
                case EType.Exit:
                    return role != null;
                case EType.NoExit:
                    return role == null;
            }
            return false;
        }
    }
}
