using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

#if UNITY_EDITOR
using UnityEditor;
#endif

using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using MOD;

using Object = UnityEngine.Object;

#region 编辑器用, 别的地方不要用
public class EditorSheetConfig
{
    public Dictionary<ESheetType, Dictionary<string, string>> SheetMap = new Dictionary<ESheetType, Dictionary<string, string>>();  //用于描述Excel表格
    public Dictionary<ESheetType, object> ConfigMaps = new Dictionary<ESheetType, object>();  //ESheetType      数据

    [HideInInspector, ES3NonSerializable]
    public bool _isRefesh;
    public async void Refresh()
    {
        if (_isRefesh && Application.isPlaying)
        {
            return;
        }
        _isRefesh = true;

        if (SheetMap == null)
        {
            SheetMap = new Dictionary<ESheetType, Dictionary<string, string>>();
        }
        SheetMap.Clear();
        ConfigMaps.Clear();



        if (!Application.isPlaying)
        {
            Singleton<ResManager>.CreateInstance();
        }
        //根据编辑器模式, 来确定用什么加载路径
        if (!Singleton<ResManager>.HasInstance)
        {
            Singleton<ResManager>.CreateInstance();
        }
        //模组编辑器模式
        if (CreatorHelper.CreatorMode == ECreatorMode.External)
        {
            await Singleton<ResManager>.Instance.Data.Install(EResLoadType.RTE);
        }
        else
        {
            await Singleton<ResManager>.Instance.Data.Install(EResLoadType.BuildIn);
        }

        try
        {
            #region 角色上下文
            SheetMap.Add(ESheetType.Charator, new Dictionary<string, string>());
            List<CharacterData> temps = Singleton<ResManager>.Instance.Data.CharaFactory.All;
            temps.ForEach(o =>
            {
                SheetMap[ESheetType.Charator].Add(o.CharacterName.InputText + "_" + o.CharacterId, o.CharacterId.ToString());
            });
            ConfigMaps.Add(ESheetType.Charator, temps);
            #endregion


            #region 职业上下文
            SheetMap.Add(ESheetType.Career, new Dictionary<string, string>());
            List<CareerData> careerTemps = Singleton<ResManager>.Instance.Data.CareerFactory.All;
            careerTemps.ForEach(o =>
            {
                SheetMap[ESheetType.Career].Add(o.Name.InputText + "_" + o.Id, o.Id.ToString());
            });
            ConfigMaps.Add(ESheetType.Career, careerTemps);
            #endregion

            #region 特质上下文
            SheetMap.Add(ESheetType.Trait, new Dictionary<string, string>());
            SheetMap.Add(ESheetType.Trait_Reward, new Dictionary<string, string>());
            SheetMap.Add(ESheetType.Trait_Limit, new Dictionary<string, string>());
            List<TraitData> traitTemps = Singleton<ResManager>.Instance.Data.TraitFactory.All;
            traitTemps = traitTemps.OrderBy(o => o.Type).OrderBy(o => o.Id).ToList();
            traitTemps.ForEach(o =>
            {
                SheetMap[ESheetType.Trait].Add(o.Type.ToString() + "_" + o.Localization_Name.InputText + "_" + o.Id, o.Id.ToString());
            });
            traitTemps.Where(t => t.Type == MOD.ETraitType.Personality).ToList().ForEach(o =>
            {
                SheetMap[ESheetType.Trait_Limit].Add(o.Type.ToString() + "_" + o.Localization_Name.InputText + "_" + o.Id, o.Id.ToString());
            });
            traitTemps.Where(t => t.Type == MOD.ETraitType.Concept).ToList().ForEach(o =>
            {
                SheetMap[ESheetType.Trait_Reward].Add(o.Type.ToString() + "_" + o.Localization_Name.InputText + "_" + o.Id, o.Id.ToString());
            });
            ConfigMaps.Add(ESheetType.Trait, traitTemps);
            #endregion


            #region buff上下文
            SheetMap.Add(ESheetType.Buff, new Dictionary<string, string>());
            List<BuffTableData> buffTemps = Singleton<ResManager>.Instance.Data.BuffFactory.All;
            buffTemps.ForEach(o =>
            {
                string unistr = "";
                if (!string.IsNullOrEmpty(o.Comment))
                {
                    unistr = "(" + o.Comment + ")";
                }
                SheetMap[ESheetType.Buff].Add(o.Name.InputText + "_" + o.Id + unistr, o.Id.ToString());
            });
            ConfigMaps.Add(ESheetType.Buff, buffTemps);
            #endregion

            #region 道术上下文
            SheetMap.Add(ESheetType.Magic, new Dictionary<string, string>());
            List<MagicData> magicTemps = Singleton<ResManager>.Instance.Data.MagicSkillData.All;
            magicTemps.ForEach(o =>
            {
                SheetMap[ESheetType.Magic].Add(o.Name.InputText + "_" + o.Id, o.Id.ToString());
            });
            ConfigMaps.Add(ESheetType.Magic, magicTemps);
            #endregion

            #region 物品上下文
            SheetMap.Add(ESheetType.Item, new Dictionary<string, string>());
            List<ItemData> itemTemps = Singleton<ResManager>.Instance.Data.ItemFactory.All;
            itemTemps.ForEach(o =>
            {
                if (o.ItemAttrValue != null && o.ItemAttrValue.Contains(EItemAttr.CareerItem))
                {
                    SheetMap[ESheetType.Item].Add(o.ItemName.InputText + "_" + o.GetConfigName() + "@职业道具", o.GetUniqueId().ToString());
                }
                else
                {
                    SheetMap[ESheetType.Item].Add(o.ItemName.InputText + "_" + o.GetConfigName(), o.GetUniqueId().ToString());
                }
            });
            ConfigMaps.Add(ESheetType.Item, itemTemps);
            #endregion

            #region 角色技能
            SheetMap.Add(ESheetType.RoleSkill, new Dictionary<string, string>());
            List<BattleSkillTableData> roleskillTemps = Singleton<ResManager>.Instance.Data.CharacterBattleSkillData.All;
            roleskillTemps.ForEach(o =>
            {
                string unistr = "";
                if (!string.IsNullOrEmpty(o.Comment))
                {
                    unistr = "(" + o.Comment + ")";
                }
                SheetMap[ESheetType.RoleSkill].Add(o.Name.InputText + "_" + o.Id + unistr, o.Id.ToString());
            });
            ConfigMaps.Add(ESheetType.RoleSkill, roleskillTemps);
            #endregion

            #region 怪物技能
            SheetMap.Add(ESheetType.MonsterSkill, new Dictionary<string, string>());
            List<BattleSkillTableData> monsterskillTemps = Singleton<ResManager>.Instance.Data.MonsterBattleSkillData.All;
            monsterskillTemps.ForEach(o =>
            {
                string unistr = "";
                if (!string.IsNullOrEmpty(o.Comment))
                {
                    unistr = "(" + o.Comment + ")";
                }
                SheetMap[ESheetType.MonsterSkill].Add(o.Name.InputText + "_" + o.Id + unistr, o.Id.ToString());
            });
            ConfigMaps.Add(ESheetType.MonsterSkill, monsterskillTemps);
            #endregion

            #region 触发情报技能
            SheetMap.Add(ESheetType.RelationSkillData, new Dictionary<string, string>());
            List<RelationSkillData> RelationSkillData = Singleton<ResManager>.Instance.Data.RelationFactory.All;
            RelationSkillData.ForEach(o =>
            {
                SheetMap[ESheetType.RelationSkillData].Add(o.Name.InputText + "_" + o.Id, o.Id.ToString());
            });
            ConfigMaps.Add(ESheetType.RelationSkillData, RelationSkillData);
            #endregion



            #region 成就配置
            SheetMap.Add(ESheetType.GameAchievementTableData, new Dictionary<string, string>());
            List<GameAchievementTableData> GameAchievementTableData = Singleton<ResManager>.Instance.Data.GameAchievementList.All;
            GameAchievementTableData.ForEach(o =>
            {
                SheetMap[ESheetType.GameAchievementTableData].Add(o.NameLoc.InputText + "_" + o.Id, o.Id.ToString());
            });
            ConfigMaps.Add(ESheetType.GameAchievementTableData, GameAchievementTableData);
            #endregion

            #region 神话物品
            SheetMap.Add(ESheetType.MythicalItem, new Dictionary<string, string>());
            List<MythicalItemData> MythicalItemData = Singleton<ResManager>.Instance.Data.MythicalFactory.All;
            MythicalItemData.ForEach(o =>
            {
                SheetMap[ESheetType.MythicalItem].Add(o.Localization_Name.InputText + "_" + o.Index, o.Index.ToString());
            });
            ConfigMaps.Add(ESheetType.MythicalItem, MythicalItemData);
            #endregion


            #region 对话
            SheetMap.Add(ESheetType.Speaker, new Dictionary<string, string>());
            List<SpeakerConfigData> SpeakerConfigData = Singleton<ResManager>.Instance.Data.SpeakerDatas.All;
            SpeakerConfigData.ForEach(o =>
            {
                SheetMap[ESheetType.Speaker].Add(o.RoleName, o.RoleName);
            });
            ConfigMaps.Add(ESheetType.Speaker, SpeakerConfigData);
            #endregion


            #region 场景模板
            SheetMap.Add(ESheetType.SceneTempate, new Dictionary<string, string>());
            List<SceneTemplateData> sceneTempData = Singleton<ResManager>.Instance.Data.SceneTemplateDatas.All;
            sceneTempData.ForEach(o =>
            {
                {
                    if (o != null)
                    {
                        string key = o.GetShowConfigName();
                        if (!string.IsNullOrEmpty(key))
                        {
                            SheetMap[ESheetType.SceneTempate].Add(key, o.TemplateName);
                        }
                    }
                }
            });
            ConfigMaps.Add(ESheetType.SceneTempate, sceneTempData);
            #endregion


            #region 探索主动技能
            SheetMap.Add(ESheetType.ExploreInitiativeSkill, new Dictionary<string, string>());
            List<ExploreInitiativeSkillData> ExploreInitiativeSkillData = Singleton<ResManager>.Instance.Data.ExploreInitiativeSkillFactory.All;
            ExploreInitiativeSkillData.ForEach(o =>
            {
                SheetMap[ESheetType.ExploreInitiativeSkill].Add(o.Name.InputText + "_" + o.Id, o.Id.ToString());
            });
            ConfigMaps.Add(ESheetType.ExploreInitiativeSkill, ExploreInitiativeSkillData);
            #endregion


            #region 特效序列帧
            SheetMap.Add(ESheetType.ExtraAnim, new Dictionary<string, string>());
            List<CustomSpriteConfigData> animsConfigData = Singleton<ResManager>.Instance.Data.ExtraAnimFactory.All;
            animsConfigData.ForEach(o =>
            {
                SheetMap[ESheetType.ExtraAnim].Add(o.EffectName, o.EffectName);
            });
            ConfigMaps.Add(ESheetType.ExtraAnim, animsConfigData);
            #endregion

            #region 宠物
            SheetMap.Add(ESheetType.Partner, new Dictionary<string, string>());
            List<PartnerData> PartnerDataDatas = Singleton<ResManager>.Instance.Data.PartnerFactory.All;
            for (int i = 0; i < PartnerDataDatas.Count; i++)
            {
                PartnerData data = PartnerDataDatas[i];
                if (data != null)
                {
                    string key = data.CharacterName.InputText + "_" + data.PartnerId.ToString();
                    SheetMap[ESheetType.Partner].Add(key, data.PartnerId.ToString());
                }
            }
            ConfigMaps.Add(ESheetType.Partner, PartnerDataDatas);
            #endregion

            #region 动画
            SheetMap.Add(ESheetType.CommonBattleEffectShow, new Dictionary<string, string>());
            List<CommonBattleEffectShowData> CommonBattleEffectShow = Singleton<ResManager>.Instance.Data.CommonBattleEffectShowList.All;
            CommonBattleEffectShow.ForEach(o =>
            {
                SheetMap[ESheetType.CommonBattleEffectShow].Add(o.Key + "_" + o.Id, o.Id.ToString());
            });
            ConfigMaps.Add(ESheetType.CommonBattleEffectShow, CommonBattleEffectShow);
            #endregion
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
        _isRefesh = false;
    }

    public List<T> GetConfig<T>(ESheetType type) where T : BaseSheetData
    {
        if (!ConfigMaps.ContainsKey(type))
        {
            return new List<T>();
        }

        return ConfigMaps[type] as List<T>;
    }
}
#endregion

public class MODConfig : SerializedScriptableObject
{
    public static MODConfig _instance;
    public static MODConfig Instance
    {
        get
        {
            if (_instance == null)
            {
                Reload();
            }
            return _instance;
        }
    }

