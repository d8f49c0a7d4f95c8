/*
 * Top-level module configuration, edited in the creator tool and saved as a sheet: system flags,
 * basic info, stages with rooms, maps, rule map and shops. Its file location comes from the module
 * key as GameModules/<ToPinYin(key)>/ModuleForm. Saving, or editing the key, pushes the key to
 * CreatorProjectManager and refreshes module content. The file also holds MoveStateCheck, a branch
 * check on the map hero's movement state.
 */
using Game;
using GamePlayEvent.Record;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityWeld.Binding;

[LabelText("模组")]
[OnStateUpdate("@$property.State.Expanded = true")]
public class ModuleConfig : BaseSheetData
{
    [TabGroup("系统设置")]
    [LabelText("版本key"), ShowIf("@CreatorHelper.CreatorMode!=ECreatorMode.External")]
    public int EditionKey;
    [TabGroup("系统设置")]
    [LabelText("显示排序"),ShowIf("@CreatorHelper.CreatorMode!=ECreatorMode.External")]
    public int ShowOrder;
    [TabGroup("系统设置")]
    [LabelText("不做开放"), ShowIf("@CreatorHelper.CreatorMode!=ECreatorMode.External")]
    public bool IsLock;
    [TabGroup("系统设置")]
    [LabelText("序章"), ShowIf("@CreatorHelper.CreatorMode!=ECreatorMode.External")]
    public bool IsGuide;
    [TabGroup("系统设置")]
    [LabelText("教程"), ShowIf("@CreatorHelper.CreatorMode!=ECreatorMode.External")]
    public bool IsTutorial;
    [LabelText("开启自由地图功能")]
    [TabGroup("系统设置")]
    public bool IsTransferMapOn;
    [TabGroup("基础内容")]
    [LabelText("模组标识")]
    [OnValueChanged("RefreshModuleKey")]
    public string ModuleKey;
    [TabGroup("基础内容")]
    [LabelText("模组类型")]
    public EModuleType Type;

    /// <summary>
    /// Search text for SearchStageRoom; left out of saves and hidden in the inspector, since
    /// ShowSearchRoomField returns false.
    /// </summary>
    [ES3NonSerializable]
    [LabelText("搜索房间名称"),ShowIf("ShowSearchRoomField")]
    public string SerachStageRoomName;
    [ShowIf("@false")]
    public MOD_Pack_PersonDialog PersonDialog = new MOD_Pack_PersonDialog();

