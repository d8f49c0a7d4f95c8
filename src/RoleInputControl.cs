/*
 * Polls the Rewired "Move Switch" button each frame and toggles the map hero between walking and
 * running. The hero must exist and accept control before a toggle.
 */
using UnityEngine;
using Rewired;
using System.Collections.Generic;


public class RoleInputControl : MonoBehaviour
{
    private void Awake()
    {

    }

    private void OnDestroy()
    {

    }

    //切换键按下
    public void KeyDownSwitchMove()
    {
        if (BattleHelper.MapHero != null && BattleHelper.MapHero.IsEnableControl)
        {
            OnSwitchMoveType();
        }
    }

    //切换移动⽅式
    public void OnSwitchMoveType()
    {
        // The first press, while the pref is not 1, stores the "Move Switch" action tip key before
        // the toggle.
        if (PlayerPrefs.GetInt("COMMON_Move Switch") != 1)
        {
            //第⼀次按键的操作提⽰
            UIHelper.SaveActionTipKey(new List<string>() { "Move Switch" });
            
        }
        // Only Walk and Run are swapped; any other current move state leaves the hero unchanged.
        switch (BattleHelper.MapHero.GetCurrentStateData())
        {
            case ERoleMoveType.Walk:
                BattleHelper.MapHero.SetHeroMoveStateData(ERoleMoveType.Run);
                break;
            case ERoleMoveType.Run:
                BattleHelper.MapHero.SetHeroMoveStateData(ERoleMoveType.Walk);
                break;
        }
    }
    /// <summary>
    /// Sets Walk or Run directly instead of toggling. Other values are ignored, and MapHero is used
    /// without a null check.
    /// </summary>
    public void OnSwitchTarMoveType(ERoleMoveType moveType)
    {
        switch (moveType)
        {
            case ERoleMoveType.Walk:
                BattleHelper.MapHero.SetHeroMoveStateData(ERoleMoveType.Walk);
                break;
            case ERoleMoveType.Run:
                BattleHelper.MapHero.SetHeroMoveStateData(ERoleMoveType.Run);
                break;
        }
    }

    void Update()
    {
        //处理按键输入
        if (MonoSingleton<KeyboardEventManager>.HasInstance && MonoSingleton<KeyboardEventManager>.Instance.CurPlayer != null)
        {
            //切换移动方式
            if (MonoSingleton<KeyboardEventManager>.Instance.CurPlayer.GetButtonDown("Move Switch"))
            {
                KeyDownSwitchMove();
            }

        }
       
    }
}
