/*
 * Replays the magic stored in an item's LastMagicId. It builds a Buff_TriggerBattleActionEffect
 * for that magic skill, hands it Opts as the follow-up effects, and runs it with the same buff,
 * target and arguments.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;
namespace MOD;
[LabelText("设置道具法术使用记录")]
public class Buff_TriggerItemLastMagicOption : BaseBuffOption
{
    [LabelText("成功后效果")] 
    public List<BaseBuffOption> Opts = new List<BaseBuffOption>();
    
    [ValueDropdown("@MODHelper.EditorConfigItemList")]
    [LabelText("道具ID")]
    public int ItemId;
    
    public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
    {
        // Uses the same lookup as the recording option: the first non-equipped item with ItemId.
        var item = target.AllItem.Find(o => o.Id == ItemId && o.InState != EItemInState.InEquip);
        if (item != null)
        {
            var buffOption = new Buff_TriggerBattleActionEffect();
            buffOption.TriggerMagicEffect = true;
            buffOption.MagicSkillId = item.LastMagicId;
            // A LastMagicId of 0 means nothing was recorded, so no effect is triggered and Opts
            // never run.
            if (item.LastMagicId != 0)
            {
                buffOption.Opts = Opts;
                await buffOption.OnAction(buff, target, paramArgs);   
            }
        }
    }
}
