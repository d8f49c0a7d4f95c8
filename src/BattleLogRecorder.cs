/*
 * Collects the pieces of one battle log entry as combat runs, then flushes them into a text line
 * and a stored record. Setters stash a pending skill or buff header and a dice result, and
 * AddBattleSkillEffectLog queues effect entries: skill effects go in a flat list and buff effects
 * are grouped by buff id. GetBattleSkillLog or GetBuffLog then joins header, dice and effects with
 * commas, clones them into a LogRecordData, clears what it consumed and files the record under the
 * current round. Install must run before any other call, since Clear and the add methods use the
 * collections it creates.
 */
using System.Collections.Generic;
using DG.Tweening;
using Game;
using MOD;

public class BattleLogRecorder
{
    /// <summary>
    /// Every flushed record, grouped by the fight round that was current when it was added; the
    /// lists grow for the whole battle until Clear.
    /// </summary>
    public Dictionary<int, List<LogRecordData>> AllLogTable;

    /// <summary>
    /// Holds the same records as AllLogTable in arrival order, but ClearCurLog can empty it on its
    /// own while the round table keeps them.
    /// </summary>
    public List<LogRecordData> CurLogList;

    /// <summary>
    /// Pending skill header; GetBattleSkillLog consumes it and sets it back to null, so one header
    /// serves one flushed entry.
    /// </summary>
    public BattleSkillInfoLogData BattleSkillInfoLog;

    public DiceInfoLogData BattleSkillDiceInfoLog;

    /// <summary>
    /// Skill effects queued since the last GetBattleSkillLog that ran with withEffect true; a flush
    /// without effects leaves them queued for the next one.
    /// </summary>
    public List<EffectLogBaseData> BattleSkillEffectLogs;

    public BuffInfoLogData BuffInfoLog;

    public DiceInfoLogData BuffDiceInfoLog;

    /// <summary>
    /// Buff effects keyed by the BuffId of their BattleSkillEffectLogData; GetBuffLog removes only
    /// the entries whose target matches the pending buff header and leaves the rest for later
    /// flushes.
    /// </summary>
    public Dictionary<int, List<EffectLogBaseData>> BuffEffectLogs;
    /// <summary>
    /// Copied into every BuffChangeEffectLogData created while it is set; Clear resets it to false.
    /// </summary>
    public bool IsSingleBuff = false;

    /// <summary>
    /// Creates the collections; calling it again replaces them and drops everything recorded so
    /// far.
    /// </summary>
    public void Install()
    {
        AllLogTable = new Dictionary<int, List<LogRecordData>>();
        CurLogList = new List<LogRecordData>();
        BattleSkillEffectLogs = new List<EffectLogBaseData>();
        BuffEffectLogs = new Dictionary<int, List<EffectLogBaseData>>();


    }

    public void UnInstall()
    {
        Clear();
    }

    /// <summary>
    /// Resets all pending and recorded state; it uses the collections directly, so Install must
    /// have run first.
    /// </summary>
    public void Clear()
    {
        AllLogTable.Clear();
        ClearCurLog();
        BattleSkillInfoLog = null;
        BattleSkillDiceInfoLog = null;
        BattleSkillEffectLogs.Clear();
        BuffInfoLog = null;
        BuffDiceInfoLog = null;
        BuffEffectLogs.Clear();
        IsSingleBuff = false;
    }

    public void ClearCurLog()
    {
        if (CurLogList != null)
        {
            CurLogList.Clear();
        }
    }

    /// <summary>
    /// Adds to both the round table and the current list.
    /// </summary>
    public void AddToTotalLog(LogRecordData data)
    {
        // Records are bucketed by the round read at flush time, not by the round in which their
        // pieces were set.
        int currentRound = BattleHelper.FightContent.Round;
        if (!AllLogTable.ContainsKey(currentRound))
        {
            AllLogTable[currentRound] = new List<LogRecordData>();
        }
        AllLogTable[currentRound].Add(data);
        CurLogList.Add(data);
    }

