/*
 * Holds the module test setup that is edited in the Odin inspector: entry characters, starting
 * room and branch, global records and clues. Which clue list is shown depends on whether the
 * module type is Rule. Save writes the whole object under the key "Data" to TestConfig.txt in the
 * config folder with ES3, then imports that file. ResetData clears the start room, records and
 * both clue lists, but keeps Charators, and then saves.
 */
using System.Collections.Generic;
using MOD;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
////> 模组测试关卡数据

[LabelText("测试配置")]
[OnStateUpdate("@$property.State.Expanded = true")]
public class RTE_TestConfig : MOD_ES3Data
{
    [Button("保存")]
    public async Task Save()
    {
        string path = CreatorHelper.ConfigPath + "/TestConfig.txt";
        // ES3.Save replaces any earlier value stored under "Data", so each save overwrites the
        // previous configuration in the file.
        ES3.Save("Data", this, path);
        await CreatorHelper.ImportAsset(path, "");
    }

    [TabGroup("角色测试数据")]
    [LabelText("进入模组角色")]
    public List<CharacterData> Charators = new List<CharacterData>();

    [TabGroup("模组测试数据")]
    [LabelText("初始房间")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public RTE_LevelRoomData BornRoom = new RTE_LevelRoomData();

    [TabGroup("模组测试数据")]
    [LabelText("添加全局记录")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<RTE_ModuleRecordData> GlobalRecords = new List<RTE_ModuleRecordData>();

    [TabGroup("模组测试数据")]
    [ShowIf("@CreatorHelper.ModuleEditorInfo.ModuleType!=EModuleType.Rule")]
    [LabelText("添加线索")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<RTE_ModuleClueData> Clues = new List<RTE_ModuleClueData>();

    [TabGroup("模组测试数据")]
    [ShowIf("@CreatorHelper.ModuleEditorInfo.ModuleType==EModuleType.Rule")]
    [LabelText("添加线索")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<RTE_RuleModuleClueData> RuleClues = new List<RTE_RuleModuleClueData>();

    /// <summary>
    /// Because this method is async void, it returns to its caller before the save finishes.
    /// </summary>
    public async void ResetData()
    {
        BornRoom = new RTE_LevelRoomData();
        GlobalRecords = new List<RTE_ModuleRecordData>();
        Clues = new List<RTE_ModuleClueData>();
        RuleClues = new List<RTE_RuleModuleClueData>();
        await Save();
    }
}


[LabelText("初始房间配置")]
public class RTE_LevelRoomData : MOD_ES3Data
{
    /// <summary>
    /// The dropdown choices are read from the current module's room list whenever Odin draws the
    /// field.
    /// </summary>
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
    [LabelText("房间标识")]
    public string RoomKey;

    [LabelText("房间分支")]
    public int Branch;
}

public class RTE_ModuleRecordData : MOD_ES3Data
{
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.ChaptRecords")]
    public string RecordKey;
}

public class RTE_ModuleClueData : MOD_ES3Data
{
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.ClueRecords")]
    public string ClueKey;
}

public class RTE_RuleModuleClueData : MOD_ES3Data
{
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.RuleModuleClueKeys")]
    public string ClueKey;
}
