/*
 * Holds the editor-set data for one NPC placed in a map and turns it into a live character with a
 * model and an entity component. CreateModel tries model sources in a fixed order, each only while
 * no RoleModel has been found yet: the save record and the Model or config branch, then ModelRes
 * or OverrideModelName, then teammate data, then the character config table. It then parents the
 * model and applies facing and visibility. CreateComponent builds that model, adds and installs
 * MOD_Entity_Npc in a BattleRoom and fires its Init trigger. CurrentRoleModel is the state shared
 * by the editor buttons, DeleteModel and SetEditorSeekerLayer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MOD;
using Pathfinding;
using GamePlayEvent.NPC;
using Sirenix.OdinInspector;
using UnityEngine.Events;
using System.Threading.Tasks;
using Newtonsoft.Json;

/// <summary>
/// Overrides GetKey and CreateComponent from MOD_Data_BaseUnit and reads its Key and SeekerLayer
/// members.
/// </summary>
public class MOD_Data_Npc : MOD_Data_BaseUnit
{
    [TabGroup("基础")] [LabelText("调用优先级(0为最高)")] [ShowIf("@false")]public uint Priority;
    /// <summary>
    /// OnValueChangePriorityInt turns a negative entry into its absolute value, so inspector edits
    /// keep this at zero or above.
    /// </summary>
    [TabGroup("基础")] [LabelText("调用优先级(0为最高)")] [OnValueChanged("OnValueChangePriorityInt")]public int PriorityInt;

    /// <summary>
    /// Forms the save-record key in RecordKey and is the fallback for GetKey; when empty,
    /// GetRecordRoleModelRes finds no record.
    /// </summary>
    [TabGroup("基础")]
    [SerializeField]
    [LabelText("角色标识")]
    [OnValueChanged("ED_ExitNewUnitKey")]
    public string RoleKey;
    /// <summary>
    /// Zero means no config entry; a nonzero id drives the config lookups in CreateModel and
    /// GetModelName.
    /// </summary>
    [TabGroup("基础")]
    [SerializeField]
    [LabelText("角色配置ID")]
    [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
    public int RoleConfigId;
    [TabGroup("基础")]
    [SerializeField]
    [LabelText("角色类型")]
    public ENpcType Type;
    [TabGroup("基础")]
    [SerializeField]
    [LabelText("额外携带道具")]
    [ValueDropdown("@MODHelper.EditorConfigItemList")]
    public List<int> Items = new List<int>();

    /// <summary>
    /// CreateModel leaves rotation alone for Fixed; Right gives yaw 0 and any other value gives yaw
    /// 180.
    /// </summary>
    [TabGroup("基础")]
    [SerializeField]
    [LabelText("初始朝向")]
    [ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType==typeof(ExploreRoomConfig)")]
    public ERoleDir OriginDir;
    [TabGroup("基础")]
    [ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType==typeof(ExploreRoomConfig)")]
    [LabelText("初始动作")]
    public GamePlayEvent.SpriteAnimData InitAnim;
    [TabGroup("基础")]
    [LabelText("不存储位置信息")]
    [ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType==typeof(ExploreRoomConfig)")]
    public bool IsNoLocalData;
    [TabGroup("基础")]
    [LabelText("对话时不看向玩家")]
    [ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType==typeof(ExploreRoomConfig)")]
    public bool IsDialogNoLookHero;
    /// <summary>
    /// When true, CreateModel still builds and returns the model but leaves it inactive.
    /// </summary>
    [TabGroup("基础")]
    [LabelText("不可见")]
    [ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType==typeof(ExploreRoomConfig)")]
    public bool IsHideCreate;
    [TabGroup("基础")]
    [LabelText("隐藏名字")]
    public bool IsNoVisibleName;
    [TabGroup("基础")]
    [LabelText("显示为未知角色")]
    [ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType==typeof(MeshRoomConfig)")]
    public bool IsNoVisibleInRuleModule;
    [TabGroup("基础")]
    [LabelText("覆写名字")]
    [SerializeField]
    public LocalizationKeyData Localization_OverrideName = new LocalizationKeyData();
    [TabGroup("基础")]
    [LabelText("重载模型名称")]
    [ValueDropdown("@MODHelper.EditorRoleModelNames")]
    public string OverrideModelName;
    /// <summary>
    /// CreateModel tries this only after earlier sources gave no model, and only when its Key is
    /// non-empty.
    /// </summary>
    [TabGroup("基础")]
    [LabelText("重载模型")]
    [ShowIf("CheckIsShowModelReference")]
    public PrefabResoureReference ModelRes = new PrefabResoureReference() { ReferenceType = EPrefabReferenceType.RoleModel };
    /// <summary>
    /// A non-null Model opens the first branch of CreateModel, which is the only place the save
    /// record is read. DeleteModel also matches child names against it.
    /// </summary>
    [TabGroup("基础")]
    [LabelText("角色模型")]
    [ShowIf("CheckIsShowMapkeys")]
    public GameObject Model;

    [TabGroup("巡逻")]
    [LabelText("巡逻模式")]
    [ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType==typeof(ExploreRoomConfig)")]
    public EPatrolType PatrolType;
    [TabGroup("巡逻")]
    [LabelText("巡逻半径")]
    [ShowIf("@PatrolType == EPatrolType.CirclePatrol&&CreatorHelper.ModuleEditorInfo.RoomType==typeof(ExploreRoomConfig)")]
    public float PatrolRadius;
    [TabGroup("巡逻")]
    [LabelText("触发警戒")]
    [ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType==typeof(ExploreRoomConfig)")]
    public List<BaseBranchCheck> AlertChecks = new List<BaseBranchCheck>();
    [TabGroup("巡逻")]
    [LabelText("固定巡逻点")]
    [ShowIf("@PatrolType == EPatrolType.Fixed&&CreatorHelper.ModuleEditorInfo.RoomType==typeof(ExploreRoomConfig)")]
    public List<Vector3> PatrolPoints = new List<Vector3>();
    [TabGroup("巡逻")]
    [LabelText("巡逻点")]
    [ShowIf("@PatrolType == EPatrolType.CirclePatrol&&CreatorHelper.ModuleEditorInfo.RoomType==typeof(ExploreRoomConfig)")]
    public Vector3 PatrolPoint= Vector3.zero;

    [TabGroup("战斗")][OnStateUpdate("@$property.State.Expanded = true")]
    public EnterFightOption OverrideFight= new EnterFightOption();

    [TabGroup("角色关系")]
    public RoleRelationData Relation= new RoleRelationData();

    /// <summary>
    /// Set by both CreateModel overloads and cleared by DeleteModel; the ES3NonSerializable
    /// attribute keeps it out of ES3 saving.
    /// </summary>
    [HideInInspector] [SerializeField]
    [ES3NonSerializable]
    public RoleModel CurrentRoleModel;

    /// <summary>
    /// When IsHeroNpc is set and LibraryRoleKey is non-empty, CreateModel can take the model from
    /// the matching teammate.
    /// </summary>
    [HideInInspector]
    public bool IsHeroNpc;
    [HideInInspector]
    public string LibraryRoleKey;
    /// <summary>
    /// Switches config lookups to PartnerFactory and the NpcRoleData type to Partner.
    /// </summary>
    [HideInInspector]
    public bool IsPartner;

    /// <summary>
    /// For example, RoleKey "Guard" gives "NpcEntity_Guard". An empty RoleKey gives the string
    /// GameHelper.GetPathToMatchParentString builds from this transform and "MapRoot".
    /// </summary>
    public string RecordKey
    {
        get
        {
            if(string.IsNullOrEmpty(RoleKey))
                return GameHelper.GetPathToMatchParentString(gameObject.transform, "MapRoot");
            return "NpcEntity_" + RoleKey;
        }
    }

    /// <summary>
    /// Falls back to RoleKey when the base Key is empty; the result can still be empty if both are.
    /// </summary>
    public override string GetKey()
    {
        if(string.IsNullOrEmpty(Key))
            return RoleKey;
        return Key;
    }

    //生成模型
    public async Task<RoleModel> CreateModel(Transform parent)
    {
        // Relation and its RecordData are made non-null whenever a model is built, even though
        // model loading below does not read them.
        if (Relation == null)
            Relation = new RoleRelationData();
        if (Relation.RecordData == null)
            Relation.RecordData = new RoleRelationRecordData.RelationData();
        
        RoleModel result = null;
        string roleModelName;
        if (Model != null)
        {
            roleModelName = string.Empty;
            PrefabResoureReference recordModelRes = new PrefabResoureReference();
            // Returns true only when the save record holds a model reference with a key; a record
            // model name, if present, is then loaded instead of that reference.
            if (GetRecordRoleModelRes(recordModelRes, out roleModelName))
            {
                if (!string.IsNullOrEmpty(roleModelName))
                {
                    GameObject resModelObj = null;
                    await MODHelper.LoadRoleModel(roleModelName, (o) =>
                    {
                        resModelObj = o;
                    });
                    // The load callback is the only thing that fills resModelObj. If the load
                    // gives back nothing, result stays null and the next source is tried.
                    if (resModelObj != null)
                    {
                        GameHelper.RestTransform(resModelObj.transform, parent);
                        result = resModelObj.GetComponent<RoleModel>();
                    }
                }
                else
                {
                    GameObject resModelObj = null;
                    await ResourceLibraryHelper.GetResLoad(recordModelRes, true, o =>
                    {
                        resModelObj = o;
                    });
                    if (resModelObj != null)
                    {
                        GameHelper.RestTransform(resModelObj.transform, parent);
                        result = resModelObj.GetComponent<RoleModel>();
                    }
                }
            }
            else if (!string.IsNullOrEmpty(roleModelName))
            {
                GameObject resModelObj = null;
                await MODHelper.LoadRoleModel(roleModelName, (o) =>
                {
                    resModelObj = o;
                });
                if (resModelObj != null)
                {
                    GameHelper.RestTransform(resModelObj.transform, parent);
                    result = resModelObj.GetComponent<RoleModel>();
                }
            }
            else
            {
                bool isIdCreatModel = false;
                // Runs only once ResManager and its CharaFactory exist. With IsPartner, the
                // character lookup is replaced by a PartnerFactory lookup using the same id.
                if (RoleConfigId != 0 && Singleton<ResManager>.HasInstance && Singleton<ResManager>.Instance.CharaFactory != null)
                {
                    CharacterData roleConfigData = Singleton<ResManager>.Instance.CharaFactory.Find(RoleConfigId);
                    if (IsPartner)
                    {
                        roleConfigData = Singleton<ResManager>.Instance.PartnerFactory.Find(RoleConfigId);
                    }

                    GameObject loadObj = null;
                    if (roleConfigData != null && !string.IsNullOrEmpty(roleConfigData.RoleModeName))
                    {
                        isIdCreatModel = true;
                        await MODHelper.LoadRoleModel(roleConfigData.RoleModeName, o =>
                        {
                            loadObj = o;
                        });

                        if (loadObj != null)
                        {
                            GameHelper.RestTransform(loadObj.transform, parent);
                            result = loadObj.GetComponent<RoleModel>();
                        }
                        else
                        {
                            // Clearing the flag after a failed load makes the code below fall back
                            // to instantiating Model.
                            isIdCreatModel = false;
                            Debug.LogError("读取自定义人物失败： " + roleConfigData.RoleModeName);
                        }
                    }
                }

                if(!isIdCreatModel)
                {
                    // If this copy of Model has no RoleModel, result stays null and the later
                    // sources are tried.
                    var obj = UnityEngine.Object.Instantiate(Model) as GameObject;
                    GameHelper.RestTransform(obj.transform, parent);
                    result = obj.GetComponent<RoleModel>();
                }
            }
        }

        if(result == null)
        {
            // ModelRes takes precedence over OverrideModelName. If a ModelRes load fails,
            // OverrideModelName is not tried.
            if (ModelRes != null && !string.IsNullOrEmpty(ModelRes.Key))
            {
                GameObject resModelObj = null;
                await ResourceLibraryHelper.GetResLoad(ModelRes, true, o =>
                {
                    resModelObj = o;
                });
                if (resModelObj != null)
                {
                    GameHelper.RestTransform(resModelObj.transform, parent);
                    result = resModelObj.GetComponent<RoleModel>();
                }
            }
            else if (!string.IsNullOrEmpty(OverrideModelName) && !string.IsNullOrWhiteSpace(OverrideModelName))
            {
                GameObject resModelObj = null;
                await MODHelper.LoadRoleModel(OverrideModelName, (o) =>
                {
                    resModelObj = o;
                });
                if (resModelObj != null)
                {
                    GameHelper.RestTransform(resModelObj.transform, parent);
                    result = resModelObj.GetComponent<RoleModel>();
                }
            }
        }

        // Looks up the teammate in ModuleRecord whose Key equals LibraryRoleKey. Player data
        // prefers Custom_RoleModelName over ModelRes. Partner data goes through PartnerFactory by
        // ConfigId and prefers RoleModeName over ModelPathReference.
        if (result == null && IsHeroNpc && !string.IsNullOrEmpty(LibraryRoleKey))
        {
            var tarRole = BattleHelper.ModuleRecord.Teammates.Find(o=>o.Key == LibraryRoleKey);
            if (tarRole != null)
            {
                GameObject loadObj = null;
                if (tarRole.Data is PartnerRoleData == false)
                {
                    //玩家角色数据，优先显示自定义模型
                    if (!string.IsNullOrEmpty(tarRole.Data.Custom_RoleModelName))
                    {
                        await MODHelper.LoadRoleModel(tarRole.Data.Custom_RoleModelName, o => loadObj = o);
                    }
                    else if (tarRole.Data.ModelRes != null && !string.IsNullOrEmpty(tarRole.Data.ModelRes.Key))
                    {
                        await ResourceLibraryHelper.GetResLoad(tarRole.Data.ModelRes, true, o => loadObj = o);
                    }
                }
                else
                {
                    //伙伴数据
                    var partnerData = Singleton<ResManager>.Instance.PartnerFactory.Find(tarRole.Data.ConfigId);
                    if(partnerData != null && !string.IsNullOrEmpty(partnerData.RoleModeName))
                    {
                        await MODHelper.LoadRoleModel(partnerData.RoleModeName, o => loadObj = o);
                    }
                    else if (partnerData != null && partnerData.ModelPathReference != null && !string.IsNullOrEmpty(partnerData.ModelPathReference.Key))
                    {
                        await ResourceLibraryHelper.GetResLoad(partnerData.ModelPathReference, true, o => loadObj = o);
                    }
                }

                //模型为空时
                if (loadObj == null)
                {
                    // On failure the teammate data itself is overwritten with the
                    // "Model_Custom_000" reference and name, so that data keeps the default from
                    // then on.
                    Debug.LogError("当前人物不存在模型，返回默认模型数据  ID:" + tarRole.Data.ConfigId);
                    //人物方案数据中，默认生成模型
                    var res = new PrefabResoureReference();
                    res.ReferenceType = EPrefabReferenceType.RoleModel;
                    res.Key = "Model_Custom_000";
                    tarRole.Data.Custom_ModelReference = res;
                    tarRole.Data.Custom_RoleModelName = "Model_Custom_000";

                    await ResourceLibraryHelper.GetResLoad(res, true, o => loadObj = o);
                }

                if (loadObj != null)
                {
                    GameHelper.RestTransform(loadObj.transform, parent);
                    result = loadObj.GetComponent<RoleModel>();
                }
            }
        }

        //依配置表模型生成模型
        if (result==null&&RoleConfigId != 0)
        {
            NpcRoleData data = new NpcRoleData();
            if(IsPartner)
            {
                data.RoleType = ERoleType.Partner;
            }
            if (Application.isPlaying)
            {
                data.LoadConfigData(RoleConfigId, true);
            }
            else
            {
                await MODHelper.GetConfigDatas<CharacterData>("Game/Charator", o =>
                {
                    CharacterData characterConfig = o.Find(p => p.CharacterId == RoleConfigId);
                    data.LoadConfigData(RoleConfigId, true,characterConfig);
                });
            }

            GameObject loadObj =  null;
            if (!string.IsNullOrEmpty(data.Custom_RoleModelName))
            {
                await MODHelper.LoadRoleModel(data.Custom_RoleModelName, o => loadObj = o);
            }
            else if (data.ModelRes != null && !string.IsNullOrEmpty(data.ModelRes.Key))
            {
                await ResourceLibraryHelper.GetResLoad(data.ModelRes, true, o => loadObj = o);
            }

            if (loadObj != null)
            {
                GameHelper.RestTransform(loadObj.transform, parent);
                result = loadObj.GetComponent<RoleModel>();
            }
        }

        // Every source failed; the error names the parent and RoleKey, and callers receive null.
        if (result==null)
        {
            Debug.LogError(parent.name + "," + RoleKey + "丢失RoleModel");
            return null;
        }

        // Rotation is applied only when result.Scale is non-null, and it replaces the whole local
        // rotation with a yaw of 0 or 180.
        if (OriginDir != ERoleDir.Fixed && result.Scale != null)
        {
            result.transform.localEulerAngles = new Vector3(0, OriginDir == ERoleDir.Right ? 0 : 180, 0);
        }
        // Runs after orientation, so a hidden model is still fully placed and rotated.
        result.gameObject.SetActive(!IsHideCreate);
        return result;
    }

    [Button]
    public async Task<string> GetModelName(List<CharacterData> charaList)
    {
        if (Model != null)
        {
            return Model.name;
        }
        else if (!string.IsNullOrEmpty(OverrideModelName) && !string.IsNullOrWhiteSpace(OverrideModelName))
        {
            return OverrideModelName;
        }
        else if(ModelRes != null && !string.IsNullOrEmpty(ModelRes.Key))
        {
            return ModelRes.Key;
        }
        if (RoleConfigId != 0)
        {
            if (charaList.Count == 0)
            {
                charaList = new List<CharacterData>();
                charaList = await MODHelper.GetConfigDatas<CharacterData>("Game/Charator");
            }
            CharacterData data = charaList.Find(o => o.CharacterId == RoleConfigId);
            if (data != null)
            {
                 var result = data.RoleModeName;
                 if (string.IsNullOrEmpty(result))
                     result = data.ModelPathReference.Key;
                 return result;
            }
        }
        return "";
    }

    //从存档中重载模型引用
    public bool GetRecordRoleModelRes(PrefabResoureReference moduleRes, out string roleModelName)
    {
        roleModelName = string.Empty;
        if (string.IsNullOrEmpty(RoleKey) || !Application.isPlaying)
            return false;
        if (BattleHelper.Record == null || BattleHelper.Record.AllUnitSaveRecordMap == null)
            return false;
        if (!BattleHelper.Record.AllUnitSaveRecordMap.ContainsKey(RecordKey))
            return false;
        var record = BattleHelper.Record.AllUnitSaveRecordMap[RecordKey] as NpcSaveRecordData;
        if (record == null || record.RoleInfo == null || record.RoleInfo.NpcData == null)
            return false;

        var modelRes = record.RoleInfo.NpcData.Custom_ModelReference;
        roleModelName = record.RoleInfo.NpcData.Custom_RoleModelName;
        if (modelRes == null || string.IsNullOrEmpty(modelRes.Key))
            return false;

        moduleRes.Key = modelRes.Key;
        moduleRes.ReferenceType = modelRes.ReferenceType;
        return true;
    }

    [Button("创建模型")]
    public async void EditorCreateModel()
    {
        DeleteModel();

        CurrentRoleModel = await CreateModel(transform);
        if (InitAnim != null)
        { 
            await InitAnim.PlayAnim(CurrentRoleModel);
        }
        SetEditorSeekerLayer();
    }
    /// <summary>
    /// Same rebuild without animation or sorting; CreateComponent uses this.
    /// </summary>
    public async Task CreateModel()
    {
        DeleteModel();
        CurrentRoleModel = await CreateModel(transform);
    }

    [Button("删除模型")]
    public void DeleteModel()
    {
        if (CurrentRoleModel != null)
        {
            CurrentRoleModel.UnInstall();
            DestroyImmediate(CurrentRoleModel.gameObject);
            CurrentRoleModel = null;
            return;
        }
        else
        {
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                if (Model != null && transform.GetChild(i).name.Contains(Model.name))
                {
                    DestroyImmediate(transform.GetChild(i).gameObject);
                    break;
                }
            }
        }
        // This pass runs only when no model was tracked. It removes at most one child carrying a
        // RoleModel, which covers models loaded from sources whose names differ from Model.
        for (int i = 0; i < gameObject.transform.childCount; i++)
           {
               if(gameObject.transform.GetChild(i).GetComponent<RoleModel>() != null)
               {
                   DestroyImmediate(transform.GetChild(i).gameObject);
                   break;
               }
           }
    }

    /// <summary>
    /// Inspector ShowIf condition: ModelRes is visible only outside play mode.
    /// </summary>
    public bool CheckIsShowModelReference()
    {
        if(Application.isPlaying)
            return false;

        return true;
    }

    /// <summary>
    /// If MapContent reports a higher-priority NPC, this object is deactivated and nothing is
    /// built. An existing entity is only registered again. Otherwise the model is built first, then
    /// the entity is added with a Seeker if it lacks one. The entity is then registered, installed
    /// and given the Init trigger.
    /// </summary>
    public override async Task CreateComponent(BattleRoom room)
    {
        if (BattleHelper.MapContent.CheckExitMorePriorityNpc(this))
        {
            gameObject.SetActive(false);
            return;
        }

        var entity = gameObject.GetComponent<MOD_Entity_Npc>();
        if (entity)
        {
            room.AllBranchNpcs.Add(entity);
            return;
        }

        await CreateModel();
        entity = gameObject.AddComponent<MOD_Entity_Npc>();
        if (entity.GetComponent<Seeker>() == null)
        {
            BattleHelper.AddFathFindComponent(entity.gameObject);
        }
        room.AllBranchNpcs.Add(entity);
        await entity.Install(this, room);
        await BattleHelper.OnTrigger(entity, GamePlayEvent.TriggerEvent.ETriggerType.Init);
    }

    /// <summary>
    /// Because CreateComponent calls CreateModel(), the old model is also deleted and rebuilt, not
    /// only the entity.
    /// </summary>
    public async Task RestComponent(BattleRoom room)
    {
        var entity = gameObject.GetComponent<MOD_Entity_Npc>();
        if (entity)
        {
            // The entity is removed at once so CreateComponent builds a new one.
            GameObject.DestroyImmediate(entity);
        }
        await CreateComponent(room);
    }

    /// <summary>
    /// None and Base give sprite 0 and shadow -1; Hight gives sprite 4 and shadow 2. In both cases
    /// the shadow sorts below the sprite. Other values leave the orders as they are.
    /// </summary>
    public void SetEditorSeekerLayer()
    {
        switch (SeekerLayer)
        {
            case ESeekerType.None:
            case ESeekerType.Base:
                CurrentRoleModel.SpriteRender.sortingOrder = 0;
                CurrentRoleModel.ShadowSprite.sortingOrder = -1;
                break;
            case ESeekerType.Hight:
                CurrentRoleModel.SpriteRender.sortingOrder = 4;
                CurrentRoleModel.ShadowSprite.sortingOrder = 2;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// For example, Priority 0 with PriorityInt 3 gives 3, and Priority 2 gives 2 whatever
    /// PriorityInt holds.
    /// </summary>
    public int GetPriorityId()
    {
        if (Priority == 0)
            return PriorityInt; 
        else
            return (int)Priority;
    }

    /// <summary>
    /// For example, -5 becomes 5; zero and positive values are kept.
    /// </summary>
    public void OnValueChangePriorityInt()
    {
        if(PriorityInt < 0)
        {
            PriorityInt = Mathf.Abs(PriorityInt);
        }
    }

    /// <summary>
    /// Inspector ShowIf condition: Model is visible only outside play mode.
    /// </summary>
    public bool CheckIsShowMapkeys()
    {
        if (Application.isPlaying)
            return false;

        return true;
    }
}