    /// <summary>
    /// Example: header text "A", no dice and queued effects "X" and "Y" give "A,X,Y". Commas are
    /// added only between non-empty parts, so with nothing pending the result is "". A record is
    /// filed even then, holding only its LogType.
    /// </summary>
    public string GetBattleSkillLog(bool withEffect = true)
    {
        LogRecordData logData = new LogRecordData();
        logData.LogType = EBattleLogType.BattleSkill;
        string str = "";
        string effectLog = "";
        if (BattleSkillInfoLog != null)
        {
            // The record keeps a clone, separate from the live object, and the field is cleared so
            // the next entry starts without a header.
            logData.InfoData = GameHelper.Clone<BattleSkillInfoLogData>(BattleSkillInfoLog);
            effectLog = BattleSkillInfoLog.GetEffectLog();
            BattleSkillInfoLog = null;
        }
        string diceLog = "";
        if (BattleSkillDiceInfoLog != null)
        {
            logData.DiceData = GameHelper.Clone<DiceInfoLogData>(BattleSkillDiceInfoLog);
            diceLog = BattleSkillDiceInfoLog.GetEffectLog();
            BattleSkillDiceInfoLog = null;
        }
        if (!string.IsNullOrEmpty(effectLog))
        {
            str = str + effectLog;
        }
        if (!string.IsNullOrEmpty(diceLog))
        {
            if (!string.IsNullOrEmpty(str))
            {
                str = str + ",";
            }
            str = str + diceLog;
        }

        if (withEffect)
        {
            string effectStr = "";
            if (BattleSkillEffectLogs != null && BattleSkillEffectLogs.Count > 0)
            {
                logData.EffectDataList = new List<EffectLogBaseData>();
                for (int i = 0; i < BattleSkillEffectLogs.Count; i++)
                {
                    // Commas go between effects by index, so n effects yield n-1 separators before
                    // the block is appended.
                    effectStr += BattleSkillEffectLogs[i].GetEffectLog();
                    if (i < BattleSkillEffectLogs.Count - 1)
                    {
                        effectStr += ",";
                    }
                    logData.EffectDataList.Add(GameHelper.Clone<EffectLogBaseData>(BattleSkillEffectLogs[i]));
                }
                // Clearing here means each queued effect appears in only one flushed entry.
                BattleSkillEffectLogs.Clear();
            }
            if (!string.IsNullOrEmpty(effectStr))
            {
                if (!string.IsNullOrEmpty(str))
                    str += ",";
                str += effectStr;
            }
        }
        
        AddToTotalLog(logData);
        return str;
    }

    /// <summary>
    /// Uses the same format as GetBattleSkillLog, built from the pending buff header and dice. If
    /// no buff header is pending, buffId stays 0 and the target key stays null, so only effects
    /// queued under id 0 with a null target are matched.
    /// </summary>
    public string GetBuffLog(bool withEffect)
    {
        LogRecordData logData = new LogRecordData();
        logData.LogType = EBattleLogType.Buff;
        string str = "";
        string effectLog = "";
        int buffId = 0;
        LocalizationKeyData targetNameKey = null;
        if (BuffInfoLog != null)
        {
            logData.InfoData = GameHelper.Clone<BuffInfoLogData>(BuffInfoLog);
            buffId = BuffInfoLog.BuffId;
            effectLog = BuffInfoLog.GetEffectLog();
            targetNameKey = BuffInfoLog.TargetNameKey;
            BuffInfoLog = null;
        }
        string diceLog = "";
        if (BuffDiceInfoLog != null)
        {
            logData.DiceData = GameHelper.Clone<DiceInfoLogData>(BuffDiceInfoLog);
            diceLog = BuffDiceInfoLog.GetEffectLog();
            BuffDiceInfoLog = null;
        }
        if (!string.IsNullOrEmpty(effectLog))
        {
            str = str + effectLog;
        }
        if (!string.IsNullOrEmpty(diceLog))
        {
            if (!string.IsNullOrEmpty(str))
            {
                str = str + ",";
            }
            str = str + diceLog;
        }
        if (withEffect)
        {
            string effectStr = "";
            if (BuffEffectLogs != null && BuffEffectLogs.Count > 0 && BuffEffectLogs.ContainsKey(buffId))
            {
                logData.EffectDataList = new List<EffectLogBaseData>();
                List<EffectLogBaseData> removeData = new List<EffectLogBaseData>();
                List<EffectLogBaseData> effectDatas = BuffEffectLogs[buffId];
                for (int i = 0; i < effectDatas.Count; i++)
                {
                    EffectLogBaseData baseData = effectDatas[i];
                    // Only effects for this buff on the header's target are taken; effects of the
                    // same buff on other targets stay queued for their own flushes.
                    if (baseData.TargetNameKey == targetNameKey)
                    {
                        effectStr += baseData.GetEffectLog();
                        if (i < effectDatas.Count - 1)
                        {
                            effectStr += ",";
                        }
                        removeData.Add(baseData);
                        logData.EffectDataList.Add(GameHelper.Clone<EffectLogBaseData>(baseData));
                    }
                }
                // Removal happens after the loop so the indexed iteration over effectDatas is not
                // disturbed.
                if (removeData.Count > 0)
                {
                    for (int i = 0; i < removeData.Count; i++)
                    {
                        effectDatas.Remove(removeData[i]);
                    }
                }
            }
            if (!string.IsNullOrEmpty(effectStr))
            {
                if (!string.IsNullOrEmpty(str))
                    str += ",";
                str += effectStr;
            }
        }
        
        AddToTotalLog(logData);
        return str;
    }

