/*
 * Builds and runs a Unity room entity: Install stores the config and finds or creates the room's
 * child nodes (camera, virtual camera, pathfinding, light, art, design) through FreshNode. It then
 * resets the tip root and camera culling through FreshData and fills the battle camera target
 * groups from position nodes. ActiveBranch records the branch, switches the design and light
 * nodes, and re-reads the door, way, map-node and performance lists from the design root. When the
 * branch maps to a different scene template, ReaplacRoomMateRoot loads that template, destroys the
 * current art, camera, path and light roots, and parents copies of the template's roots under this
 * room. It then runs FreshNode and FreshData again. The trigger methods gather units from the
 * design root's active branch and await each gameplay trigger in turn, and several async hooks are
 * empty virtual methods here.
 */
using System.IO;
using System.Collections.Generic;
using Battlehub.RTEditor.Models;
using Cinemachine;
using Game;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.SceneManagement;
using System.Linq;
using System.Threading.Tasks;
using GamePlayEvent;
using NPOI.SS.Formula.Functions;
using UnityEngine.UI;
using UnityEngine.Rendering.Universal;


/// <summary>
/// Base component for the room subtypes tested in RoomType; it inherits Odin's
/// SerializedMonoBehaviour.
/// </summary>
public class MOD_Entity_BaseRoom: SerializedMonoBehaviour
{
    
    // 地图房间配置
    public BaseRoomConfig Config;
    // 只有探索房间有效
    // 所有的通过点
    public List<MOD_Data_Door> Doors = new List<MOD_Data_Door>();
    // 迷雾房间有效
    public List<MOD_Extend_Way> Ways = new List<MOD_Extend_Way>();
    // 所有的场景性能
    public List<MOD_Extend_Performance> PerformaceStatus = new List<MOD_Extend_Performance>();
    // 当前分支场景的所有地图节点
    public List<MOD_Data_MapNode> MapNodes = new List<MOD_Data_MapNode>();
    // 当前场景的模板名
    [HideInInspector]
    public string CurSceneTemplateName;
    
    
    [TabGroup("组件", Order = 0)]
    // 场景模板表现节点
    public GameObject ArtRoot;
    // 相机根节点
    [TabGroup("组件", Order = 0)]
    public GameObject CameraRoot;
    // 策划节点
    [TabGroup("组件", Order = 0)]
    public MapRoomDesignRoot DesignRoot;
    // 光效节点
    [TabGroup("组件", Order = 0)]
    public MapRoomLightRoot LightRoot;
    // 节点提示根节点
    [TabGroup("组件", Order = 0)]
    public Transform SceneTipRoot;
    // 房间主相机
    [TabGroup("组件", Order = 0)]
    public Camera Cam;
    // 虚拟摄像机
    [TabGroup("组件", Order = 0)]
    public CinemachineVirtualCamera VirtualCam;
    // 寻路节点
    [TabGroup("组件", Order = 0)]
    [ES3NonSerializable]
    public AstarPath PathFind;
    // 当前激活分支
    [TabGroup("组件", Order = 0)]
    public int ActiveBranchId;
    // 相机点位表
    public BattleCameraNodeData CameraData;
    // 战斗点位表
    public BattleRoomNodeData NodeData;

    /// <summary>
    /// Each of these casts yields null when the instance is not that subtype, so callers test for
    /// null, as TriggerEnterRuleModuleRoomEvent does with MeshRoom.
    /// </summary>
    public MOD_Entity_ExploreRoom ExploreRoom => this as MOD_Entity_ExploreRoom;
    public MOD_Entity_VisualRoom VisualRoom => this as MOD_Entity_VisualRoom;
    public MOD_Entity_MeshRoom MeshRoom => this as MOD_Entity_MeshRoom;
    public MOD_Entity_TextRoom TextRoom => this as MOD_Entity_TextRoom;
    public MOD_Entity_MapRoom MapRoom => this as MOD_Entity_MapRoom;
    public ERoomType RoomType
    {
        get
        {
            // The checks run in this order; an instance matching none of the four returns
            // ERoomType.None.
            if (this is MOD_Entity_ExploreRoom) { return ERoomType.ExploreRoom; }
            if (this is MOD_Entity_VisualRoom) { return ERoomType.VisualRoom; }
            if (this is MOD_Entity_TextRoom) { return ERoomType.TextRoom; }
            if (this is MOD_Entity_MeshRoom) { return ERoomType.MeshRoom; }
            return ERoomType.None;
        }
    }
    
    
    // 初始化安装
    public virtual async Task Install(BaseRoomConfig config)
    {
        // FreshNode must run before FreshData, because FreshData dereferences Cam, which FreshNode
        // assigns from "Camera/Main Camera"; with no such child and no serialized Cam, FreshData
        // throws.
        Config = config;
        // 创建节点之间的引用
        FreshNode();
        // 加载数据
        FreshData();
        // 战斗节点展示
        if (DesignRoot != null && NodeData == null)
        {
            // NodeData is searched for only when not already assigned, and inactive children are
            // included.
            NodeData = DesignRoot.GetComponentInChildren<BattleRoomNodeData>(true);
        }
        // 创建摄像机节点之间的引用
        if (CameraRoot != null)
        {
            // CameraData is replaced on every Install and becomes null when the camera root lacks
            // the component, which turns both camera update methods into no-ops.
            CameraData = CameraRoot.GetComponent<BattleCameraNodeData>();
        }
        // 更新相机信息
        UpdateLookAllTargetGroup();
        UpdateBattleLookSelectRole();
    }

