/*
 * Grants or strips death immunity for a buff's targets during a fight, and keeps that state in
 * BattleHelper.FightContent. OnAction applies the configured ChangeType to every role that
 * GetTargets returns. OnRemove strips immunity from the same target set, so immunity added by the
 * buff goes away when the buff is removed. Both methods do nothing outside battle or while
 * FightContent is null.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD;

[LabelText("战斗中免疫死亡")]
public class Buff_ImmuneDeathInBattleOption : BaseBuffOption
{
    [LabelText("生效目标")]
    public EBuffOptionTargetType TargetType;
    
    [LabelText("目标类型额外配置")]
    public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
    
    [LabelText("变化方式")]
    public EAddChangeMode ChangeType;
    
    /// <summary>
    /// Shown only for Add, and only read there; it is passed unchanged to AddImmuDeathData for each
    /// target.
    /// </summary>
    [LabelText("免疫次数")]
    [ShowIf("@ChangeType == EAddChangeMode.Add")]
    public int Count = 1;
    
    public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
    {
        if (!BattleHelper.IsInBattle || BattleHelper.FightContent == null)
            return;

        var targets = GetTargets(buff, target, TargetType, TargetAddData);
        for (int i = 0; i < targets.Count; i++)
        {
            var role = targets[i];
            switch (ChangeType)
            {
                case EAddChangeMode.Add:
                    BattleHelper.FightContent.AddImmuDeathData(role, Count);
                    break;
                // Remove takes no count, so the role's whole immunity entry is dropped, whatever
                // count it had.
                case EAddChangeMode.Remove:
                    BattleHelper.FightContent.RemoveImmuDeathData(role);
                    break;
            }
        }
    }

    public override async Task OnRemove(BuffData buff, BattleRole target)
    {
        if (!BattleHelper.IsInBattle || BattleHelper.FightContent == null)
            return;

        var targets = GetTargets(buff, target, TargetType, TargetAddData);
        for (int i = 0; i < targets.Count; i++)
        {
            var role = targets[i];
            // ChangeType is ignored here, so even an option configured as Remove clears immunity
            // again on removal.
            BattleHelper.FightContent.RemoveImmuDeathData(role);
        }
    }
}
