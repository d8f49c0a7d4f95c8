/*
 * Sets the target's life state to the configured value, with the fracture flag passed on.
 */
using System;
using System.Threading.Tasks;
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("修改自身生命状态")]
    public class Buff_SetRoleLifeState:BaseBuffOption
    {
        /// <summary>
        /// 生命状态 
        /// </summary>
        [LabelText("生命状态")]
        public ELifeState State;
        /// <summary>
        /// 重伤或死亡时是否添加骨折
        /// </summary>
        [LabelText("重伤或死亡时是否添加骨折")]
        public bool EnableFracture = true;

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            // A null target is not checked here, so one must always be supplied.
            await target.SetLiftState(State,false, EnableFracture);
        }
    }
}
