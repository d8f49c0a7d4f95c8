/*
 * Story step that runs its configured option list against a unit; subclasses override Run to play
 * their own presentation first and then call this base version.
 */
using MOD;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class BaseStoryData : MOD_ES3Data
{
    [LabelText("效果列表")]
    [PropertyOrder(1)]
    public List<GamePlayEvent.BaseOption> Opts = new List<GamePlayEvent.BaseOption>();

    public virtual async Task Run(MOD_Entity_BaseUnit element)
    {
        await BattleHelper.TriggerOpts(Opts, element);
    }
}
