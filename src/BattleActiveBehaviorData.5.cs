/*
 * Suspends the caller, yielding on each pass, until IsPlaying turns false.
 */
using System;
using GamePlayEvent;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

public partial class BattleActiveBehaviorData : BattleActionData
{

    public async System.Threading.Tasks.Task Wait()
    {
        while (IsPlaying)
        {
            await System.Threading.Tasks.Task.Yield();
        }
    }
}