    public static void Reload()
    {
        MODConfig tmp = Resources.Load<MODConfig>("Config/MODConfig");
        if (tmp != null)
        {
            _instance = Object.Instantiate<MODConfig>(tmp);
        }
    }

    public GlobalEditorConfigureData CacheGlobalEditorConfig = new GlobalEditorConfigureData();
    public ResourceLibraryData CacheResourceLibrary = new ResourceLibraryData();


    #region 新版编辑器

    public EEditorCreatorRoomMode CurrentCreatorMode;

    #endregion
}


#region XunFei证书
public class XunFeiCredential
{
    [LabelText("为x2的语音服务")]
    public bool IsX2;

    [LabelText("生效对象类")]
    public BaseXunFeiVoiceHttps Target;

    public MODCredential Credential = new MODCredential();

    [LabelText("授权发音人")]
    public List<string> AuthorizeSpeakers = new List<string>();
}

[LabelText("认证信息")]
public class MODCredential
{
    public string AppId;
    public string APISecret;
    public string APIKey;
}


#endregion


[CreateAssetMenu(fileName = "MODToolConfig", menuName = "Create/MODToolConfig")]
public class MODToolConfig : SerializedScriptableObject
{
    public static MODToolConfig _instance;
    public static MODToolConfig Instance
    {
        get
        {
            if (_instance == null)
            {
                Reload();
            }
            return _instance;
        }
    }