    /// <summary>
    /// Keeps the first two target-group members (slots 0 and 1, filled by the update methods), then
    /// adds the head of every current-wave enemy taller than 2.5 local units. Example: a group of 4
    /// members loses indices 3 and 2; two tall enemies then add two heads, giving 4 again with slot
    /// 0 radius 1. Slot 0 must exist before the call.
    /// </summary>
    public void AdjustCameraForHugeEnemy(CinemachineTargetGroup targetGroup)
    {
        // 大型敌人机制
        targetGroup.m_Targets[0].radius = 0;
        // 目标对象除了主角和boss 都移除摄像机视角
        for (int i = targetGroup.m_Targets.Length - 1; i >= 0; i--)
        {
            // The loop runs backward because RemoveMember shrinks m_Targets; only indices 2 and
            // above are removed.
            if (i >= 2)
            {
                targetGroup.RemoveMember(targetGroup.m_Targets[i].target);
            }
        }
        // 遍历当前敌方单位
        for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
        {
            // FightContent is read here with no IsInBattle check, so it must exist whenever a
            // camera update runs with CameraData and NodeData set.
            if (BattleHelper.FightContent.CurWaveEnemies[i].Model.Trans_Head.localPosition.y > 2.5f)
            {
                targetGroup.AddMember(BattleHelper.FightContent.CurWaveEnemies[i].Model.Trans_Head, 1, 0);
                targetGroup.m_Targets[0].radius = 1;
                if (BattleHelper.IsInBattle && BattleHelper.FightContent.Allies.Count > 3)
                {
                    // This line writes the LookAll group's slot 0 radius whichever group was
                    // passed in.
                    CameraData.TargetGroup_LookAll.m_Targets[0].radius = 2;
                }
            }
        }
    }
    // 反安装对应房间
    public virtual async Task UnInstall()
    {
        // Hands the whole room hierarchy to GameHelper.Recycle.
        GameHelper.Recycle(transform, true);
    }
    // 是否还能退出
    public virtual bool IsExitMap()
    {
        // A base room always reports false.
        return false;
    }
    // 刷新节点
    public virtual void FreshNode()
    {
        // 相机节点
        Transform cameraRoot = transform.Find("Camera/Main Camera");
        if (cameraRoot != null)
        {
            // CameraRoot and Cam are set only when the Main Camera child exists; otherwise both
            // keep their previous values.
            CameraRoot = gameObject.transform.Find("Camera").gameObject;
            Cam = cameraRoot.GetComponent<Camera>();
        }
        
        // 虚拟相机节点
        Transform vcamRoot = transform.Find("Camera/CM vcam");
        if (vcamRoot != null)
        {
            VirtualCam = vcamRoot.GetComponent<CinemachineVirtualCamera>();
        }

        // 寻路节点
        Transform pathFindRoot = transform.Find("PathFindRoot");
        if (pathFindRoot != null)
        {
            PathFind = pathFindRoot.GetComponent<AstarPath>();
        }

        // 光效节点
        Transform lightRoot = transform.Find("LightRoot");
        // A missing light root is created, so LightRoot is never null after this method.
        if (lightRoot == null)
        {
            lightRoot = new GameObject("LightRoot").transform;
            GameHelper.RestTransform(lightRoot, transform);
        }
        LightRoot = lightRoot.gameObject.GetComponent<MapRoomLightRoot>();
        if (LightRoot == null) LightRoot = lightRoot.gameObject.AddComponent<MapRoomLightRoot>();

        // 表现节点
        Transform artRoot = gameObject.transform.Find("ArtRoot");
        if (artRoot != null)
        {
            ArtRoot = artRoot.gameObject;
        }
        else
        {
            // A missing ArtRoot is only logged, and the ArtRoot field keeps its previous value.
            Debug.Log("场景不存在ArtRoot" + gameObject.name);
        }

        // 策划节点
        Transform designRoot = gameObject.transform.Find("DesignRoot");
        // With no DesignRoot child, the field is left as it was, and the design-based lookups then
        // return empty lists.
        if (designRoot != null)
        {
            DesignRoot = designRoot.gameObject.GetComponent<MapRoomDesignRoot>();
            if (DesignRoot == null) DesignRoot = designRoot.gameObject.AddComponent<MapRoomDesignRoot>();
        }
    }
    // 数据新创建
    protected virtual void FreshData()
    {
        // 提示节点
        if (SceneTipRoot != null)
        {
            // The old tip root is recycled before a new one is made, so repeated calls (Install,
            // then each template replacement) leave a single SceneTipRoot.
            GameHelper.Recycle(SceneTipRoot, true);
        }
        SceneTipRoot = new GameObject("SceneTipRoot").transform;
        GameHelper.RestTransform(SceneTipRoot, gameObject.transform);

        // 核心相机插入光效的图层
        UniversalAdditionalCameraData coreCamData = Cam.GetComponent<UniversalAdditionalCameraData>();
        // The OR adds the Light and RoleBuff layers without clearing others. If a layer name is
        // undefined, NameToLayer returns -1, and C# masks the shift count, so 1 << -1 sets bit 31.
        Cam.cullingMask |= (1 << LayerMask.NameToLayer("Light")) | (1 << LayerMask.NameToLayer("RoleBuff"));
        coreCamData.renderPostProcessing = true;
    }
    // 获取当前地图节点
    public List<T> GetArtMapNode<T>(bool isUseCurrentBranchId = true) where T : Component
    {
        if (DesignRoot == null) { return new List<T>();}
        if (isUseCurrentBranchId)
        {
            // Only T components belonging to the active branch, as chosen by the design root.
            return DesignRoot.GetArtMapNode<T>(ActiveBranchId, true);
        }
        else
        {
            // Every T under the design root, from any branch, inactive ones included.
            return DesignRoot.GetComponentsInChildren<T>(true).ToList();
        }
    }
    // 切换相机注视
    public void SwitchCamera(UIBattlePanel.EShowType state)
    {
        if (CameraData != null)
        {
            // TargetSelect turns on both LookAll and LookSelectTarget. ActionShow turns on only
            // LookControlRole, and ActionSelect only LookSelectSkillRole. A state outside these
            // five turns all four off.
            CameraData.LookControlRole.gameObject.SetActive(state == UIBattlePanel.EShowType.ActionShow);
            CameraData.LookSelectSkillRole.gameObject.SetActive(state == UIBattlePanel.EShowType.ActionSelect);
            // 注视全场相机
            bool isTrue = state == UIBattlePanel.EShowType.None
                          || state == UIBattlePanel.EShowType.ActionPerform
                          || state == UIBattlePanel.EShowType.TargetSelect;
            CameraData.LookAll.gameObject.SetActive(isTrue);
            // 锁定注视敌人
            if (state == UIBattlePanel.EShowType.TargetSelect)
            {
                CameraData.LookSelectTarget.gameObject.SetActive(true);
            }
            else
            {
                CameraData.LookSelectTarget.gameObject.SetActive(false);
            }
            // 改变关注标记
            UpdateLookAllTargetGroup();
            // Targets are recomputed on every switch, since ally and enemy counts can differ
            // between states.
            UpdateBattleLookSelectRole();
        }
    }
    public void SetRoomCameraSize(float tarSize)
    {
        // VirtualCam must be set. Only LookAll and LookControlRole are resized among the battle
        // cameras, and LookSelectSkillRole and LookSelectTarget keep their sizes.
        VirtualCam.m_Lens.OrthographicSize = tarSize;
        if (CameraData != null)
        {
            CameraData.LookAll.m_Lens.OrthographicSize = tarSize;
            CameraData.LookControlRole.m_Lens.OrthographicSize = tarSize;
        }
    }
    public virtual float GetRoomCameraSize()
    {
        // Fixed default size; it is virtual, so subclasses can override it.
        return 2.4f;
    }
    public virtual async Task SetFollowCamera(Transform target)
    {
    }