    /// <summary>
    /// Does nothing when the behavior has neither skill nor magic data. A skill name takes
    /// precedence over a magic name when both exist.
    /// </summary>
    public void SetBattleSkillInfoData(BattleActiveBehaviorData data, BattleRole source, List<BattleRole> targets)
    {
        if (data.BattleSkillData == null && data.MagicData == null)
        {
            return;
        }
        LocalizationKeyData nameKey = new LocalizationKeyData();
        if (data.BattleSkillData != null)
        {
            nameKey = data.BattleSkillData.NameKey;
        }
        else if (data.MagicData != null)
        {
            nameKey = data.MagicData.NameKey;
        }
        bool isMagicSkill = data.MagicData != null;
        // Marked as effected when the magic's TotalRound has reached the CostRound in its config.
        bool isMagicEffected = data.MagicData != null && data.MagicData.TotalRound == data.MagicData.Config.CostRound;
        bool isItem = data.BattleSkillData != null && data.BattleSkillData.IsItemSkill;
        List<LocalizationKeyData> itemNameKeys = new List<LocalizationKeyData>();
        // For item skills the chosen items' names are listed in SelectItems order; a null
        // SelectItems leaves the list empty.
        if (isItem)
        {
            if(data.BattleSkillData.SelectItems != null) {
                for(int i = 0 ; i < data.BattleSkillData.SelectItems.Count; ++i) {
                    itemNameKeys.Add((LocalizationKeyData)data.BattleSkillData.SelectItems[i].Config.ItemName);
                }
            }
        }
        
        BattleSkillInfoLog = new BattleSkillInfoLogData()
        {
            SkillNameKey = nameKey,
            IsMagicSkill = isMagicSkill,
            IsMagicEffected = isMagicEffected,
            IsItemUsage = isItem,
            ItemNameKeys = itemNameKeys,
            SourceNameKey = source.Data.NameKeyData,
        };
        // A null targets list leaves TargetsNameKeys unset rather than empty.
        if (targets != null)
        {
            BattleSkillInfoLog.TargetsNameKeys = new List<LocalizationKeyData>();
            for (int i = 0; i < targets.Count; i++)
            {
                var target = targets[i];
                BattleSkillInfoLog.TargetsNameKeys.Add(target.Data.NameKeyData);
            }
        }
    }

    /// <summary>
    /// Each target dice is cloned so later changes to the live results do not alter the log. With
    /// null targetDices the name list is empty but TargetDices is null. With null sourceDice the
    /// source name is a new empty key and SourceDice is null.
    /// </summary>
    public void SetBattleDiceLogData(MOD.EDiceType diceType, DiceResultData sourceDice, List<DiceResultData> targetDices)
    {       
        List<DiceResultData> copyTargetDices = null;
        List<LocalizationKeyData> targetNameKeys = new List<LocalizationKeyData>();
        if(targetDices != null) {
            copyTargetDices = new List<DiceResultData>();
            for (int i = 0; i < targetDices.Count; i++)
            {
                targetNameKeys.Add(targetDices[i].Role.Data.NameKeyData);
                copyTargetDices.Add(GameHelper.Clone<DiceResultData>(targetDices[i]));
            }
        }
       
        BattleSkillDiceInfoLog = new DiceInfoLogData()
        {
            DiceType = diceType,
            SourceNameKey = sourceDice == null ? new LocalizationKeyData() : sourceDice.Role.Data.NameKeyData,
            SourceDice = sourceDice == null ? null : GameHelper.Clone<DiceResultData>(sourceDice),
            TargetNameKeys = targetNameKeys,
            TargetDices = copyTargetDices
        };
    }

    /// <summary>
    /// Replaces any pending buff header; the BuffId set here is the key GetBuffLog later uses to
    /// find queued effects.
    /// </summary>
    public void SetBuffInfoData(BuffData data, BattleRole target)
    {
        BuffInfoLog = new BuffInfoLogData()
        {
            BuffId = data.Id,
            BuffNameKey = data.NameKeyData,
            TargetNameKey = target.Data.NameKeyData
        };
    }

