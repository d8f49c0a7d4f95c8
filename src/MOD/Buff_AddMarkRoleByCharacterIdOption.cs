/*
 * Marks battle roles by config id: on each action it empties the buff's MarkedRoles, then for
 * every id in CharacterIds adds the first ally with that config id, or failing that the first
 * current-wave enemy with it. An id with no match adds nothing.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("通过角色id添加标记角色")]
    public class Buff_AddMarkRoleByCharacterIdOption:BaseBuffOption
    {
        [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
        [LabelText("角色列表")]
        public List<int> CharacterIds = new List<int>();


        /// <summary>
        /// buff效果执行时触发
        /// </summary>
        /// <param name="buff">当前buff</param>
        /// <param name="target">buff附加目标</param>
        /// <param name="paramArgs">额外参数</param>
        /// <returns>异步协程 无返回值</returns>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            // Outside battle, or without a buff or target, it returns before clearing, so earlier
            // marks stay in place.
            if (buff == null || target == null || BattleHelper.IsInBattle == false)
            {
                return;
            }
            
            buff.MarkedRoles.Clear();

            for (int i = 0; i < CharacterIds.Count; i++)
            {
                var CharacterId = CharacterIds[i];
                var role = BattleHelper.FightContent.Allies.Find(o => o.Data.ConfigId == CharacterId);

                if (role == null)
                {
                    // Enemies are searched only when no ally matches, so an ally wins when both
                    // sides have a role with the id.
                    role = BattleHelper.FightContent.CurWaveEnemies.Find(o => o.Data.ConfigId == CharacterId);
                }

                if (role != null)
                {
                    buff.MarkedRoles.Add(role);
                }
            }
        }
    }
}
