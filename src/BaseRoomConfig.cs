/*
 * Serialized room configuration that the editor and the runtime use to build and fill a room.
 * Subclasses override CreateEntity to attach their own room entity. They also override
 * FreshEditorScene to choose a set of EEditorNodeType flags. GenerateEditorNode then creates any
 * missing standard child nodes under the room root, stores them in the MOD_Data_Room fields, and
 * removes a BattleRoot child when that flag is absent. GetBattleSceneKey picks the battle scene
 * for a unit: it uses the Battlefield trigger, and falls back to the older DefaultBattleScene and
 * OverrideBattleScenes fields only when Battlefield is null.
 */
using Cinemachine;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine.Rendering.Universal;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The Odin expression keeps this object's inspector foldout expanded each time its state updates.
/// </summary>
[OnStateUpdate("@$property.State.Expanded = true")]
public class BaseRoomConfig : MOD_ES3Data
{
    /// <summary>
    /// Bit flags, so a subclass can request several editor nodes at once by OR-ing them;
    /// GenerateEditorNode tests each one with HasFlag.
    /// </summary>
    [Flags]
    public enum EEditorNodeType
    {
        None = 0,
        /// <summary>
        /// 一般相机
        /// </summary>
        NormalCamera = 1 << 1,
        /// <summary>
        /// 战斗相机
        /// </summary>
        BattleCamera = 1 << 2,
        /// <summary>
        /// 美术节点
        /// </summary>
        ArtRoot = 1 << 3,
        DesignRoot = 1 << 4,
        /// <summary>
        /// 战斗节点
        /// </summary>
        BattleNode = 1 << 5,
        /// <summary>
        /// 灯光节点
        /// </summary>
        LightRoot = 1 << 6,
        /// <summary>
        /// 寻路节点
        /// </summary>
        PathFindRoot = 1 << 7,
        /// <summary>
        /// 战斗节点
        /// </summary>
        BattleRoot = 1 << 8,
        /// <summary>
        /// 动画控制
        /// </summary>
        Animator = 1 << 9,
        TME_Root = 1 << 10
    }

    [TabGroup("基础")]
    [LabelText("所属模组")]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.ModuleKeys")]
    public string ModuleKey;
    [TabGroup("基础")]
    [LabelText("房间标识")]
    public string RoomKey;
    [TabGroup("基础")]
    [LabelText("房间名字-多语言")]
    [ShowIf("@!(this is BattleRoomConfig)")]
    public LocalizationKeyData Localization_RoomName = new LocalizationKeyData();
    [LabelText("开启地图传送")]
    public bool IsActiveTransferMap = false;

    [TabGroup("背景音乐")]
    public AudioTrigger Auido = new AudioTrigger();

    /// <summary>
    /// The inspector shows this only for ExploreRoomConfig, yet every room gets an instance and
    /// GetBattleSceneKey reads it for all subclasses.
    /// </summary>
    [TabGroup("战场")]
    [ShowIf("@this is ExploreRoomConfig")]
    public BattlefieldTrigger Battlefield = new BattlefieldTrigger();

    [HideInInspector]
    public List<string> NodeKeys = new List<string>();
    [HideInInspector]
    public List<string> NpcKeys = new List<string>();
    [HideInInspector]
    public List<string> DoorKeys = new List<string>();
    [HideInInspector]
    public List<string> WayKeys = new List<string>();
    [HideInInspector]
    public List<string> PerformaceStatusKeys = new List<string>();

    /// <summary>
    /// Hidden legacy fallback, read only by Obsolete_GetBattleSceneKey when Battlefield is null.
    /// </summary>
    [HideInInspector]
    [TabGroup("基础配置")]
    [LabelText("默认战斗场景")]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.BattleScenes")]
    public string DefaultBattleScene;


    [HideInInspector]
    [TabGroup("基础配置")]
    [LabelText("触发战斗场景")]
    public List<BattleSceneTrigger> OverrideBattleScenes = new List<BattleSceneTrigger>();



    /// <summary>
    /// 创建Entity
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public virtual async Task CreateEntity(GameObject obj, UnityAction<MOD_Entity_BaseRoom> callback)
    {

    }

