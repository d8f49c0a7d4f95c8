/*
 * Base NPC AI driven by repeated Update calls: while the unit is alive it starts at most one Run
 * at a time, which serves pending record-sign and enter-room triggers in that order, and calls
 * ActionUpdate every time; when the unit dies it calls ActionDeath once. Subclasses supply
 * behavior through the virtual Action methods.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace Level.Role.AI;

public class BaseAI : MOD_ES3Data
{
    private bool _isNeedFreshEvent;
    
    private bool _isAcionEnterRoom;
    
    /// <summary>
    /// Death latch: None while alive, Trigger during ActionDeath, Over afterwards until the unit is
    /// alive again.
    /// </summary>
    private EState _needActionDeath;
    
    private bool _isAction;
        
    [LabelText("可去往区域")]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
    public List<string> CanMoveRooms = new();

    [LabelText("循环移动")]
    public bool IsLoolMove = true;
        
    [LabelText("是否随机移动")]
    public bool IsRandomMoveRoom;
    
    [LabelText("无目的地后重置")]
    public bool IsRestInEnd;
    
    [LabelText("角色模型")]
    [ES3NonSerializable]
    public MOD_Entity_Npc Self;
    
    [LabelText("自身可移动路径")]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.WayList")]
    public List<string> SelfPatrolWays = new();

    public void TriggerRecordSign()
    {
        _isNeedFreshEvent = true;
    }

    public void TriggerEnterRoom()
    {
        _isAcionEnterRoom = true;
    }

    public void Update()
    {
        if (Self == null || Self.BattleRole == null)
            return;
            
        // Nothing runs while map hero control is off, so triggers stay pending until it is back.
        if(!BattleHelper.MapHero.IsEnableControl)
            return;
        
        if (Self.BattleRole.IsDeath)
        {
            if (_needActionDeath == EState.None)
            {
                _needActionDeath = EState.Trigger;
                ActionDeath();
                _needActionDeath = EState.Over;
            }
        }
        else
        {
            if (!_isAction)
            {
                // _isAction stays true until Run finishes its awaits, so a later Update cannot
                // start a second Run on top of it.
                _isAction = true;
                Run();
            }
            _needActionDeath = EState.None;
            ActionUpdate();
        }
    }

    public async void Run() {
        if (_isNeedFreshEvent)
        {
            // Each flag is cleared before its await, so a trigger raised during the await is kept
            // for the next Run.
            _isNeedFreshEvent = false;
            await ActionSign();
        }
            
        if (_isAcionEnterRoom)
        {
            _isAcionEnterRoom = false;
            await ActionEnterRoom();
        }

        _isAction = false;
    }

    public enum EState
    {
        None,
        Trigger,
        Over
    }

    public virtual async Task ActionSign()
    {
            
    }
        
    public virtual async Task ActionEnterRoom()
    {
            
    }

    
        
    public virtual void ActionDeath()
    {
        // Clearing pending triggers keeps them from firing after the unit comes back alive.
        _isNeedFreshEvent = false;
        _isAcionEnterRoom = false;
    }

    public virtual void ActionUpdate()
    {
            
    }
}