    public virtual async Task SetCameraPos(Vector3 pos)
    {
        if (Cam != null && VirtualCam != null)
        {
            // The virtual camera is disabled first so it does not drive Cam during the move. The
            // real camera and then the virtual camera are moved to the same local position, with
            // an end-of-frame wait between steps, before the virtual camera is re-enabled.
            VirtualCam.enabled = false;
            await new WaitForEndOfFrame();
            Cam.transform.localPosition = pos;
            await new WaitForEndOfFrame();
            VirtualCam.transform.localPosition = pos;
            await new WaitForEndOfFrame();
            VirtualCam.enabled = true;
        }
    }

    // 启用摄像机，更新地图数据
    public virtual async Task OpenRoom(AudioTrigger overrideAudio = null)
    {
        
    }

    public virtual async Task PreEnterRoom(MOD_Entity_Role role, bool isShowLoad = false)
    {
    }
    public virtual async Task LaterEnterRoom(MOD_Entity_Role role, bool isShowLoad)
    {
        
    }

    public virtual async Task LeaveRoom(MOD_Entity_Role role)
    {
        
    }

    // 触发进入房间事件
    public virtual async Task TriggerEnterRoomEvent()
    {
        // Triggers are awaited one by one, so each unit's EnterRoom handling finishes before the
        // next unit's starts.
        List<MOD_Entity_BaseUnit> allUnits = GetArtMapNode<MOD_Entity_BaseUnit>();
        for (int i = 0; i < allUnits.Count; i++)
        {
            await BattleHelper.OnTrigger(allUnits[i],
                GamePlayEvent.TriggerEvent.ETriggerType.EnterRoom);
        }
    }
    // 触发离开房间事件
    public virtual async void TriggerLeaveRoomEvent()
    {
        List<MOD_Entity_BaseUnit> allUnits = GetArtMapNode<MOD_Entity_BaseUnit>();
        for (int i = 0; i < allUnits.Count; i++)
        {
            await BattleHelper.OnTrigger(allUnits[i],
                GamePlayEvent.TriggerEvent.ETriggerType.LeaveRoom);
        }
    }