    /// <summary>
    /// 刷新编辑器场景
    /// </summary>
    public virtual void FreshEditorScene(MOD_Data_Room root)
    {
    }
    /// <summary>
    /// Builds or reuses the standard child nodes of root named by the flags in type, and stores
    /// each in its matching root field. The branches run in the order written, and that order
    /// matters: BattleNode reads root.DesignRoot, so it needs the DesignRoot flag in the same call
    /// or a DesignRoot assigned earlier. Existing nodes are kept as they are. Setup such as camera
    /// settings, design branches and the light atmosphere runs only on nodes created here.
    /// </summary>
    public void GenerateEditorNode(MOD_Data_Room root, EEditorNodeType type)
    {
        // The delegate is invoked synchronously with null at the end of the method, so the whole
        // body runs during this call.
        System.Action<MOD_Entity_BaseRoom> action = (instance) =>
        {
            // NormalCamera and BattleCamera share the child name "Camera". Whichever branch
            // creates it first wins, and a later call never swaps an existing camera for the other
            // prefab.
            if (type.HasFlag(EEditorNodeType.NormalCamera))
            {
                var cameraRoot = root.transform.Find("Camera");
                if (cameraRoot == null)
                {
                    cameraRoot = GameHelper.Alloc<Transform>("GameModule/Common/Prefabs/Camera");
                    cameraRoot.gameObject.name = "Camera";
                    GameHelper.RestTransform(cameraRoot, root.transform);
                    // This path lookup relies on the RestTransform call just before it having
                    // placed the new node under root with the name "Camera".
                    Transform mainCameraTr = root.transform.Find("Camera/Main Camera");
                    mainCameraTr.GetComponent<UniversalAdditionalCameraData>().renderPostProcessing = true;
                    mainCameraTr.GetComponent<CinemachineBrain>().m_UpdateMethod = CinemachineBrain.UpdateMethod.LateUpdate;
                }
                root.CameraRoot = cameraRoot.gameObject;
            }
            if (type.HasFlag(EEditorNodeType.BattleCamera))
            {
                var cameraRoot = root.transform.Find("Camera");
                if (cameraRoot == null)
                {
                    cameraRoot = GameHelper.Alloc<Transform>("GameModule/Common/Prefabs/BattleCamera");
                    cameraRoot.gameObject.name = "Camera";
                    GameHelper.RestTransform(cameraRoot, root.transform);
                    Transform mainCameraTr = root.transform.Find("Camera/Main Camera");
                    mainCameraTr.GetComponent<UniversalAdditionalCameraData>().renderPostProcessing = true;
                    mainCameraTr.GetComponent<CinemachineBrain>().m_UpdateMethod = CinemachineBrain.UpdateMethod.LateUpdate;
                }
                root.CameraRoot = cameraRoot.gameObject;
            }
            if (type.HasFlag(EEditorNodeType.ArtRoot))
            {
                //美术资源根节点
                var artRoot = root.transform.Find("ArtRoot");
                if (artRoot == null)
                {
                    artRoot = new GameObject("ArtRoot").transform;
                    GameHelper.RestTransform(artRoot, root.transform);
                }
                // Runs on both existing and new ArtRoot nodes, so any CompositeShadowCaster2D on
                // it is removed on every refresh.
                if (artRoot.GetComponent<CompositeShadowCaster2D>() != null)
                {
                    GameObject.DestroyImmediate(artRoot.GetComponent<CompositeShadowCaster2D>());
                }
                root.ArtRoot = artRoot.gameObject;
            }
            if (type.HasFlag(EEditorNodeType.DesignRoot))
            {
                var designRoot = root.transform.Find("DesignRoot");
                if (designRoot == null)
                {
                    designRoot = new GameObject("DesignRoot").transform;
                    GameHelper.RestTransform(designRoot, root.transform);
                    var designRootInfo = designRoot.gameObject.GetComponent<MapRoomDesignRoot>();
                    if (designRootInfo == null) designRootInfo = designRoot.gameObject.AddComponent<MapRoomDesignRoot>();
                    // Seeds one branch, Branch01, plus a shared Common node, so a new design root
                    // starts with a usable layout; a non-empty list is left alone.
                    if (designRootInfo.BranchDatas.Count == 0)
                    {
                        var obj_node = new GameObject("Branch01");
                        var obj_common = new GameObject("Common");
                        designRootInfo.BranchDatas = new List<DesignRooBranchData> { new DesignRooBranchData { Node = obj_node.transform } };

                        designRootInfo.Common = obj_common.transform;


                        GameHelper.RestTransform(obj_common.transform, designRoot);
                        GameHelper.RestTransform(obj_node.transform, designRoot);
                    }
                }
                root.DesignRoot = designRoot.gameObject;

            }
            // Adds a BattleNode prefab under the design root only when none exists there, inactive
            // ones included; root.DesignRoot must be non-null by this point.
            if (type.HasFlag(EEditorNodeType.BattleNode))
            {
                //战斗节点
                if (root.DesignRoot.GetComponentInChildren<BattleRoomNodeData>(true) == null)
                {
                    var battleNode = GameHelper.Alloc<Transform>("GameModule/Common/Prefabs/BattleNode");

                    GameHelper.RestTransform(battleNode, root.DesignRoot.transform);
                }
            }
            if (type.HasFlag(EEditorNodeType.LightRoot))
            {
                var goLightRoot = root.transform.Find("LightRoot");
                if (goLightRoot == null)
                {
                    goLightRoot = new GameObject("LightRoot").transform;
                    GameHelper.RestTransform(goLightRoot, root.transform);
                    var lightRootInfo = goLightRoot.gameObject.GetComponent<MapRoomLightRoot>();
                    if (lightRootInfo == null) lightRootInfo = goLightRoot.gameObject.AddComponent<MapRoomLightRoot>();
                    // Only a fresh light root gets its default branch. The Atmosphere node is
                    // reused if found, otherwise loaded from the prefab, and is registered under
                    // branch id 0.
                    if (lightRootInfo.Branchs.Count == 0)
                    {
                        var goAtmosphere = root.transform.Find("LightRoot/Atmosphere");
                        if(goAtmosphere == null)
                        {
                            goAtmosphere = GameHelper.Alloc<Transform>("GameModule/Common/Prefabs/Atmosphere");
                        }
                        GameHelper.RestTransform(goAtmosphere, goLightRoot.transform);
                        lightRootInfo.Branchs.Add(new ArtRoomBranchData { UseBranchIds = new List<int> { 0 }, Node = goAtmosphere });
                    }
                }
                root.LightRoot = goLightRoot.gameObject;
            }

            if (type.HasFlag(EEditorNodeType.PathFindRoot))
            {
                //寻路
                var pathfind = root.transform.Find("PathFindRoot");
                if (pathfind == null)
                {
                    pathfind = GameHelper.Alloc<Transform>("GameModule/Common/Prefabs/PathFindRoot");
                    GameHelper.RestTransform(pathfind, root.transform);

                    ////寻路最大吸附距离
                    var path = pathfind.GetComponent<AstarPath>();
                    path.maxNearestNodeDistance = 0.2f;


                }
                root.PathRoot = pathfind.gameObject;
            }
            // Unlike the other flags, leaving out BattleRoot is destructive: the else branch
            // deletes any existing BattleRoot child at once. Every FreshEditorScene mask without
            // this flag therefore strips it from the room.
            if (type.HasFlag(EEditorNodeType.BattleRoot))
            {
                var battleRoot = root.transform.Find("BattleRoot");
                if (battleRoot == null)
                {
                    // The Common node, Branch01 with its BattleNode prefab, and the
                    // MapRoomDesignRoot that points at both are all set up before the new
                    // BattleRoot itself is attached under root at the end.
                    battleRoot = new GameObject("BattleRoot").transform;

                    //公共节点
                    var battleCommon = new GameObject("Common");
                    GameHelper.RestTransform(battleCommon.transform, battleRoot);

                    //分支节点
                    var battleBranch01 = new GameObject("Branch01");
                    GameHelper.RestTransform(battleBranch01.transform, battleRoot);

                    var battleNode = GameHelper.Alloc<Transform>("GameModule/Common/Prefabs/BattleNode");
                    GameHelper.RestTransform(battleNode, battleBranch01.transform);

                    var battleRootInfo = battleRoot.gameObject.AddComponent<MapRoomDesignRoot>();
                    battleRootInfo.Common = battleCommon.transform;
                    battleRootInfo.Branchs = new List<Transform>();
                    battleRootInfo.Branchs.Add(battleBranch01.transform);

                    GameHelper.RestTransform(battleRoot, root.transform);
                }
                root.BattleRoot = battleRoot.gameObject;
            }
            else
            {
                Transform battleRoot = root.transform.Find("BattleRoot");
                if (battleRoot != null)
                {
                    GameObject.DestroyImmediate(battleRoot.gameObject);
                }
            }
            if (type.HasFlag(EEditorNodeType.Animator))
            {
                // Every Animator under root, inactive ones included, gets an EasySave_Animator if
                // it lacks one. Save is then called on each component on every refresh, whether it
                // was just added or already there.
                var aList = root.transform.GetComponentsInChildren<Animator>(true);
                for (int i = 0; i < aList.Length; i++)
                {
                    var save = aList[i].transform.GetComponent<EasySave_Animator>();
                    if (save == null)
                    {
                        save = aList[i].gameObject.AddComponent<EasySave_Animator>();
                        save.Save();
                    }
                    else
                    {
                        save.Save();
                    }
                }
            }
        };

        action?.Invoke(null);
    }