    public static void Reload()
    {
        MODToolConfig tmp = Resources.Load<MODToolConfig>("Config/MODToolConfig");
        if (tmp != null)
        {
            _instance = Object.Instantiate<MODToolConfig>(tmp);
        }
    }


    #region 场景信息
    public List<Font> LocalizationFonts = new List<Font>();


    public List<TMPro.TMP_FontAsset> LocalizationTMPFonts = new List<TMPro.TMP_FontAsset>();

    public List<ModuleScene> ModuleScenes = new List<ModuleScene>();

    [Button("生成美术预制体")]
    public void GenArtRoot()
    {

    }

    [Button("生成多语言")]
    public void GenLocal()
    {
        string templatePath = "RTE/Scenes/SceneTemplatePrefabs";
        List<RTESceneTemplateConfig> configs = new List<RTESceneTemplateConfig>();
        GameObject[] ggos = Resources.LoadAll<GameObject>(templatePath);
        foreach (var go in ggos)
        {
            if (go == null)
            {
                continue;
            }
            RTESceneTemplateConfig config = go.GetComponent<RTESceneTemplateConfig>();
            if (config != null)
            {
                configs.Add(config);
            }
        }
        EditorBuildTool.GenLocalizationByClass(configs);
    }

    [Button("生成配置和预览图")]
    public async void SaveSceneTemplate()
    {

    }
    #endregion
}

public class ModuleScene
{
    [LabelText("模组标识"), ValueDropdown("@MODHelper.Modules")]
    public string ModuleKey;

