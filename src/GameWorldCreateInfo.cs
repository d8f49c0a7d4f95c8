/*
 * Parameters for creating a game world: module key, born room, room-clear flag, player role and
 * teammates. The record, story-module and test config objects all start non-null.
 */
using System.Collections.Generic;
using Game;
using MOD;

public class GameWorldCreateInfo
{
    public string ModuleKey;
    public string BornRoom;
    public bool ClearRoom;
    public BattlePlayerRole PlayerRole;
    public List<EnterModuleTeammateData> Teammates = new List<EnterModuleTeammateData>();
    public ModuleRecordData RecordData = new ModuleRecordData();
    /// <summary>
    /// 当前游戏中使用数据支持
    /// </summary>
    public StoryModuleData CurModuleData = new StoryModuleData();
    public RTE_TestConfig TestConfig = new RTE_TestConfig();
}
