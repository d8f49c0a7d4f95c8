/*
 * Spawns configured summon characters next to a target role during battle, placing them in front
 * or behind and spawning either one random id or every listed id in order.
 */
using Game;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("召唤物效果")]
    public class Buff_AddSummonRoleOption : BaseBuffOption
    {
        [ValueDropdown("@MODHelper.EditorConfigCharacterList")] [LabelText("召唤物id")]
        public List<int> CharacterIds = new List<int>();

        [LabelText("随机选取召唤方位")] public bool RandomPos;
        [ShowIf("@RandomPos == false")] [LabelText("召唤到目标后方")] public bool IsBack;
        [LabelText("随机召唤一个")] public bool RandomSelectOneRole;

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (target == null || !BattleHelper.IsInBattle)
                return;

            // Placement defaults to the front unless IsBack is set; RandomPos overrides this
            // choice below.
            var isFront = !this.IsBack;
            if (this.RandomPos)
            {
                // A roll of 0 places summons in front and any other value places them behind, so
                // IsBack has no effect when RandomPos is set.
                var prop = BattleHelper.RandomRange(0, 1 + 1);
                if (prop == 0)
                    isFront = true;
                else
                    isFront = false;
            }

            if (this.RandomSelectOneRole)
            {
                var index = BattleHelper.RandomRange(0, this.CharacterIds.Count);
                var cId = this.CharacterIds[index];
                await BattleHelper.FightContent.AddSummonRole(target, cId, isFront, false);
            }
            else
            {
                // Each summon is awaited before the next one starts, so summons are added in list
                // order.
                for (var i = 0; i < this.CharacterIds.Count; i++)
                {
                    var cId = this.CharacterIds[i];
                    await BattleHelper.FightContent.AddSummonRole(target, cId, isFront, false);
                }
            }
        }
    }
}
