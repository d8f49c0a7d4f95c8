/*
 * Records which magic a role last cast through an item. When fired with behavior data, it copies
 * that data's magic id into LastMagicId on the target's matching item, which
 * Buff_TriggerItemLastMagicOption later reads.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;
namespace MOD;
[LabelText("设置道具法术使用记录")]
public class Buff_SetItemLastMagicOption : BaseBuffOption
{
    [ValueDropdown("@MODHelper.EditorConfigItemList")]
    [LabelText("道具ID")]
    public int ItemId;
    
    public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
    {
        // paramArgs[0] has to carry the behavior data; without it nothing is recorded.
        if (paramArgs == null || paramArgs.Length < 1)
        {
            return;
        }

        // Find returns the first item with ItemId whose InState is not InEquip, so equipped copies
        // are skipped.
        var item = target.AllItem.Find(o => o.Id == ItemId && o.InState != EItemInState.InEquip);
        if (item != null)
        {
            if (paramArgs[0] is BattleActiveBehaviorData behaviorData)
            {
                if (behaviorData != null && behaviorData.MagicData != null)
                {
                    item.LastMagicId = behaviorData.MagicData.Id;
                }
            }
        }
    }
}
