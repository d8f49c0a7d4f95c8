/*
 * Save-data holder for the list of combat records kept in the hall.
 */
using System.Collections.Generic;
using ProtoBuf;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace GameRecord
{
    
    public class HallRecord: MOD_ES3Data
    {
        public List<CombatRecord> ComBatRecords = new List<CombatRecord>();
    }
}