    [LabelText("文件夹名")]
    public string FolderName;

    [LabelText("提示名称")]
    public string KeyName;

    [LabelText("排序")]
    public int Index;


    private int countIndex = 0;


    private void SaveArtScenePrefabs(MOD_Data_Room loadRoom)
    {
        MOD_Data_Room saveRoom = loadRoom;
        string saveKey = GameHelper.ToFirstStrPinYin(saveRoom.Config.ModuleKey) + "_" + GameHelper.ToFirstStrPinYin(saveRoom.Config.RoomKey);
        string objName = KeyName + "_" + saveRoom.Config.RoomKey;
        Transform lightRoot = saveRoom.transform.Find("LightRoot");
        int tempIndex = 0;
        if (lightRoot != null)
        {
            lightRoot.gameObject.gameObject.SetActive(false);
            MapRoomLightRoot Mrl = lightRoot.GetComponent<MapRoomLightRoot>();
            if (Mrl.Branchs != null)
            {
                for (int i = 0; i < Mrl.Branchs.Count; i++)
                {
                    ArtRoomBranchData branchData = Mrl.Branchs[i];
                    if (branchData != null && branchData.Node != null)
                    {
                        GameObject go = Object.Instantiate(lightRoot.gameObject);
                        MapRoomLightRoot newMrl = go.GetComponent<MapRoomLightRoot>();
                        go.SetActive(true);
                        newMrl.Branchs.Where(o => o.Node != null).ForEach(r => { r.Node.gameObject.SetActive(false); });
                        newMrl.Branchs[i].Node.gameObject.SetActive(true);
                        newMrl.Branchs.Clear();
                        string newSaveKey = saveKey;
                        if (tempIndex > 0)
                        {
                            newSaveKey = saveKey + "_Light" + tempIndex;
                            objName = KeyName + "_" + saveRoom.Config.RoomKey + "_光照" + tempIndex;
                        }
                        SaveArtScenePrefabs(saveRoom, newSaveKey, objName, go.transform, countIndex);
                        tempIndex++;
                    }
                }
            }
        }

        if (tempIndex == 0)
        {
            SaveArtScenePrefabs(saveRoom, saveKey, objName, null, countIndex);
        }
    }

