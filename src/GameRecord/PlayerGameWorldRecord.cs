/*
 * One saved playthrough record: a string key and a save time wrapping lists of dice check, clue,
 * trait, combat and magic records. RoleRecord collects these records under a role key.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ProtoBuf;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;


namespace GameRecord
{
    public class PlayerGameWorldRecord : MOD_ES3Data
    {
        public string Key;
        
        public DateTime SaveTime;
        
        public PlayerGameWorldRecordData Data = new PlayerGameWorldRecordData();
    }

    public class PlayerGameWorldRecordData: MOD_ES3Data
    {
        public List<DiceCheckRecord> DiceCheckRecords = new List<DiceCheckRecord>();
        public List<GetClueRecord> GetClueRecords = new List<GetClueRecord>();
        public List<TraitGetRecord> TraitGetRecords = new List<TraitGetRecord>();
        public List<CombatRecord> ComBatRecords = new List<CombatRecord>();
        public List<GetMagicRecord> MagicRecords = new List<GetMagicRecord>();
    }
}
