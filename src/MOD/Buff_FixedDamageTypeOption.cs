/*
 * Buff option that forces a fixed damage type on the roles GetTargets returns and records it under
 * the buff's SourceKey, or clears it when IsRemove is set. OnRemove clears it on the target set it
 * looks up.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("修改伤害类型")]
    public class Buff_FixedDamageTypeOption : BaseBuffOption
    {
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        [ShowIf("@IsRemove == false"), LabelText("伤害类型")]
        public Game.SkillData.EDamageType DamageType;
        [LabelText("移除效果")]
        public bool IsRemove;

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            // A null target is not rejected here; it is passed to GetTargets as it is.
            if (buff == null) return;

            var damageTargets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int i = 0; i < damageTargets.Count; i++)
            {
                var role = damageTargets[i];
                if (role.Data != null)
                {
                    if (IsRemove)
                    {
                        // Clearing takes no SourceKey, unlike adding.
                        role.Data.RemoveFixedDamageType();
                    }
                    else
                    {
                        role.Data.AddFixedDamageType(buff.SourceKey, DamageType);
                    }
                }
            }
        }
        
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            // Targets are looked up again rather than reused from OnAction.
            var damageTargets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int i = 0; i < damageTargets.Count; i++)
            {
                var role = damageTargets[i];
                if (role.Data != null)
                {
                    // Runs for every target with data, whatever IsRemove was.
                    role.Data.RemoveFixedDamageType();
                }
            }
        }
    }
}