    /// <summary>
    /// Follows the same copying rules as SetBattleDiceLogData, but fills the buff-side dice slot
    /// that GetBuffLog reads.
    /// </summary>
    public void SetBuffDiceLogData(MOD.EDiceType diceType, DiceResultData sourceDice, List<DiceResultData> targetDices)
    {
        List<DiceResultData> copyTargetDices = null;
        List<LocalizationKeyData> targetNameKeys = new List<LocalizationKeyData>();
        if(targetDices != null) {
            copyTargetDices = new List<DiceResultData>();
            for (int i = 0; i < targetDices.Count; i++)
            {
                copyTargetDices.Add(GameHelper.Clone<DiceResultData>(targetDices[i]));
                targetNameKeys.Add(targetDices[i].Role.Data.NameKeyData);
            }
        }
        BuffDiceInfoLog = new DiceInfoLogData()
        {
            DiceType = diceType,
            SourceNameKey = sourceDice == null ? new LocalizationKeyData() : sourceDice.Role.Data.NameKeyData,
            SourceDice = sourceDice == null ? null : GameHelper.Clone<DiceResultData>(sourceDice),
            TargetNameKeys = targetNameKeys,
            TargetDices = copyTargetDices
        };
    }

    /// <summary>
    /// param must match the effect type exactly in count and in boxed types. For example, Damage
    /// takes (BattleRole, int, EDamageType), such as a target, 12 and a damage type. A wrong count
    /// yields no entry, and the call is silently dropped.
    /// </summary>
    public void AddBattleSkillEffectLog(BattleSkillEffectLogData data, params object[] param)
    {
        if(data == null) {
            return;
        }
        // When the battle panel exists but is not in its action perform view, effects are not
        // recorded; without a panel instance they are.
        if (PrefabSingleton<UIBattlePanel>.HasInstance)
        {
            if (PrefabSingleton<UIBattlePanel>.Instance.ShowType != UIBattlePanel.EShowType.ActionPerform)
            {
                return;
            }
        }
        
        EffectLogBaseData logData = null;
        switch (data.EffectType)
        {
            case EBattleLogEffectType.Damage:
                if(param.Length == 3)
                {
                    logData = new DamageEffectLogData()
                    {
                        TargetNameKey = (param[0] as BattleRole).Data.NameKeyData,
                        Damage = (int)param[1],
                        DamageType = (Game.SkillData.EDamageType)param[2]
                    };
                }
                break;
            case EBattleLogEffectType.Recover:
                if (param.Length == 2)
                {
                    logData = new RecoverEffectLogData()
                    {
                        TargetNameKey = (param[0] as BattleRole).Data.NameKeyData,
                        RecoverAmount = (int)param[1]
                    };
                }
                break;
            case EBattleLogEffectType.ValueChange:
                if (param.Length == 3)
                {
                    logData = new ValueChangeEffectLogData()
                    {
                        TargetNameKey = (param[0] as BattleRole).Data.NameKeyData,
                        AttrNameKey = param[1] as LocalizationKeyData,
                        ChangeValue = (int)param[2]
                    };
                }
                break;
            case EBattleLogEffectType.BuffChange:
                if (param.Length == 3)
                {
                    logData = new BuffChangeEffectLogData()
                    {
                        TargetNameKey = (param[0] as BattleRole).Data.NameKeyData,
                        IsAdd = (bool)param[1],
                        IsSingleBuff = IsSingleBuff,
                        BuffNameKey = param[2] as LocalizationKeyData
                    };
                }
                break;
            case EBattleLogEffectType.ItemChange:
                if (param.Length == 3)
                {
                    logData = new ItemChangeEffectLogData()
                    {
                        TargetNameKey = (param[0] as BattleRole).Data.NameKeyData,
                        IsAdd = (bool)param[1],
                        ItemNameKey = param[2] as LocalizationKeyData
                    };
                }
                break;
            case EBattleLogEffectType.Disarm:
                // Disarm and Steal take the source role first, then the target, a flag and a name
                // key.
                if (param.Length == 4)
                {
                    logData = new DisarmEffectLogData()
                    {
                        SourceNameKey = (param[0] as BattleRole).Data.NameKeyData,
                        TargetNameKey = (param[1] as BattleRole).Data.NameKeyData,
                        HaveWeapon = (bool)param[2],
                        WeaponNameKey = param[3] as LocalizationKeyData
                    };
                }
                break;
            case EBattleLogEffectType.Escape:
                if (param.Length == 1)
                {
                    logData = new EscapeEffectLogData()
                    {
                        TargetNameKey = (param[0] as BattleRole).Data.NameKeyData,
                    };
                }
                break;
            case EBattleLogEffectType.Steal:
                if (param.Length == 4)
                {
                    logData = new StealEffectLogData()
                    {
                        SourceNameKey = (param[0] as BattleRole).Data.NameKeyData,
                        TargetNameKey = (param[1] as BattleRole).Data.NameKeyData,
                        HaveItem = (bool)param[2],
                        ItemNameKey = param[3] as LocalizationKeyData
                    };
                }
                break;
            case EBattleLogEffectType.ActionClear:
                if (param.Length == 1)
                {
                    logData = new ActionClearEffectLogData()
                    {
                        TargetNameKey = (param[0] as BattleRole).Data.NameKeyData,
                    };
                }
                break;
            case EBattleLogEffectType.StrickBack:
                if (param.Length == 2)
                {
                    logData = new StrickBackEffectLogData()
                    {
                        SourceNameKey = (param[0] as BattleRole).Data.NameKeyData,
                        TargetNameKey = (param[1] as BattleRole).Data.NameKeyData,
                    };
                }
                break;
        }
        
        if (logData != null)
        {
            // Routing uses data.LogType: skill effects join the flat queue, and buff effects join
            // the list under data.BuffId, which is created on first use.
            switch (data.LogType)
            {
                case EBattleLogType.BattleSkill:
                    if (BattleSkillEffectLogs != null)
                    {
                        BattleSkillEffectLogs.Add(logData);
                    }
                    break;
                case EBattleLogType.Buff:
                    int id = data.BuffId;
                    if (!BuffEffectLogs.ContainsKey(id))
                    {
                        BuffEffectLogs[id] = new List<EffectLogBaseData>();
                    }
                    BuffEffectLogs[id].Add(logData);
                    break;
            }
        } 
    }
}