    private void SaveArtScenePrefabs(MOD_Data_Room baseRoom, string saveKey, string objName, Transform lightRoot, int countIndex)
    {
        GameObject go = new GameObject(saveKey);
        RTESceneTemplateConfig config = go.AddComponent<RTESceneTemplateConfig>();
        config.Data = new SceneTemplateData();
        config.Data.TemplateName = saveKey;
        config.Data.TemplateId = countIndex;
        config.Data.SceneTemName = new LocalizationSceneTemplateKeyData() { InputText = objName };
        go.transform.position = Vector3.zero;
        Transform Artform = baseRoom.transform.Find("ArtRoot");
        if (Artform != null)
        {
            Transform at = Object.Instantiate(Artform, go.transform);
            at.gameObject.name = "ArtRoot";
        }

        if (Artform != null && lightRoot != null)
        {
            GameHelper.RestTransform(lightRoot, go.transform);
            lightRoot.name = "LightRoot";
            lightRoot.gameObject.SetActive(true);
        }

        Transform pathform = baseRoom.transform.Find("PathFindRoot");
        if (pathform != null)
        {
            pathform.gameObject.SetActive(false);
            if (pathform != null)
            {
                Transform pt = Object.Instantiate(pathform, go.transform);
                pt.gameObject.name = "PathFindRoot";
                pt.gameObject.SetActive(true);
            }

        }

        Transform camflrom = baseRoom.transform.Find("Camera");
        if (camflrom != null)
        {
            Transform ct = Object.Instantiate(camflrom, go.transform);
            ct.gameObject.name = "Camera";
        }

        string folderName = Application.dataPath + "/Resources/RTE/Scenes/SceneTemplatePrefabs";
        if (!System.IO.Directory.Exists(folderName))
        {
            System.IO.Directory.CreateDirectory(folderName);
        }
        string bundlePath = folderName + "/" + saveKey + ".prefab";
        if (System.IO.File.Exists(bundlePath))
        {
            System.IO.File.Delete(bundlePath);
        }
#if UNITY_EDITOR
        bool nra = PrefabUtility.SaveAsPrefabAssetAndConnect(go, bundlePath, InteractionMode.AutomatedAction);
        if (!nra)
#endif
        Debug.LogError("保存预制体失败");
        Object.DestroyImmediate(go);
    }

    [LabelText("场景列表")]
    public List<SceneData> Scenes = new List<SceneData>();

    public class SceneData
    {
        [LabelText("场景名")]
        public string RoomName;
    }
}
