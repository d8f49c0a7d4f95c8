/*
 * Moves a library role to the trash pool, passing null; the buff and target are ignored.
 */
using System;
using System.Threading.Tasks;
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;

namespace MOD
{
    /// <summary>
    /// 回收当前角色
    /// </summary>
    [LabelText("回收当前角色")]
    public class Buff_SetLibRoleLockBuff : BaseBuffOption
    {
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            Singleton<HallWorld>.Instance.MoveLibRoleToTrashPool(null);
            await Task.CompletedTask;
        }
    }
}