    /// <summary>
    /// Returns the first override scene whose checks all pass for element, else the default scene,
    /// else an empty string. Battlefield starts non-null, so the legacy path runs only after the
    /// field has been set to null.
    /// </summary>
    public string GetBattleSceneKey(MOD_Entity_BaseUnit element)
    {
        if(this.Battlefield != null)
        {
            string result = "";
            // Example with overrides A (a check fails), B (no checks, empty scene) and C (all
            // checks pass, scene "X"): A fails, B passes but has no scene so the loop goes on, and
            // C yields "X".
            if (Battlefield.OverrideBattleScenes != null && Battlefield.OverrideBattleScenes.Count > 0)
            {
                for (int i = 0; i < Battlefield.OverrideBattleScenes.Count; i++)
                {
                    var one = Battlefield.OverrideBattleScenes[i];
                    bool isCheckReach = true;
                    // An entry with a null or empty check list counts as passing.
                    if (one.ConfigChecks != null && one.ConfigChecks.Count > 0)
                    {
                        for (int j = 0; j < one.ConfigChecks.Count; j++)
                        {
                            if (one.ConfigChecks[j].IsReach(element) == false)
                            {
                                isCheckReach = false;
                                break;
                            }
                        }
                    }
                    if (isCheckReach == true)
                    {
                        if (!string.IsNullOrEmpty(one.OverrideBattleScene))
                        {
                            result = one.OverrideBattleScene;
                            break;
                        }
                    }
                }
            }

            // The default applies when no entry matched and also when the list is null or empty;
            // if the default is empty too, the empty string is returned.
            if (string.IsNullOrEmpty(result))
            {
                if (!string.IsNullOrEmpty(Battlefield.DefaultBattleScene))
                {
                    result = Battlefield.DefaultBattleScene;
                }
            }

            return result;
        }
        else
        {
            return Obsolete_GetBattleSceneKey(element);
        }

    }


    /// <summary>
    /// Same first-match-then-default rule as GetBattleSceneKey, but over this config's own
    /// OverrideBattleScenes, using each entry's Checks, and DefaultBattleScene.
    /// </summary>
    public string Obsolete_GetBattleSceneKey(MOD_Entity_BaseUnit element)
    {
        string result = "";
        if (OverrideBattleScenes != null && OverrideBattleScenes.Count > 0)
        {
            for (int i = 0; i < OverrideBattleScenes.Count; i++)
            {
                var one = OverrideBattleScenes[i];
                bool isCheckReach = true;
                if (one.Checks != null && one.Checks.Count > 0)
                {
                    for (int j = 0; j < one.Checks.Count; j++)
                    {
                        if (one.Checks[j].IsReach(element) == false)
                        {
                            isCheckReach = false;
                            break;
                        }
                    }
                }
                if (isCheckReach == true)
                {
                    if (!string.IsNullOrEmpty(one.OverrideBattleScene))
                    {
                        result = one.OverrideBattleScene;
                        break;
                    }
                }
            }
        }
        if (string.IsNullOrEmpty(result))
        {
            if (!string.IsNullOrEmpty(DefaultBattleScene))
            {
                result = DefaultBattleScene;
            }
        }
        return result;
    }
}
