/*
 * One dice check log entry, filled from either a CheckDiceData or a DiceResultData. Its
 * constructor marks it DiceCheck, so _AddRecord places it in DiceCheckRecords.
 */
using UnityEngine;
using Game;

public class DiceCheckRecord : BaseRecordData
{
    public int Id; //技能ID或者特质ID
    public EDiceRecordRoleType RoleType;
    public EDiceValueType SkillType; // 技能类型
    public bool IsDarkDice; // 是否暗骰
    public bool IsEnemyTarge; //是否对异种骰检测
    public EDiceResult DiceResult; //骰子结果
    public string NodeName;

    public void CreateRecord(CheckDiceData checkData = null, DiceResultData diceResultData = null, string name = null, EDiceResult result = EDiceResult.None)
    {
        if (checkData != null)
        {
            SkillType = checkData.RollType;
            IsDarkDice = checkData.IsDarkDice;
            Id = checkData.RollId;
            DiceResult = result;
            // On the checkData path only a hero source sets RoleType; any other source leaves
            // RoleType at its default value.
            if (checkData.Source.IsHero)
            {
                RoleType = EDiceRecordRoleType.Hero;
            }
        }
        else
        {
            // When checkData is null, diceResultData must be non-null.
            SkillType = diceResultData.CheckType;
            IsDarkDice = false;
            Id = diceResultData.CheckId;
            DiceResult = diceResultData.Result;
            if (diceResultData.Role.IsAlly)
            {
                RoleType = EDiceRecordRoleType.Teammate;
            }

            // Hero is tested after ally, so a role flagged as both ends up as Hero.
            if (diceResultData.Role.IsHero)
            {
                RoleType = EDiceRecordRoleType.Hero;
            }

            if (!diceResultData.Role.IsAlly && !diceResultData.Role.IsHero)
            {
                RoleType = EDiceRecordRoleType.Enemy;
            }
        }

        // A null or empty name leaves NodeName unchanged.
        if (!string.IsNullOrEmpty(name))
        {
            NodeName = name;
        }
    }

    public override void SetRecordType()
    {
        RecordType = EGameRecordType.DiceCheck;
    }
}
