/*
 * Level data holding the rooms chosen as streets, a TimeMaxCount that defaults to 4 and a nested
 * per-NPC snapshot type.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Level.Modules.Data;

public class LevelData_TownSend : BaseLevelData
{
    public const string ROLE_CHANGE_MONSTER = "role_change_monster";
    [LabelText("街道列表")]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
    public List<string> CanMoveRooms = new();
    public int TimeMaxCount=4;
    
    /// <summary>
    /// Snapshot of one NPC: its key, room, rotation, position, active flag, San value and list of
    /// record signs.
    /// </summary>
    public class NpcRetraceData
    {
        public string Key;
        public string RoomKey;
        public Vector3 Rot;
        public Vector3 Pos;
        public bool IsActive;
        public int San;
        public List<string> RecordSigns = new();
    }
}
