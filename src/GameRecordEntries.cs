/*
 * Defines the entries of a game record, each deriving from BaseRecordData, which supplies
 * RecordType and Key. Twelve of the thirteen override SetRecordType to stamp their own
 * EGameRecordType. Many also have a CreateRecord method that copies its arguments into public
 * fields. The ES3UserType serializers save and load these same public fields together with
 * RecordType and Key.
 */
using System.Collections.Generic;
using Game;
using UnityEngine;


#region 移除Buff记录

    public class RemoveBuffRecord : BaseRecordData
    {
        public int BuffId;

        public void CreateRecord(int id)
        {
            BuffId = id;
        }

        public override void SetRecordType() => RecordType = EGameRecordType.RemoveBuff;
    }

#endregion


#region 增加Buff记录

//增加buff的记录
public class AddBuffRecord : BaseRecordData
{
    public int BuffId;

    public void CreateRecord(int id)
    {
        BuffId = id;
    }

    public override void SetRecordType() => RecordType = EGameRecordType.AddBuff;
}

#endregion


#region 对话记录


public class TalkRecord : BaseRecordData
{
    public override void SetRecordType() => RecordType = EGameRecordType.Talk;
}

public class HallTalkRecord : BaseRecordData
{
    public List<TalkRecord> Records = new List<TalkRecord>();

    /// <summary>
    /// Only a record whose type is still None becomes TalkList, so a type that was set earlier is
    /// kept.
    /// </summary>
    public override void SetRecordType()
    {
        if (RecordType == EGameRecordType.None)
            RecordType = EGameRecordType.TalkList;
    }
}


#endregion

#region 设置角色状态



public class SetRoleStateRecord : BaseRecordData
{
    public override void SetRecordType() => RecordType = EGameRecordType.SetRoleMentality;
}

#endregion

public class RemoveTrapRecord : BaseRecordData
{
    public override void SetRecordType() => RecordType = EGameRecordType.RemoveTrap;
}

#region 使用道具记录

public class UseItemRecord : BaseRecordData
{
    public int ItemId;
    public int User;
    /// <summary>
    /// Created empty here, so CreateRecord can append to it straight away.
    /// </summary>
    public List<int> Targets = new List<int>();
    public bool IsNeedDice;
    public EDiceResult DiceResult;

    /// <summary>
    /// Targets is appended to, not cleared, so a second call adds more ids to those already stored.
    /// For example, for targets [a role with ConfigId 5, null, a role with null Data], Targets
    /// gains just [5].
    /// </summary>
    public void CreateRecord(int id, int unit, List<BattleRole> targets, bool isNeedDice, EDiceResult diceResult = EDiceResult.None)
    {
        ItemId = id;
        User = unit;
        // A null targets list leaves Targets as it was.
        if (targets != null)
        {
            targets.ForEach(o =>
            {
                // Null roles and roles without Data are left out rather than stored as a
                // placeholder id.
                if (o != null && o.Data != null)
                {
                    Targets.Add(o.Data.ConfigId);
                }
            });
        }

        IsNeedDice = isNeedDice;
        DiceResult = diceResult;
    }

    public override void SetRecordType() => RecordType = EGameRecordType.UseItem;
}

#endregion


#region 获得道具记录


public class GetItemRecord : BaseRecordData
{
    public int Id;
    public void CreateRecord(int itemId)
    {
        Id = itemId;
    }

    public override void SetRecordType() => RecordType = EGameRecordType.GetItem;
}

#endregion


#region 进入Module记录



public class EnterModuleRecord : BaseRecordData
{
    public string ModuleKey;

    /// <summary>
    /// ModuleKey receives key. No field in this class takes name.
    /// </summary>
    public void CreateRecord(string key, string name)
    {
        ModuleKey = key;
    }

    public override void SetRecordType() => RecordType = EGameRecordType.EnterModule;
}




#endregion


#region 购物记录


    public class GameWorldShoppingRecord : BaseRecordData
    {
        public int ItemId;
        public int Cost;

        public void CreateRecord(int id, int cost)
        {
            ItemId = id;
            Cost = cost;
        }

        public override void SetRecordType() => RecordType = EGameRecordType.Shopping;
    }



    public class HallShoppingRecord : BaseRecordData
    {
        /// <summary>
        /// Unlike the other entries, this class has no CreateRecord or SetRecordType, so ItemId is
        /// assigned directly.
        /// </summary>
        public int ItemId;
    }
#endregion


#region 读档恢复的luck记录
public class ConsumeLuckyRecord : BaseRecordData
{
    public int Value;
    /// <summary>
    /// The cost argument is stored in Value.
    /// </summary>
    public void CreateRecord(int cost)
    {
        Value = cost;
    }
    public override void SetRecordType() => RecordType = EGameRecordType.ConsumeLucky;
}
#endregion

#region 获取神话道具的记录

    public class MythicalItemGetRecord:BaseRecordData
    {
        public int Index;
        public string Name;

        /// <summary>
        /// The arguments are stored in the reverse order of the parameter list. Each one goes only
        /// to its own field.
        /// </summary>
        public void CreateRecord(int index, string name)
        {
            Name = name;
            Index = index;
        }
        public override void SetRecordType() => RecordType = EGameRecordType.GetMythicalItem;
    }
#endregion