/// <summary>
/// A stored snapshot of one flushed entry; GetLogString rebuilds, from the clones, the same
/// comma-joined text that GetBattleSkillLog or GetBuffLog returned.
/// </summary>
public class LogRecordData
{
    public EBattleLogType LogType;
    public InfoLogBaseData InfoData;
    public DiceInfoLogData DiceData;
    public List<EffectLogBaseData> EffectDataList;

    /// <summary>
    /// Empty parts are skipped when joining, so a record with no info, dice or effects yields "".
    /// </summary>
    public string GetLogString()
    {
        string log = "";

        string infoLog = "";
        if(InfoData != null) {
            infoLog = InfoData.GetEffectLog();
        }

        string diceLog = "";
        if(DiceData != null) {
            diceLog = DiceData.GetEffectLog();
        }

        if (!string.IsNullOrEmpty(infoLog))
        {
            log = log + infoLog;    
        }
        
        if (!string.IsNullOrEmpty(diceLog))
        {
            if (!string.IsNullOrEmpty(log))
            {
                log = log + ",";
            }
            log = log + diceLog;
        }

        string effectStr = "";
        if (EffectDataList != null && EffectDataList.Count > 0)
        {
            for (int i = 0; i < EffectDataList.Count; i++)
            {
                effectStr += EffectDataList[i].GetEffectLog();
                if (i < EffectDataList.Count - 1)
                {
                    effectStr += ",";
                }
            }
        }
        if (!string.IsNullOrEmpty(effectStr))
        {
            if (!string.IsNullOrEmpty(log))
                log += ",";
            log += effectStr;
        }

        return log;
    }
}


public class BuffLogData
{
    public int BuffId;
    public string BuffInfoLog;
}

/// <summary>
/// Tags an effect for AddBattleSkillEffectLog: LogType chooses the queue, and BuffId chooses the
/// buff group.
/// </summary>
public class BattleSkillEffectLogData
{
    public EBattleLogType LogType;
    public EBattleLogEffectType EffectType;
    public int BuffId;//技能为-1
}

/// <summary>
/// Base for header entries; subclasses override GetEffectLog, and an empty result is left out of
/// the joined text.
/// </summary>
public class InfoLogBaseData
{
    public virtual string GetEffectLog()
    {
        return "";
    }
}

/// <summary>
/// Base for queued effects; the target name key lets GetBuffLog match effects to a buff's target.
/// </summary>
public class EffectLogBaseData
{
    public EBattleLogType LogType;
    public EBattleLogEffectType EffectType;
    public LocalizationKeyData SourceNameKey;
    public LocalizationKeyData TargetNameKey;
    public virtual string GetEffectLog()
    {
        return "";
    }
}
