/*
 * Holds a player's saved game data: a world record that reads as null whenever BattleHelper has no
 * world content, and a list of per-role records.
 */
using GamePlayEvent.Record;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public class GameRecordData:MOD_ES3Data
{
    [ES3NonSerializable]
    private GameRecord.PlayerGameWorldRecord _worldRecordData;
    public GameRecord.PlayerGameWorldRecord CurrentPlayerRecordData
    {
        get
        {
            if (BattleHelper.WorldContent == null)
            {
                return null;
            }
            return _worldRecordData;
        }
        set { _worldRecordData = value; }
    }
    public List<GameRecord.RoleRecord> RoleRecordData = new List<GameRecord.RoleRecord>();
}
