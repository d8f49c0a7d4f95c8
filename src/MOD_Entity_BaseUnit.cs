/*
 * Base map entity that binds a unit's configured data to its per-Key save record and drives its
 * interaction, effects and activation. Install assigns the data. UseLocationRecord and Reload then
 * rebuild position, sub-node activity, active and hide state, and effects from the record obtained
 * through GetSaveRecord, which migrates legacy entries on first access. The existence checks
 * (IsExit*, IsCanShowActionTip, BindNpcCanShowTip) and option builders (GetOnlyOneOption,
 * GetExploreOptionKey, GetNormalOptions) feed ShowActionTip and the HUD. Subclasses are told apart
 * by the Role, Npc, Hero, Node and Door casts, and they extend the virtual hooks.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using System;
using GamePlayEvent;
using Sirenix.OdinInspector;
using MOD;

/// <summary>
/// 基础单元
/// </summary>
public class MOD_Entity_BaseUnit : MOD_MonoBehaviour
{

    /// <summary>
    /// 唯一Key值
    /// </summary>
    public string Key;
    
    /// <summary>
    /// 节点数据
    /// </summary>
    public MOD_Data_BaseUnit Data;

    /// <summary>
    /// 存储特效动画物体
    /// </summary>
    public List<GameObject> FxList = new List<GameObject>();
    
    /// <summary>
    /// 存储/e交互提示  
    /// </summary>
    [ES3NonSerializable]
    public InteractHUDElement InteractHUD;
    
    
    #region 基础事件

    /// <summary>
    /// 退出时条件下可用交互
    /// </summary>
    public bool IsExitValidOption
    {
        // True when any one of the three checks passes, evaluated in order; the tag check converts
        // legacy tag data, and the normal check goes through BindNpc.
        get
        {
            if (IsExitSee)
            {
                return true;
            }

            if (IsExitTagOption)
            {
                return true;
            }

            if (IsExitNormalOption)
            {
                return true;
            }
            return false;
        }
    }
    
    /// <summary>
    /// 退出时条件下视野触发
    /// </summary>
    public bool IsExitSee
    {
        // Only requires the Opts object under Tags.BaseContent to exist; its contents are not
        // inspected.
        get
        {

            if (Data != null && Data.EventData != null)
            {
                if (Data.EventData.Tags != null)
                {
                    if (Data.EventData.Tags.BaseContent != null)
                    {
                        if (Data.EventData.Tags.BaseContent.Opts != null)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }


    /// <summary>
    /// Broader than IsExitValidOption: a unit with no valid option still counts if it has a
    /// non-empty Triggers list or a non-empty tag list.
    /// </summary>
    public bool IsExitTrigger
    {
        get
        {
            if (IsExitValidOption)
            {
                return true;
            }

            if (Data != null && Data.EventData != null)
            {
                
                if ((Data.EventData.Triggers != null && Data.EventData.Triggers.Count > 0) || (Data.EventData.Tags != null&&Data.EventData.Tags.Tags!=null && Data.EventData.Tags.Tags.Count > 0))
                {
                    return true;
                }
            }
            
            return false;
        }
    }
    /// <summary>
    /// 退出时条件下区域碰撞触发器
    /// </summary>
    public bool IsExitAreaCollisionTrigger
    {
        // Reading this property has a side effect: it converts legacy baseKey tag data before
        // scanning, and it returns true on the first OnlyTriggerConfig tag.
        get
        {
            if (Data != null && Data.EventData != null)
            {
                if (Data.EventData.Tags!=null)
                {
                    if (Data.EventData.Tags.Tags != null)
                    {
                        
                        //检查是否使用旧版本baseKey模式 把旧模式替换成标签模式
                        Data.EventData.Tags.CheckTagUseOldBaseKeyMode();    
                        for (int i = 0; i < Data.EventData.Tags.Tags.Count; i++)
                        {
                            if (Data.EventData.Tags.Tags[i].Config is GamePlayTag.OnlyTriggerConfig)
                            {
                                return true;
                            }
                        }
                    }
                }

            }
            return false;
        }
    }

    /// <summary>
    /// 退出时是否含有标签交互
    /// </summary>
    public bool IsExitTagOption => IsExitActionOptions();

    /// <summary>
    /// 退出时是否含有原子交互
    /// </summary>
    public bool IsExitNormalOption
    {
        // GetNormalOptions returns an empty OperationViewData instead of null, so the result here
        // depends on the option count.
        get
        {
            OperationViewData data = GetNormalOptions();
            if (data != null)
            {
                if (data.Options.Count > 0)
                {
                    return true;
                }

            }
            return false;
        }

    }

    #endregion
    
    
    #region 属性


    /// <summary>
    /// 获取本地持久化数据（只读）
    /// </summary>
    [ShowInInspector]
    public BaseSaveRecordData CurrentRecordData => GetSaveRecord<BaseSaveRecordData>() ??
                                                   new BaseSaveRecordData();
    
    /// <summary>
    /// Resolves the room from the record's location RoomKey; returns null when no map content is
    /// loaded.
    /// </summary>
    public BattleRoom Room
    {
        get
        {
            if (BattleHelper.MapContent == null)
            {
                return null;
            }

            // 编辑器下预览Moudle Model
            if (BattleHelper.WorldContent == null && CurrentRecordData == null)
            {
                return null;
            }
            return BattleHelper.MapContent.GetRoom(CurrentRecordData.Loaction.RoomKey);
        }
    }
    
    /// <summary>
    /// 归属角色
    /// </summary>
    /// <returns></returns>
    public MOD_Entity_Role Role => this as MOD_Entity_Role;
    
    /// <summary>
    /// 归属角色
    /// </summary>
    /// <returns></returns>
    public MOD_Entity_Npc Npc => this as MOD_Entity_Npc;

    /// <summary>
    /// Filled once from the node data's BindNpc key; after a non-null lookup it is never refreshed,
    /// and a null lookup is retried on the next read.
    /// </summary>
    private MOD_Entity_Npc _cacheBindNpc;
    /// <summary>
    /// 绑定角色
    /// </summary>
    /// <returns></returns>
    public MOD_Entity_Npc BindNpc
    {
        // An Npc is bound to itself; a Node resolves its configured bound NPC; any other unit has
        // none.
        get
        {
            if (Npc != null)
            {
                return Npc;
            }

            if (Node != null)
            {
                MOD_Data_Node data = Node.GetNodeData();
                if (_cacheBindNpc == null && data != null && !string.IsNullOrEmpty(data.BindNpc))
                {
                    _cacheBindNpc = BattleHelper.GetTarNpcModel(data.BindNpc);
                }

                return _cacheBindNpc;
            }

            return null;
        }
    }

    /// <summary>
    /// 主角
    /// </summary>
    public MOD_Entity_Hero Hero => this as MOD_Entity_Hero;
    /// <summary>
    /// 归属节点
    /// </summary>
    /// <returns></returns>
    public MOD_Entity_Node Node => this as MOD_Entity_Node;
    
    
    /// <summary>
    /// 门
    /// </summary>
    public MOD_Entity_Door Door => this as MOD_Entity_Door;
    #endregion
    
    
    #region HUD相关

    /// <summary>
    /// 交互提示显示状态缓存
    /// </summary>
    private bool _isActionTipActive;
    /// <summary>
    /// 是否存在交互提示显示状态
    /// </summary>
    public bool IsActionTipActive => _isActionTipActive;

    /// <summary>
    /// 无挂载父节点时的交互提示特效
    /// </summary>
    private Transform _fxObj;

    #endregion


    #region 安装事件

    /// <summary>
    /// 安装节点
    /// </summary>
    /// <param name="room"></param>
    public virtual async Task Install(MOD_Data_BaseUnit unitData, BattleRoom room)
    {
        Data = unitData;
    }
    #endregion
  
    #region 其他函数

    /// <summary>
    /// Checks the current save map first. Otherwise it converts a legacy UnitRecordData into a new
    /// T via CompatibleData, moves it from AllUnitRecordMap into AllUnitSaveRecordMap, and returns
    /// it, so later calls hit the first branch. An entry stored under a different record type
    /// yields null through the as cast.
    /// </summary>
    public T GetSaveRecord<T>() where T : BaseSaveRecordData,new()
    {
        if (!string.IsNullOrEmpty(Key))
        {
            if (BattleHelper.Record == null)
            {
                return null;
            }

            if (BattleHelper.Record.AllUnitSaveRecordMap != null &&
                BattleHelper.Record.AllUnitSaveRecordMap.ContainsKey(Key))
            {
                return BattleHelper.Record.AllUnitSaveRecordMap[Key] as T;
            }
            
            if (BattleHelper.Record.AllUnitRecordMap.ContainsKey(Key))
            {
                UnitRecordData unitCurrentSaveData = BattleHelper.Record.AllUnitRecordMap[Key];
                var tmp = new T();
                tmp.CompatibleData(unitCurrentSaveData);
                BattleHelper.Record.AllUnitSaveRecordMap.Add(Key,tmp);
                BattleHelper.Record.AllUnitRecordMap.Remove(Key);
                return tmp;
            }
        }
        else
        {
            if (this.gameObject != null)
            {
                Debug.LogError(this.gameObject.name+"不存在key值");
            }
        }
        return null;
    }
    /// <summary>
    /// Heroes never get an interaction HUD. The HUD is allocated and installed once, then either
    /// opened or, when stateChange is true, animated from the start to the end relation state.
    /// </summary>
    public async Task CreateHUD(bool stateChange = false,ERelationState start= ERelationState.Normal,ERelationState end = ERelationState.Normal)
    {
        if (this.Hero != null)
        {
            return;
        }
        if (this.InteractHUD == null)
        {
            InteractHUD = GameHelper.Alloc<InteractHUDElement>(ResourceConfigAttribute.GetResouceKey<InteractHUDElement>());
            InteractHUD.Install(this);
        }
        if (!stateChange)
        {
            InteractHUD.Open();
        }
        else
        {
            await InteractHUD.PlayRelationAnim(start,end);
        }
    }

    /// <summary>
    /// Nulling the field after UnInstall makes the next CreateHUD allocate and install a new
    /// element.
    /// </summary>
    public void ClearHUD()
    {
        if (this.InteractHUD != null)
        {
            this.InteractHUD.UnInstall();
        }

        this.InteractHUD = null;
        
    }
    
    /// <summary>
    /// 卸载
    /// </summary>
    public virtual async Task UnInstall()
    {
        // Iterates children from last to first because recycling detaches them, which would shift
        // lower indices; this also clears tip effects that ShowActionTip parented here.
        if (Data != null && Data.InteractiveTip != null)
        {
            for (int i = Data.InteractiveTip.transform.childCount - 1; i >= 0; i--)
            {
                GameHelper.Recycle(Data.InteractiveTip.transform.GetChild(i), true);
            }
        }
    }
    
    /// <summary>
    /// /刷新角色信息，用于大世界数据刷新到节点
    /// </summary>
    public virtual async Task Reload()
    {
        // Rebuilds effects from the saved records: existing objects are recycled first so nothing
        // is duplicated, then each record is refreshed and spawned in record order, one await at a
        // time.
        if (CurrentRecordData != null)
        {

            for (int i = 0; i < FxList.Count; i++)
            {
                GameHelper.Recycle(FxList[i].transform, true);
            }

            FxList.Clear();
            for (int i = 0; i < CurrentRecordData.FxRecords.Count; i++)
            {
                FXRecordData tmpRecord = CurrentRecordData.FxRecords[i];
                
                ResourceLibraryHelper.FreshFxRecordData(tmpRecord);

                // The spawn target depends on unit kind: the map hero and NPCs attach to their
                // role model, nodes get a standalone object parented to this transform, and any
                // other unit spawns nothing.
                if (BattleHelper.MapHero == this)
                {
                    GameObject loadObj = null;
                    // A non-empty EffectName takes precedence over FxReference in every branch.
                    if (!string.IsNullOrEmpty(tmpRecord.EffectName))
                    {
                        await BattleHelper.CreateFxToRole(BattleHelper.MapHero.Model, tmpRecord.EffectName,
                            tmpRecord.EffectAnimName, tmpRecord.Type, (o) =>
                            {
                                loadObj = o;
                            });
                    }
                    else
                    {

                        await BattleHelper.CreateFxToRole(BattleHelper.MapHero.Model, tmpRecord.FxReference,
                            tmpRecord.Type, (o) =>
                            {
                                loadObj = o;
                            });
                    }



                    // No record is passed, so re-created effects are not appended to FxRecords a
                    // second time.
                    AddFxElement(loadObj);
                }
                else if (this.Npc != null)
                {
                    GameObject loadObj = null;
                    if (!string.IsNullOrEmpty(tmpRecord.EffectName))
                    {

                        await BattleHelper.CreateFxToRole(this.Npc.Model, tmpRecord.EffectName,
                            tmpRecord.EffectAnimName, tmpRecord.Type, (o) =>
                            {
                                loadObj = o;
                            });
                    }
                    else
                    {

                        await BattleHelper.CreateFxToRole(this.Npc.Model, tmpRecord.FxReference, tmpRecord.Type,
                            (o) =>
                            {
                                loadObj = o;
                            });
                    }


                    AddFxElement(loadObj);

                }
                else if (Node != null)
                {
                    GameObject loadObj = null;
                    if (!string.IsNullOrEmpty(tmpRecord.EffectName))
                    {

                        loadObj = MODHelper.CreatFrameEffect((tmpRecord.EffectName),
                            tmpRecord.EffectAnimName);
                    }
                    else
                    {

                        await ResourceLibraryHelper.GetResLoad(tmpRecord.FxReference, true, (o) =>
                        {
                            loadObj = o;
                        });

                    }

                    if (loadObj != null)
                    {
                        GameHelper.RestTransform(loadObj.transform, transform);
                        AddFxElement(loadObj);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 使用持久化数据刷新具体数值
    /// </summary>
    // ReSharper disable once UnusedParameter.Local
    public virtual async Task UseLocationRecord(LocationRecordData data, bool isReload = false)
    {
        // Restores state from a location record: position for non-node units, saved sub-node
        // visibility, then active and hide state.
        if (data == null)
        {
            Debug.LogError("UseLocationRecord LocationRecordData null");
            return;
        }

        // Nodes keep their scene placement; only other units are reparented and moved to the saved
        // position.
        if (Node == null)
        {
            if (data.Parent != null)
            {
                transform.SetParent(data.Parent);
            }

            transform.position = data.Pos;
        }

        if (CurrentRecordData is NodeSaveRecordData tmpNodeSaveRecordData)
        {
            // Replays flags saved by ActiveUnitNode; indices outside Trans_Nodes and null entries
            // are skipped.
            foreach (var i in tmpNodeSaveRecordData.UnitNodeActiveDict)
            {
                if (i.Key < Data.Trans_Nodes.Count&&Data.Trans_Nodes[i.Key]!=null)
                {
                    Data.Trans_Nodes[i.Key].SetActive(i.Value);   
                }
            }
        }

        //控制激活，临时解决是否影响重要组件数值
        if (isReload)
        {
            // Goes through the overridable ReloadActive hook so subclasses can treat a reload
            // differently from a normal activation.
            await ReloadActive(data.IsActive);
            this.SetHide(data.IsHide);

        }
        else
        {
            // IsHide is read before awaiting SetActive, which can fire activation triggers, so the
            // hide state applied is the one at call time.
            bool tmpHide = data.IsHide;
            await SetActive(data.IsActive);
            this.SetHide(tmpHide);
        }
           
       
    }

    /// <summary>
    /// 激活节点
    /// </summary>
    /// <param name="index"></param>
    /// <param name="active"></param>
    public async Task ActiveUnitNode(int index, bool active)
    {
        // A child that is itself a unit tracks its own active state through its SetActive; a plain
        // child object is recorded in this unit's UnitNodeActiveDict so UseLocationRecord can
        // restore it.
        if (index < Data.Trans_Nodes.Count)
        {
            GameObject tmpObj = Data.Trans_Nodes[index];
            if (tmpObj == null)
            {
                Debug.LogError("子节点为空： " + transform.name);
                return;
            }

            MOD_Entity_BaseUnit tmpModel = tmpObj.GetComponent<MOD_Entity_BaseUnit>();
            if (tmpModel != null)
            {
                await tmpModel.SetActive(active);
            }
            else
            {
                BaseSaveRecordData currentRecordData = CurrentRecordData;
                if (currentRecordData != null)
                {
                    // Adding and then assigning keeps a single entry per index whether or not the
                    // key existed.
                    if (!currentRecordData.UnitNodeActiveDict.ContainsKey(index))
                    {
                        currentRecordData.UnitNodeActiveDict.Add(index,active); 
                    }

                    currentRecordData.UnitNodeActiveDict[index] = active;
                    Data.Trans_Nodes[index].SetActive(active);
                }
            }
        }
    }
    public void SetUnitSprite(int index,Sprite sprite)
    {
        if (index < Data.Trans_Nodes.Count)
        {
            SpriteRenderer tmpObj = Data.Trans_Nodes[index].GetComponent<SpriteRenderer>();
            if (tmpObj!=null)
            {
                // A null sprite disables the renderer instead of leaving an empty sprite drawn.
                tmpObj.enabled = sprite != null;
                tmpObj.sprite = sprite;
                
            }
        }
    }


    /// <summary>
    /// Wraps the scenario data with an icon and relation state. For an Npc, BindNpc returns the NPC
    /// itself, so the second block writes the same values; for a Node it uses the bound NPC.
    /// </summary>
    public TextScenarioContentViewData GetScenarioContentViewData()
    {
        var tmp = GetScenarioData();
        if (tmp !=null)
        {
            TextScenarioContentViewData b = new TextScenarioContentViewData();
            b.Data = tmp;
            if (Npc != null)
            {
                if (Npc.NpcData!=null)
                {
                    b.ScenarioIcon = Npc.NpcData.HeadIcon;
                    b.State = Npc.CurrentRecordData.RelationState.State;
                }
            }
            
            if (BindNpc != null)
            {
                b.ScenarioIcon = BindNpc.NpcData.HeadIcon;
                b.State =BindNpc.CurrentRecordData.RelationState.State;
            }
            return b;
        }

        return null;
    }

    /// <summary>
    /// 获取最终对应场景数据
    /// </summary>
    /// <returns></returns>
    public MOD.ScenarioConfig.ScenarioData GetScenarioData()
    {
        // ReSharper disable once ConditionIsAlwaysTrueOrFalse
        if (Data.EventData == null || Data.EventData.Scenario == null||Data.EventData.Scenario.Data.ScenarioDescriptions==null)
        {
            return null;
        }

        if (Data.EventData.Scenario.Data.ScenarioDescriptions.Count == 0)
        {
            return null;
        }
        return Data.EventData.Scenario.Data.GetFinalData(this.CurrentRecordData .ScenarioRecords);
    }

    /// <summary>
    /// 如果该节点存在可搜索节点返回可搜索标签文本集合
    /// </summary>
    /// <returns></returns>
    public List<OperationViewData.OptionViewData> GetSearchOptions()
    {
        // ReSharper disable once ConditionIsAlwaysTrueOrFalse
        if (Data.EventData == null || Data.EventData.Search == null|| Data.EventData.Search.SearchTags == null) 
        {
            return null;
        }

        if (Data.EventData.Search.SearchTags.Count == 0)
        {
            return null;
        }

        return Data.EventData.Search.GetTagOption(this);
    }
    
    /// <summary>
    /// 获取有效搜索选项数量
    /// </summary>
    /// <returns></returns>
    public int GetValidSearchOptionCount()
    {
        // ReSharper disable once ConditionIsAlwaysTrueOrFalse
        if (Data.EventData == null || Data.EventData.Search == null|| Data.EventData.Search.SearchTags == null) 
        {
            return 0;
        }

        // Search counts are zero unless the current map has the Rule module type; an empty tag
        // list is left to GetCanSearchTagCount.
        if (!BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
        {
            return 0;
        }

        return Data.EventData.Search.GetCanSearchTagCount(this);
    }


    /// <summary>
    /// 探索交互提示
    /// </summary>
    public void ShowActionTip(bool active)
    {
        // Shows or hides the floating key tip, doing nothing when the requested state matches the
        // cached one. The flag is updated before the tip is spawned or removed.
        if (this.gameObject == null|| !GameHelper.CheckCanShowKeyTip())
        {
            return;
        }
        if (this.Data == null)
        {
            return;
        }

        //状态相同
        if (_isActionTipActive == active)
        {
            return;
        }

        _isActionTipActive = active;
        
        // The tip parent is chosen in order: the configured InteractiveTip, the NPC's head
        // transform, then the node itself; other units get no parent.
        Transform parent = null;
        if (Data.InteractiveTip != null)
        {
            parent = Data.InteractiveTip.transform;
        }
        else if (Npc != null)
        {
            parent = Npc.Model.Trans_Head;
        }
        else if(Node!=null)
        {
            parent = this.transform;
        }

        if (active)
        {
            var tmp = GameHelper.Alloc<FXSearchtip>("Effect/FX/SearchTip/FX_Searchtip");
            // This fixed name is the marker the hide branch searches for among the parent's
            // children.
            tmp.name = "FX_Searchtip_CustomTip";
            tmp.FreshTipText(GetExploreOptionKey().GetValue());
            if (parent != null)
            {
                GameHelper.RestTransform(tmp.transform,parent);
            }
            else //临时footer位置 查看效果
            {
                Vector3 pos;
                Vector2 dir = MonoSingleton<KeyboardEventManager>.Instance.RoleMoveKeyDir;
                
                // Without a parent the tip follows the hero's vertical move direction: moving up
                // uses HeadPos, moving down uses BottomPos, and no vertical input uses the hero's
                // center x at this unit's height.
                if (dir.y>0)
                {
                    pos = BattleHelper.MapHero.Model.HeadPos;
                }
                else if (dir.y<0)
                {
                    pos =BattleHelper.MapHero.Model.BottomPos;
                }
                else
                {
                    pos = new Vector3(BattleHelper.MapHero.Model.CenterPos.x, this.transform.position.y, 0);
                }


                tmp.transform.position = pos;
                _fxObj = tmp.transform;
            }
        }
        else
        {
            if (parent != null)
            {
                // Scans from last to first so recycling a matching child does not skip the next
                // one.
                for (int i = parent.childCount - 1; i >= 0; i--)
                {
                    var tmpChild = parent.GetChild(i);
                    if (tmpChild.name == "FX_Searchtip_CustomTip")
                    {
                        GameHelper.Recycle(tmpChild,true);
                    }
                }
            }
            else
            {
                if (_fxObj!=null)
                {
                    GameHelper.Recycle(_fxObj,true);
                    _fxObj = null;
                }
            }
        }
    }

    /// <summary>
    /// 获得唯一选项 
    /// </summary>
    /// <returns></returns>
    public OperationViewData.OptionViewData GetOnlyOneOption()
    {
        // A single tag option is only returned when there are no normal (NPC) options and exactly
        // one tag option exists. The base GetTagOptions returns an empty list, so this returns
        // null unless a subclass supplies options.
        bool hasTagOption = IsExitTagOption;
        if (IsExitNormalOption)
        {
            return null;
        }

        if (!hasTagOption)
        {
            return null;
        }
        
        OperationViewData tmp = GetTagOptions();
        if (tmp.Options.Count == 1)
        {
            return tmp.Options[0];

        }

        return null;
    }


    /// <summary>
    /// 可展开已设定操作判定
    /// </summary>
    /// <returns></returns>
    public bool IsExpandedOption()
    {
        //自定义按钮名字
        if (Data != null && Data.NodeName != null && !string.IsNullOrEmpty(Data.NodeName.InputText))
        {
            return true;
        }

        //绑定角色也可以作为扩展
        if (BindNpc != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 获得可展开文本文件
    /// </summary>
    /// <returns></returns>
    public TextParamPlotViewData GetExpandOptionKey()
    {
        TextParamPlotViewData tmp=new TextParamPlotViewData();
       
        //自定义按钮名字
        if (Data != null && Data.NodeName != null && !string.IsNullOrEmpty(Data.NodeName.InputText))
        {
            tmp.KeyData = Data.NodeName;
            return tmp;
        }
        
        //绑定角色
        MOD_Entity_Npc npc = BindNpc;
        if (npc != null)
        {
            tmp.KeyData= new LocalizationGlobalKeyData()
            {
                InputText = "与角色对话",
            };
            tmp.Params = new List<object>();
            tmp.Params.Add(npc.GetRoleData().NameKeyData);
        }
        else
        {
            tmp.KeyData = new LocalizationGlobalKeyData()
            {
                InputText = "提示交互",
            };
        }

        return tmp;
    }

    /// <summary>
    /// 获取唯一选项ui文本
    /// </summary>
    /// <returns></returns>
    public TextParamPlotViewData GetExploreOptionKey()
    {
        TextParamPlotViewData tmp = new TextParamPlotViewData();
        
        // Priority: the single option's own name (an empty key when it has none), then the custom
        // node name, then a fixed text with the bound NPC's name as parameter, then a fixed
        // generic text.
        OperationViewData.OptionViewData onlyOne= GetOnlyOneOption();
        if ( onlyOne != null)
        {
            if (onlyOne.OptionNameKey==null)
            {

                tmp.KeyData= new LocalizationGlobalKeyData();
            }
            else
            {
                tmp = onlyOne.OptionNameKey;
            }
            return tmp;
        }

        //自定义按钮名字
        if (Data != null && Data.NodeName != null && !string.IsNullOrEmpty(Data.NodeName.InputText))
        { 
            tmp.KeyData = Data.NodeName;
            return tmp;
        }

        //绑定角色
        MOD_Entity_Npc npc = BindNpc;
        if (npc != null)
        {
            tmp.KeyData=new LocalizationGlobalKeyData()
            {
                InputText = "与角色交互",
            };
            tmp.Params = new List<object>();
            tmp.Params.Add(npc.GetRoleData().NameKeyData);
        }
        else
        {

            tmp.KeyData=new LocalizationGlobalKeyData()
            {
                InputText = "提示交互",
            };
        }

        return tmp;
    }


    /// <summary>
    /// 获取普通交互选项（NPC等）
    /// </summary>
    /// <returns></returns>
    public OperationViewData GetNormalOptions()
    {
        // Options come only from a bound NPC whose saved location is active, built by the NPC for
        // this unit; the result is never null.
        OperationViewData tmp =null;
        
        MOD_Entity_Npc npc=BindNpc;
        if(npc!=null&&npc.CurrentRecordData.Loaction.IsActive)
        {
            tmp = npc. GetNormalOptions(this);
        }

        if (tmp == null)
        {
            return  new OperationViewData();
        }

        return tmp;
    }

    /// <summary>
    /// Overridable reload path used by UseLocationRecord; the base behavior is a normal SetActive.
    /// </summary>
    public virtual async Task ReloadActive(bool active)
    {
        await SetActive(active);
    }
    
    /// <summary>
    /// 设置隐藏状态
    /// </summary>
    /// <param name="isHide"></param>
    public virtual void SetHide(bool isHide)
    {
        
    }
    /// <summary>
    /// 设置可激活状态
    /// </summary>
    public virtual async Task SetActive(bool active)
    {
        // Returns early when the state is unchanged, so activation triggers fire only on a real
        // change. The new state is written to the saved location, and on activation the NPC alert
        // state is refreshed before the ActiveTrigger event is awaited.
        if (this.gameObject==null)
        {
            return;
        }
        if (gameObject.activeSelf == active)
        {
            return;
        }
        
        this.gameObject.SetActive(active);
        this.CurrentRecordData.Loaction.IsActive = active;
        if (active)
        {
            if (this.Npc!=null)
            {
                this.Npc.FreshAlertState();
            }
            //新版对话
            await BattleHelper.OnTrigger(this, GamePlayEvent.TriggerEvent.ETriggerType.ActiveTrigger);
        }
    }
    /// <summary>
    /// 判定退出区域后是否刷新交互节点选项数据
    /// </summary>
    /// <returns></returns>
    public virtual bool IsExitActionOptions()
    {
        //无data 跳过
        if (Data == null)
        {
            return false;
        }

        MOD_EventData eventData = Data.EventData;
        if (eventData != null)
        {
            if (eventData.Tags != null)
            {
                
                //检查是否使用旧版本baseKey模式 把旧模式替换成标签模式
                Data.EventData.Tags.CheckTagUseOldBaseKeyMode();    
                // A missing tag list means no option; a single tag that can create
                // an option is enough.
                if (eventData.Tags.Tags != null && eventData.Tags.Tags.Find(o => o.Config.CheckCreatOption(this)) != null)
                {
                    return true;
                }
            }
        }

        return false;
    }
    
    /// <summary>
    /// 判定这是否显示操作提示 ,并非全部使用IsExitActionOptions  在甬道中自动拿取的交互Tag（标签）节点不应该有交互提示
    /// </summary>
    /// <returns></returns>
    public virtual bool IsCanShowActionTip()
    {
        //无data 跳过
        if (Data == null)
        {
            return true;
        }

        MOD_EventData eventData = Data.EventData;
        if (eventData != null)
        {
            if (eventData.Tags != null)
            {
                if (eventData.Tags.Tags!=null)
                {
                    // This single-tag check runs before CheckTagUseOldBaseKeyMode converts legacy
                    // data.
                    if (eventData.Tags.Tags.Count == 1)
                    {
                        var tmp = eventData.Tags.Tags[0].Config;
                        if (tmp != null && tmp is GamePlayTag.OnlyTriggerConfig)
                        {
                            return false;
                        }
                    }

                    int oldCount = 0;
                    GamePlayTag.BaseTagConfig oldConfig = null;
                    //检查是否使用旧版本baseKey模式 把旧模式替换成标签模式
                    eventData.Tags.CheckTagUseOldBaseKeyMode();
                    for (int i = 0; i < eventData.Tags.Tags.Count; i++)
                    {
                        var tmp = eventData.Tags.Tags[i];
                        if (tmp != null && tmp.Config != null && tmp.Config.CheckCreatOption(this))
                        {
                            oldCount++;
                            oldConfig = tmp.Config;
                        }
                    }
                    if (oldCount==1)
                    {
                        if (oldConfig is GamePlayTag.OnlyTriggerConfig)
                        {
                            return false;
                        }
                    }

                
                }
            }
        }

        return true;
    }
    
    /// <summary>
    /// 是否绑定npc脚本是否处于激活状态
    /// </summary>
    /// <returns></returns>
    public virtual bool BindNpcCanShowTip()
    {
        // A non-default ModuleEditorInfo.ModuleType means preview mode, where this check is
        // skipped.
        if (CreatorHelper.ModuleEditorInfo.ModuleType != default(EModuleType))
        {
            //预览则忽略该项判定
            return true;
        }
        
        // Only a node with a bound NPC can be hidden here; the tip is suppressed while that NPC is
        // inactive in the hierarchy.
        if (Node==null||Node.BindNpc==null)
        {
            return true;
        }
        //关联npc的状态为未激活时不显示，用于动态生成背景节点
        if (!Node.BindNpc.gameObject.activeInHierarchy)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// 获取地图中选项交互列表，主角可插入功能（搜索、查看）
    /// </summary>
    public virtual OperationViewData GetTagOptions(bool isForce = false)
    {
        // The base implementation has no tag options; subclasses fill this, and GetOnlyOneOption
        // relies on it.
        OperationViewData tmp = new OperationViewData();
        return tmp;
    }

    /// <summary>
    /// 节点触发
    /// </summary>
    public virtual void NodeTrigger(bool isHero,MOD_Entity_BaseUnit target)
    {
        // A hero entering calls EnterNode first. Then exactly one tag set is triggered: node tags
        // take precedence over NPC tags, and nothing happens when neither has tags.
        MOD_Entity_Node node = Node;
        MOD_Entity_Npc npc = Npc;

        //通知探索模块进房间
        if (isHero)
        {
            EnterNode();
        }

        //这里通知执行标签
        if (node != null && node.GetNodeData().EventData!=null&&node.GetNodeData().EventData.Tags!=null)
        {
            node.GetNodeData().EventData.Tags.TriggerTag(isHero,this, target);
            return;
        }
        
        if (npc != null && npc.GetNpcUnitData().EventData!=null&&npc.GetNpcUnitData().EventData.Tags!=null)
        {
            npc.GetNpcUnitData().EventData.Tags.TriggerTag(isHero,this, target);
            return;
        }
        
        
    }
    /// <summary>
    /// Null objects are ignored. A record is appended to FxRecords only when given, which is what
    /// makes the effect re-creatable by Reload.
    /// </summary>
    public void AddFxElement(GameObject fx, FXRecordData fxRecord = null)
    {
        if (fx == null)
        {
            return;
        }

        if (FxList == null)
        {
            FxList = new List<GameObject>();
        }

        FxList.Add(fx);
        if (fxRecord != null)
        {
            CurrentRecordData.FxRecords.Add(fxRecord);
        }


    }
    /// <summary>
    /// 清除添加的特效
    /// </summary>
    public void ClearFxElement()
    {
        // Clearing FxRecords as well means Reload will not re-create these effects.
        for (int i = 0; i < FxList.Count; i++)
        {
            GameHelper.Recycle(FxList[i].transform, true);
        }

        FxList.Clear();
        if (CurrentRecordData!=null && CurrentRecordData.FxRecords != null)
        {
            CurrentRecordData.FxRecords.Clear();
        }
    }
    /// <summary>
    /// 清除添加的特效
    /// </summary>
    public void RemoveFxElement(string name)
    {
        // Removes only the first effect whose object name contains the given text, then the
        // matching record. The record must match exactly by FxReference.Key or EffectName; for
        // example, "Fire" removes an object named "FX_Fire_01" but only a record keyed exactly
        // "Fire".
        if (FxList == null)
        {
            return;
        }

        for (int i = 0; i < FxList.Count; i++)
        {
            if (FxList[i].name.Contains(name))
            {

                GameHelper.Recycle(FxList[i].transform, true);
                FxList.Remove(FxList[i]);
                if (CurrentRecordData != null)
                {
                    var r = CurrentRecordData.FxRecords.Find(o =>
                    {
                        ResourceLibraryHelper.FreshFxRecordData(o);
                        // Records without a resource reference can only match by their
                        // EffectName.
                        if (o.FxReference == null)
                        {
                            return o.EffectName == name;
                        }

                        if (o.FxReference.Key == name)
                        {
                            return true;
                        }
                        if (o.EffectName == name)
                        {
                            return true;
                        }
                        return false;

                    });

                    if (r != null)
                    {
                        CurrentRecordData.FxRecords.Remove(r);
                    }
                }

                // Breaking right after the removal keeps the loop from continuing over the shifted
                // list.
                break;
            }
        }
    }

    /// <summary>
    /// Empty hook, called by NodeTrigger when the hero enters.
    /// </summary>
    public virtual void EnterNode()
    {
    }

    public virtual void LeaveNode()
    {
        // Fires the leave trigger without awaiting it, so LeaveNode returns before trigger
        // handling finishes.
        BattleHelper.OnTrigger(this,GamePlayEvent.TriggerEvent.ETriggerType.LeaveTrigger);
    }

    /// <summary>
    /// 远程展示剧情
    /// </summary>
    /// <param name="data"></param>
    /// <param name="model"></param>
    /// <param name="isClose"></param>
    public async Task ShowRemoteDialog(GamePlayEvent.TimeLine.DialogBoxData data,RoleModel model,bool isClose = false)
    {
        //加速状态不发送对话
        if (Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
        {
            return;
        }
        await model.ShowDialog(data,isClose,this,true);
    }
    

  
    #endregion
}