    public virtual async void TriggerOpenMeshMapPanelEvent()
    {
        // Fires only when map content exists and its module type is Rule.
        if (BattleHelper.MapContent != null && BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
        {
            List<MOD_Entity_BaseUnit> allUnits = GetArtMapNode<MOD_Entity_BaseUnit>();
            for (int i = 0; i < allUnits.Count; i++)
            {
                await BattleHelper.OnTrigger(allUnits[i],
                    TriggerEvent.ETriggerType.RuleModuleOpenMeshMapPanel);
            }
        }
    }
    public virtual async void TriggerCloseMeshMapPanelEvent()
    {
        if (BattleHelper.MapContent != null && BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
        {
            List<MOD_Entity_BaseUnit> allUnits = GetArtMapNode<MOD_Entity_BaseUnit>();
            for (int i = 0; i < allUnits.Count; i++)
            {
                await BattleHelper.OnTrigger(allUnits[i],
                    TriggerEvent.ETriggerType.RuleModuleCloseMeshMapPanel);
            }
        }
    }
    // 触发进入规则迷宫房间事件
    public virtual async Task TriggerEnterRuleModuleRoomEvent()
    {
        // First, the active branch's room units receive RuleModuleEnterRoom. Then every unit from
        // MapContent receives RuleModuleHeroMoveRoom, so a unit on both lists gets both events.
        if (BattleHelper.MapContent != null && BattleHelper.MapContent.CheckModuleType(EModuleType.Rule) &&
            MeshRoom != null)
        {
            // 当前场景内规则进入
            List<MOD_Entity_BaseUnit> roomNodes = GetArtMapNode<MOD_Entity_BaseUnit>();
            for (int i = 0; i < roomNodes.Count; i++)
            {
                await BattleHelper.OnTrigger(roomNodes[i], TriggerEvent.ETriggerType.RuleModuleEnterRoom);
            }
            List<MOD_Entity_BaseUnit> allUnits = BattleHelper.MapContent.GetAllUnit();
            for (int i = 0; i < allUnits.Count; i++)
            {
                await BattleHelper.OnTrigger(allUnits[i], TriggerEvent.ETriggerType.RuleModuleHeroMoveRoom);
            }
        }
    }

    // 交互动作
    public virtual async void ActionInteractive(MOD_Entity_Hero hero)
    {
        
    }
    


    // 激活切换当前分支
    public void ActiveBranch(int branchId)
    {
        // Stored first, because GetDesignComponent below reads ActiveBranchId.
        ActiveBranchId = branchId;
        // 打开策划节点，只会显示当前分支
        if (DesignRoot != null)
        {
            DesignRoot.ActiveBranch(branchId);
        }
        
        // 场景模板切换，模板名的数组索引和分支数量的数组相同，需要设置同个目录的战斗场景，还有对应配置电子表格数量一致
        string tarSceneName = MODHelper.GetActiveBranchSceneName(Config, branchId);
        // A template is swapped only when the name is non-empty and differs from the current one;
        // otherwise only the light root switches branch. ReaplacRoomMateRoot is not awaited, so
        // the lists below are filled before a new template finishes loading.
        if (!string.IsNullOrEmpty(tarSceneName) && tarSceneName != CurSceneTemplateName)
        {
            ReaplacRoomMateRoot(tarSceneName);
        }
        else // 环境节点
        {
            if (LightRoot != null)
            {
                LightRoot.ActiveBranch(branchId);
            }    
        }
        
        // 重新从设计节点中获取数据
        Doors = GetDesignComponent<MOD_Data_Door>();
        Ways = GetDesignComponent<MOD_Extend_Way>();
        MapNodes = GetDesignComponent<MOD_Data_MapNode>();
        // Unlike the three lists above, PerformaceStatus takes performances from every branch,
        // inactive ones included.
        PerformaceStatus = DesignRoot != null ? DesignRoot.GetComponentsInChildren<MOD_Extend_Performance>(true).ToList() : new List<MOD_Extend_Performance>();
    }
    // 获取当前分支有效的节点返回
    public List<MOD_Data_MapNode> GetBranchMapNode()
    {
        // Overwrites the MapNodes field and prunes it in place, so the returned list is that same
        // field instance.
        MapNodes = GetDesignComponent<MOD_Data_MapNode>();
        for (int i = MapNodes.Count - 1; i >= 0; i--)
        {
            // Only the node's own activeSelf flag is tested; a node under an inactive parent is
            // kept.
            if (!MapNodes[i].gameObject.activeSelf)
            {
                MapNodes.RemoveAt(i);
           }
        }
        return MapNodes;
    }
    // 获取支线分支的设计组件
    public List<T> GetDesignComponent<T>() where T : MonoBehaviour
    {
        // A fresh list is returned on each call, so callers can modify it without touching the
        // design root.
        List<T> result = new List<T>();
        if (DesignRoot == null) { return result; }
        result.AddRange(DesignRoot.GetArtMapNode<T>(ActiveBranchId, true).ToList());
        return result;
    }
    
    // 刷新相机目标
    public virtual void UpdateLookAllTargetGroup()
    {
        if (CameraData != null && NodeData != null)
        {
            // 场景镜头目标
            int roleCount = 3;
            // The count is at least 3 and follows the ally count only in battle. Example: 5 allies
            // give GetPosTransform(5, 4, true); outside battle, GetPosTransform(3, 2, true).
            if (BattleHelper.IsInBattle &&  BattleHelper.FightContent.Allies.Count > 3)
            {
                roleCount = BattleHelper.FightContent.Allies.Count;
            }
            CameraData.TargetGroup_LookAll.m_Targets[0].target = NodeData.GetPosTransform(roleCount, roleCount - 1, true);
            
            int enemyCount = 3;
            if (BattleHelper.IsInBattle && BattleHelper.FightContent.CurWaveEnemies.Count > 3)
            {
                enemyCount = BattleHelper.FightContent.CurWaveEnemies.Count;
            }
            // Same rule for enemies. Example: 2 enemies still use GetPosTransform(3, 2, false).
            CameraData.TargetGroup_LookAll.m_Targets[1].target = NodeData.GetPosTransform(enemyCount, enemyCount - 1, false);

            AdjustCameraForHugeEnemy(CameraData.TargetGroup_LookAll);
        }
    }
    // 更新战斗节点镜头
    public virtual void UpdateBattleLookSelectRole()
    {
        if (CameraData != null && NodeData != null)
        {
            // 如果是自主控制时，使用对应的单位。否则按数组顺序膈间距
            if (BattleHelper.FightHero != null)
            {
                // With a fight hero, slot 0 tracks the hero's base transform with radius 0, and
                // the skill camera follows the hero's centre.
                CameraData.TargetGroup_LookControl.m_Targets[0].target = BattleHelper.FightHero.Trans_Base;
                CameraData.TargetGroup_LookControl.m_Targets[0].radius = 0;
                int enemyCount = 3;
                if (BattleHelper.IsInBattle && BattleHelper.FightContent.CurWaveEnemies.Count > 3)
                {
                    enemyCount = BattleHelper.FightContent.CurWaveEnemies.Count;
                }
                // Slot 1 takes index 0 of the enemy layout, sized by max(3, wave enemies) in
                // battle.
                CameraData.TargetGroup_LookControl.m_Targets[1].target = NodeData.GetPosTransform(enemyCount, 0, false);
                
                CameraData.LookSelectSkillRole.Follow = BattleHelper.FightHero.Trans_Center;
            }
            else
            {
                int roleCount = 3;
                if (BattleHelper.IsInBattle && BattleHelper.FightContent.Allies.Count > 3)
                {
                    roleCount = BattleHelper.FightContent.Allies.Count;
                }
                // Without a fight hero, slot 0 and the skill camera both use index 0 of the ally
                // layout; slot 0's radius is left unchanged here.
                CameraData.TargetGroup_LookControl.m_Targets[0].target = NodeData.GetPosTransform(roleCount, 0, true);
                int enemyCount = 3;
                if (BattleHelper.IsInBattle && BattleHelper.FightContent.CurWaveEnemies.Count > 3)
                {
                    enemyCount = BattleHelper.FightContent.CurWaveEnemies.Count;
                }
                CameraData.TargetGroup_LookControl.m_Targets[1].target = NodeData.GetPosTransform(enemyCount, 0, false);

                CameraData.LookSelectSkillRole.Follow = NodeData.GetPosTransform(roleCount, 0, true);
            }

            // Runs last, since it keeps only slots 0 and 1 and then adds tall enemies.
            AdjustCameraForHugeEnemy(CameraData.TargetGroup_LookControl);
        }
    }
    
    // 替换精准场景资源，需要保留相机，寻路节点的继承参数，AstarPath寻路组件等，光效批处理数据等
    public virtual async void ReaplacRoomMateRoot(string templateName)
    {
        // 加载地图场景物件
        string tarLoadPath = MODHelper.GetSceneTemplateavePath(templateName);
        // When the template file is missing, the method logs and returns before anything in the
        // room changes.
        if (!System.IO.File.Exists(tarLoadPath))
        {
            GameHelper.MyDebug("找不到目标场景模板文件\n" + tarLoadPath);
            return;
        }

        // 加载目标地图
        GameObject roomMap = await MODHelper.LoadSceneTemplate(tarLoadPath);
        // An early return here leaves the current room untouched.
        if (roomMap == null) { return; }
        RTESceneTemplateConfig templateConfig = roomMap.GetComponent<RTESceneTemplateConfig>();
        // Without a template config the method returns, and the current roots stay in place.
        if (templateConfig == null) { return; }

        // 清理掉原地图
        if (ArtRoot != null)
        {
            // The old roots are destroyed immediately, not at frame end, so the Find("Camera")
            // lookups below resolve to the new copy, not an old child with the same name.
            DestroyImmediate(ArtRoot.gameObject);
        }
        if (CameraRoot != null)
        {
            DestroyImmediate(CameraRoot.gameObject);
        }
        if (PathFind != null)
        {
            DestroyImmediate(PathFind.gameObject);
        }
        if (LightRoot != null)
        {
            DestroyImmediate(LightRoot.gameObject);
        }
        // 替换表现层
        Transform artRoot = templateConfig.ArtRoot;
        if (artRoot != null)
        {
            // Each root is copied under this room, its transform is reset, and its name is
            // restored (Instantiate appends "(Clone)"), before the template's original is
            // destroyed.
            GameObject newArtRootObj = CopyLoadObj(artRoot.gameObject, transform);
            GameHelper.RestTransform(newArtRootObj.transform, transform);
            newArtRootObj.transform.name = artRoot.name;
            DestroyImmediate(artRoot.gameObject);
            ArtRoot = newArtRootObj;
        }
        // 替换相机节点
        Transform cameraData = templateConfig.CameraRoot;
        if (cameraData != null)
        {
            GameObject newArtRootObj = CopyLoadObj(cameraData.gameObject, transform);
            GameHelper.RestTransform(newArtRootObj.transform, transform);
            newArtRootObj.transform.name = cameraData.name;
            DestroyImmediate(cameraData.gameObject);
            Transform tCam = newArtRootObj.transform.Find("Main Camera");
            if (tCam != null)
            {
                // CameraRoot is found by the name "Camera" under the room, so the copied camera
                // root must carry that name.
                CameraRoot = gameObject.transform.Find("Camera").gameObject;
                Cam = tCam.GetComponent<Camera>();
            }
        
            // 虚拟相机节点
            Transform vcamRoot = newArtRootObj.transform.Find("Camera/CM vcam");
            if (vcamRoot != null)
            {
                // FreshNode at the end resolves Cam and VirtualCam again from the room root.
                VirtualCam = vcamRoot.GetComponent<CinemachineVirtualCamera>();
            }
        }
        else // 如果模板中不存在相机节点，需要手动生成
        {
            // 复制相机节点
            Transform originCameraRoot = GameHelper.Alloc<Transform>("GameModule/Common/Prefabs/Camera");
            originCameraRoot.gameObject.name = "Camera";
            GameHelper.RestTransform(originCameraRoot, transform);
            Component cameraComponent = transform.Find("Camera/Main Camera");
            cameraComponent.GetComponent<UniversalAdditionalCameraData>().renderPostProcessing = true;
            cameraComponent.GetComponent<CinemachineBrain>().m_UpdateMethod = CinemachineBrain.UpdateMethod.LateUpdate;
        }
        // 替换环境节点
        Transform lightRoot = templateConfig.LightRoot;
        if (lightRoot != null)
        {
            // The source is deactivated before copying, so the clone is created inactive and its
            // components do not enable until it has been reparented, reset and renamed; it is
            // activated after that.
            lightRoot.gameObject.SetActive(false);
            GameObject newArtRootObj = CopyLoadObj(lightRoot.gameObject, transform);
            GameHelper.RestTransform(newArtRootObj.transform, transform);
            newArtRootObj.transform.name = lightRoot.name;
            DestroyImmediate(lightRoot.gameObject);
            newArtRootObj.gameObject.SetActive(true);
            LightRoot = newArtRootObj.GetComponent<MapRoomLightRoot>();
            if (LightRoot == null) LightRoot = newArtRootObj.AddComponent<MapRoomLightRoot>();
        }
        // 替换寻路节点
        Transform pathRoot = templateConfig.PathRoot;
        if (pathRoot != null)
        {
            // The template's AstarPath is removed before copying so the copy has none. A new one
            // is added after activation and filled from the same template file path.
            AstarPath oldPathFind = pathRoot.gameObject.GetComponent<AstarPath>();
            if (oldPathFind!= null)
            {
                DestroyImmediate(oldPathFind);
            }
            pathRoot.gameObject.SetActive(false);
            GameObject newPathRoot = CopyLoadObj(pathRoot.gameObject, transform);
            GameHelper.RestTransform(newPathRoot.transform, transform);
            newPathRoot.transform.name = pathRoot.name;
            DestroyImmediate(pathRoot.gameObject);
            newPathRoot.gameObject.SetActive(true);
            PathFind = newPathRoot.AddComponent<AstarPath>();
            MODHelper.LoadAstarPathData(PathFind, tarLoadPath);
        }
        // 替换数据节点（迷雾或房间属性）
        MODHelper.LoadRoomExtendComponents(gameObject);
        

        // 重新初始化节点（相机Targetgroup，位置节点）
        FreshNode();
        // FreshNode re-reads the fields from the new children, and FreshData rebuilds the tip root
        // and applies the culling layers to the new Cam.
        FreshData();

        // 隐藏场景，更新当前场景名
        templateConfig.gameObject.SetActive(false);
        // The name is recorded only on success, so an early return keeps the old name and a later
        // ActiveBranch call tries the load again.
        CurSceneTemplateName = templateName;
    }
    // 实例化
    public GameObject CopyLoadObj(GameObject copyObj,Transform parentObj)
    {
        // Callers reset the clone's transform with GameHelper.RestTransform right after this call.
        return Instantiate(copyObj, parentObj);
    }
}