    [LabelText("人数限制")]
    public int TeamLimit = 1;
    [TabGroup("基础内容")]
    public ModuleIntroduceConfig IntroduceConfig = new ModuleIntroduceConfig();
    [TabGroup("阶段房间")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    [LabelText("阶段列表")]
    public List<MOD_Pack_Stage> Stages = new List<MOD_Pack_Stage>();
    [TabGroup("探索地图")]
    [LabelText("自由移动地图-自动生成")]
    public MOD_Pack_TransferMap TransferMap = new MOD_Pack_TransferMap();
    [TabGroup("探索地图")]
    [LabelText("探索地图")]
    public MOD_Pack_Map Map = new MOD_Pack_Map();
    [TabGroup("规则模组地图"), ShowIf("@Type== EModuleType.Rule")]
    public MOD_Pack_MeshMap MeshMap = new MOD_Pack_MeshMap();
    [TabGroup("商店")]
    [LabelText("商店列表")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<MOD_Pack_Shop> Shop = new List<MOD_Pack_Shop>();

    #region 配置文件接口
    /// <summary>
    /// Static form of the path that GetFolderName and GetConfigName give for an instance, with a
    /// .txt extension added, for callers that have only a key.
    /// </summary>
    public static string GetConfigPath(string moduleKey)
    {

        return "GameModules/" + GameHelper.ToPinYin(moduleKey) + "/ModuleForm.txt";
    }
    public static string GetStaticES3DataKey()
    {
        return "Module";
    }
    public override string GetConfigName()
    {
        return "ModuleForm";
    }
    public override string GetFolderName()
    {
        return "GameModules/" + GameHelper.ToPinYin(ModuleKey);
    }

    public override string GetES3DataKey()
    {
        return "Module";
    }
    [Button("保存")]
    public async override void Save()
    {
        base.Save();
        if (CreatorProjectManager.HasInstance)
        {
            await CreatorProjectManager.Instance.SetModuleKey(ModuleKey);
            await CreatorProjectManager.Instance.FreshModuleChange();
        }
    }

    /// <summary>
    /// Saves into the module folder, then loads the record sign config from the built-in asset path
    /// for this module. It stamps that config with ModuleKey, saves it and refreshes module
    /// content.
    /// </summary>
    public async Task ImportModuleToEditor()
    {
        await Save(GetFolderName());

        var signConfig = MODHelper.GetRecordSignConfig(MODHelper.GetCreateAssetPath(ECreatorMode.BuiltIn) + "/" + GetConfigPath(ModuleKey));
        signConfig.ModuleKey = ModuleKey;
        await signConfig.Save(signConfig.GetFolderName());
        await CreatorProjectManager.Instance.FreshModuleChange();//刷新模组内容
    }
    /// <summary>
    /// Called through OnValueChanged whenever ModuleKey is edited in the inspector.
    /// </summary>
    public async void RefreshModuleKey()
    {
        if (CreatorProjectManager.HasInstance)
        {
            await CreatorProjectManager.Instance.SetModuleKey(ModuleKey);
        }
    }
    [Button("生成多语言"), ShowIf("ED_CanGenLocalization")]
    public override void GenLocalization()
    {
        GenModel();
    }

    /// <summary>
    /// Creates the ResManager singleton before reading its Data, generates class localization from
    /// it, and only then runs the base generation.
    /// </summary>
    async void GenModel()
    {
        Singleton<ResManager>.CreateInstance();
        await EditorBuildTool.GenLocalizationByClass(Singleton<ResManager>.Instance.Data);
        base.GenLocalization();
    }

    [Button("同步多语言"), ShowIf("ED_CanGenLocalization")]
    public override void SyncLocalization()
    {
        base.SyncLocalization();
        EditorSyncScene();
    }

    void EditorSyncScene()
    {
    }

    public bool ShowSearchRoomField()
    {
        return false;
    }

    /// <summary>
    /// Logs, stage by stage, the rooms whose DataKey contains the search text, or a not-found
    /// message. The first match in a stage carries the stage name; later ones add only key and
    /// index. Example: searching A over rooms [A1, B, A2] reports A1 at index 0 and A2 at index 2.
    /// </summary>
    public void SearchStageRoom()
    {
        if (string.IsNullOrEmpty(SerachStageRoomName))
            return;
        if (Stages == null || Stages.Count <= 0)
            return;
        string re = string.Empty;
        for (int i = 0; i < Stages.Count; i++)
        {
            MOD_Pack_Stage data = Stages[i];
            List<LevelRoomData>rooms=  data.Rooms;
            if (rooms != null && rooms.Count > 0)
            {
                // A newline goes in before each later stage that has rooms, even if that stage
                // then has no match.
                if (!string.IsNullOrEmpty(re))
                {
                    re += "\n";
                }
                bool isShow = false;
                for (int j = 0; j < rooms.Count; j++)
                {
                    if (rooms[j].DataKey == SerachStageRoomName || rooms[j].DataKey.IndexOf(SerachStageRoomName) != -1)
                    {
                        if (!isShow)
                        {
                            re += data.Name + "阶段存在目标房间：" + rooms[j].DataKey + " 下标:" + j;
                            isShow = true;
                        }
                        else
                        {
                            re += "目标房间：" + rooms[j].DataKey + " 下标:" + j;
                        }
                    }
                }
            }
        }
        if (string.IsNullOrEmpty(re))
        {
            re = "未找到目标房间";
        }
        GameHelper.MyDebug(re);
    }
    #endregion
}

/// <summary>
/// Compares the map hero's current movement state with MoveType: Exit passes on a match, NoExit on
/// a mismatch, and a missing map hero always fails.
/// </summary>
[LabelText("主人公运动状态检测(过时)")]
public class MoveStateCheck : BaseBranchCheck
{
    [LabelText("运动状态")]
    public ERoleMoveType MoveType;
    public enum EType
    {
        [LabelText("存在")]
        Exit,
        [LabelText("不存在")]
        NoExit
    }

    [LabelText("比对类型")]
    public EType Type;
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        if (BattleHelper.MapHero == null)
        {
            return false;
        }
        if (BattleHelper.MapHero.GetCurrentStateData() == MoveType)
        {
            if (Type == EType.Exit)
                return true;
        }
        else
        {
            if (Type == EType.NoExit)
                return true;
        }
        return false;
    }
}
