/*
 * A Unity component, running in edit mode as well, that stands for one editable room. It binds a
 * BaseRoomConfig to the room's child roots (design, art, light, path, battle, camera) and stores
 * them with Easy Save 3 in one file whose path comes from the module and room keys. Loading goes
 * through MODHelper.LoadRoom and, outside the manager's Run state, attaches Battlehub
 * ExposeToEditor components to the hierarchy. Saving first cleans the hierarchy and rebuilds the
 * config's key lists, then picks a text-style or explore-style writer by the config's concrete
 * type. The ESaveType flags choose which parts get written, and CurrentSaveOrLoadType holds the
 * mask the parameterless Save uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering.Universal;

[ExecuteInEditMode]
public class MOD_Data_Room : MOD_MonoBehaviour
{
    /// <summary>
    /// A bit mask, one bit per storable part, so parts combine with |. All is 63 (bits 0 to 5). For
    /// example, Design|Art is 2|4 = 6, and HasFlag(Design) on 6 is true while HasFlag(Light) is
    /// false.
    /// </summary>
    [Flags]
    public enum ESaveType
    {
        None =0,
        Room = 1 << 0,
        Design = 1 << 1,
        Art = 1 << 2,
        Light = 1 << 3,
        PathFind = 1 << 4,
        BattleRoot = 1 << 5,
        All = Room|Design|Art|Light|PathFind|BattleRoot,
    }

    /// <summary>
    /// The config's ModuleKey and RoomKey decide SavePath. Its runtime type decides which save
    /// branch runs, and it is itself written under the "Room" key.
    /// </summary>
    public BaseRoomConfig Config;
    /// <summary>
    /// The root references are hidden and kept out of ES3 serialization of this component. The
    /// hierarchy under each root is written separately under its own key ("Design", "Art", "Light",
    /// and so on).
    /// </summary>
    [HideInInspector]
    [ES3NonSerializable] public GameObject DesignRoot;
    [HideInInspector]
    [ES3NonSerializable] public GameObject CameraRoot;
    [HideInInspector]
    [ES3NonSerializable] public GameObject ArtRoot;
    [HideInInspector]
    [ES3NonSerializable] public GameObject LightRoot;
    [HideInInspector]
    [ES3NonSerializable] public GameObject PathRoot;
    [HideInInspector]
    [ES3NonSerializable] public GameObject BattleRoot;


    public string SavePath
    {
        get
        {
           // Recomputed on every access, so changing Config's keys, or replacing Config as
           // EditorFreshLoad does, sends later reads and writes to a different file.
           return MODHelper.GetRoomSavePath(MODHelper.GetCurrentModeCreatorPath(), Config.ModuleKey, Config.RoomKey);
        }
    }

    /// <summary>
    /// Shown only in the built-in creator mode. Save also calls this, so the config's node, NPC,
    /// way, door and performance key lists are rebuilt right before they are serialized.
    /// </summary>
    [Sirenix.OdinInspector.ShowIf("@CreatorHelper.CreatorMode == ECreatorMode.BuiltIn",true)]
    [Sirenix.OdinInspector.Button("刷新场景")]
    public void FreshScene()
    {
        Config.FreshEditorScene(this);
        FreshRoomNodeKeys();
    }

    [Sirenix.OdinInspector.Button("读取")]
    public void Load()
    {
         // Uses the keys already on Config. The overload below takes explicit keys.
         Load(Config.ModuleKey,Config.RoomKey);
    }

    /// <summary>
    /// Resets the mask to All, so a following parameterless Save writes every part. Runtime-editor
    /// components are added only after the awaited load and only when a CreatorProjectManager
    /// exists and is not in Run state; with no manager nothing is added. As an async void method it
    /// cannot be awaited, so callers regain control at the first await.
    /// </summary>
    public async void Load(string moduleKey, string roomKey)
    {
        CurrentSaveOrLoadType = ESaveType.All;
        string path = MODHelper.GetRoomSavePath(MODHelper.GetCurrentModeCreatorPath(), moduleKey, roomKey);
        await MODHelper.LoadRoom(moduleKey, roomKey,path, this);
        if(MonoSingleton<CreatorProjectManager>.HasInstance && MonoSingleton<CreatorProjectManager>.Instance.RuntimeState != CreatorProjectManager.ERuntimeState.Run)
        {
            CreateRTEComponent();
        }
    }

    /// <summary>
    /// The path is computed from the current Config's keys before Config is replaced by the stored
    /// "Room" entry. Both entries are therefore read from the same file.
    /// </summary>
    public async void EditorFreshLoad()
    {
        CurrentSaveOrLoadType = ESaveType.All;
        string path = MODHelper.GetRoomSavePath(MODHelper.GetCurrentModeCreatorPath(), Config.ModuleKey, Config.RoomKey);
        GameObject designGo = null;
        Transform tarTrans = null;
        Config = GameHelper.ESLoad<BaseRoomConfig>("Room", path);
        // The existing DesignRoot child is destroyed before the stored one is loaded. If the
        // stored "Design" is missing, the room is left with no design hierarchy, and only the
        // error is logged.
        tarTrans = transform.Find("DesignRoot");
        if (tarTrans != null)
        {
            DestroyImmediate(tarTrans.gameObject,true);
        }
        designGo = GameHelper.ESLoad<GameObject>("Design", path);
        if (designGo == null)
        {
            Debug.LogError(Config.ModuleKey + "的" + Config.RoomKey + "Design为空");
        }
        else
        {
            GameHelper.RestTransform(designGo.transform, this.transform);
        }
    }

    /// <summary>
    /// Pairs with OnRTESaveEnd around a runtime-editor scene save. The RTSLIgnore keeps this object
    /// out of that save, and the separate RoomAutoLoad object carries the module and room keys so
    /// the room can be loaded again from them.
    /// </summary>
    public void OnRTESaveStart()
    {
        _cacheIgnore = transform.GetComponent<Battlehub.RTSL.RTSLIgnore>();
        if (_cacheIgnore == null)
        {
            _cacheIgnore = transform.gameObject.AddComponent<Battlehub.RTSL.RTSLIgnore>();
        }
        _cacheAutoLoadObj = new GameObject("RoomAutoLoad");
        _cacheAutoLoadObj.AddComponent<Battlehub.RTCommon.ExposeToEditor>();
        RTE_AutoLoad auto = _cacheAutoLoadObj.AddComponent<RTE_AutoLoad>();
        auto.ModuleKey = Config.ModuleKey;
        auto.RoomKey = Config.RoomKey;

    }

    /// <summary>
    /// Cached between OnRTESaveStart and OnRTESaveEnd. OnRTESaveEnd destroys whatever is held here,
    /// including an RTSLIgnore that was already on the object before Start ran.
    /// </summary>
    Battlehub.RTSL.RTSLIgnore _cacheIgnore;
    GameObject _cacheAutoLoadObj;

    public void OnRTESaveEnd()
    {
        if (_cacheIgnore != null)
        {
            DestroyImmediate(_cacheIgnore);
        }
        if(_cacheAutoLoadObj != null)
        {
            DestroyImmediate(_cacheAutoLoadObj);
        }
    }

    [Sirenix.OdinInspector.Button("保存")]
    public async void Save()
    {
        // Two guards abort with an error: an inactive room, and a scene holding more than one
        // MOD_Data_Room. Both return before IsBusy is touched.
        if (!this.gameObject.activeInHierarchy)
        {
            Debug.LogError("房间异常" + gameObject.name + "，未激活状态不进行保存");
            return;
        }
        if (FindObjectsOfType<MOD_Data_Room>().Length > 1)
        {
            Debug.LogError("场景异常" + gameObject.name + "，存在多个房间不进行保存,需要手动保存正确的房间");
            return;
        }
        //开始遮罩
        CreatorHelper.IsBusy = true;
        // The finally block clears IsBusy even when the save or ImportAsset throws. The
        // battle-scene refresh after it only runs if that block completes normally.
        try
        {
            // Writes the parts selected by CurrentSaveOrLoadType, which Load and EditorFreshLoad
            // set to All. The file is then imported so the editor sees the new data before the
            // module's room list is refreshed.
            Save(CurrentSaveOrLoadType);

            await CreatorHelper.ImportAsset(SavePath);
            CreatorHelper.ShowTip("保存成功");
            CreatorHelper.ModuleEditorInfo.ModuleKey = Config.ModuleKey;
            CreatorHelper.ModuleEditorInfo.ManualFreshRoom();
        }
        finally
        {
            //关闭遮罩
            CreatorHelper.IsBusy = false;
        }

        // The battle refresh needs a BattleRoomConfig with a non-empty RoomKey. The current room
        // key is cleared before FreshBattleRoomChange is awaited.
        if (MonoSingleton<CreatorProjectManager>.HasInstance && MonoSingleton<CreatorProjectManager>.Instance.IsSetBattleScene())
        {
            var battleCfg = Config as BattleRoomConfig;
            if(battleCfg == null || string.IsNullOrEmpty(battleCfg.RoomKey))
            {
                return;
            }
            MonoSingleton<CreatorProjectManager>.Instance.SetCurRoomKey(string.Empty);
            await MonoSingleton<CreatorProjectManager>.Instance.FreshBattleRoomChange();
        }

    }

    public void Save(ESaveType type)
    {
        // Includes inactive children. Destroying a marked object also destroys its marked
        // descendants, whose entries then compare equal to null, so the null check below skips
        // them.
        var coms = gameObject.GetComponentsInChildren<Battlehub.RTCommon.ExposeToEditor>(true).ToList() ;
        //删除所有删除标记的物体
        for (int i = coms.Count - 1; i >= 0; i--)
        {
            if(coms[i] != null && coms[i].MarkAsDestroyed)
            {
                DestroyImmediate(coms[i].gameObject);
            }
        }
        //删除所有实体脚本
        DeleteAllEntityScript();

        //删除存档管理器重新创建
        GameObject esmgo = GameObject.Find("Easy Save 3 Manager");
        // The manager is recreated with a fresh ES3ReferenceMgr only if one already existed. When
        // none is found, none is created.
        if (esmgo != null)
        {
            DestroyImmediate(esmgo);
            esmgo = new GameObject("Easy Save 3 Manager");
            esmgo.AddComponent<ES3ReferenceMgr>();
        }
        FreshScene();

        CheckAndCreatTagBaseKey();

        // Exact type comparison: a subclass of these three configs takes the explore branch, not
        // the text branch.
        if (Config.GetType() == typeof(TextRoomConfig) || Config.GetType() == typeof(MeshRoomConfig) || Config.GetType() == typeof(MapRoomConfig))
        {
            _SaveTextRoom(type);
        }
        else
        {
            _SaveExplorRoom(type);
        }
    }

    /// <summary>
    /// Fills in any empty _baseKey on tag configs before saving. Duplicate keys are detected only
    /// within one unit's own tag list, and they are logged, not removed.
    /// </summary>
    public void CheckAndCreatTagBaseKey()
    {
        if (this.DesignRoot == null)
        {
            return;
        }
        var baseUnits = this.DesignRoot.GetComponentsInChildren<MOD_Data_BaseUnit>(true);
        foreach (var item in baseUnits)
        {
            if (item == null)
            {
                continue;
            }
            // Units without event data, without tags, or with an empty tag list are skipped.
            if (item.EventData == null || item.EventData.Tags == null || item.EventData.Tags.Tags == null || item.EventData.Tags.Tags.Count <= 0)
            {
                continue;
            }
            List<string> baseKeys = new List<string>();
            var tags = item.EventData.Tags.Tags;
            for (int i = 0; i < tags.Count; i++)
            {
                var tag = tags[i];
                if (tag == null || tag.Config == null)
                {
                    continue;
                }
                var tagConfig = tag.Config;
                if (string.IsNullOrEmpty(tagConfig._baseKey))
                {
                    Debug.Log(item.gameObject.name + "刷新BaseKey");
                    tagConfig.UpdateBaseKey();
                }
                if (baseKeys.Contains(tagConfig._baseKey))
                {
                    Debug.Log("节点出现重复Hash值: " + item.gameObject.name);
                }
                else
                {
                    baseKeys.Add(tagConfig._baseKey);
                }
            }
        }
    }

    /// <summary>
    /// Visits every descendant Transform, including inactive and nested ones, except this one. A
    /// node with a MOD_MonoBehaviour sets itself up. Any other node gets its ExposeToEditor removed
    /// and added again, so it ends up with exactly one fresh component.
    /// </summary>
    public override void CreateRTEComponent()
    {
        base.CreateRTEComponent();
        var coms = gameObject.GetComponentsInChildren<Transform>(true).ToList();
        coms.Remove(this.transform);
        for (int i = 0; i < coms.Count; i++)
        {
            var item = coms[i].GetComponent<MOD_MonoBehaviour>();
            if (item != null)
            {
                item.CreateRTEComponent();
            }
            else
            {
                var ee = coms[i].GetComponent<Battlehub.RTCommon.ExposeToEditor>();
                if (ee != null)
                {
                   DestroyImmediate(ee);
                }
                coms[i].gameObject.AddComponent<Battlehub.RTCommon.ExposeToEditor>();
            }
        }
    }

    /// <summary>
    /// Like CreateRTEComponent, but only the ArtRoot, DesignRoot and LightRoot subtrees are
    /// visited, found by child name rather than through the fields. Each root itself is included.
    /// </summary>
    public void BattleSceneCreateRTEComponent()
    {
        base.CreateRTEComponent();

        List<Transform> tempTrans = new List<Transform>();

        var artRoot = transform.Find("ArtRoot");
        if (artRoot != null)
        {
            var artTrans = artRoot.GetComponentsInChildren<Transform>(true).ToList();
            tempTrans.AddRange(artTrans);
        }
        var designRoot = transform.Find("DesignRoot");
        if (designRoot != null)
        {
            var desginTrans = designRoot.GetComponentsInChildren<Transform>(true).ToList();
            tempTrans.AddRange(desginTrans);
        }
        var lightRoot = transform.Find("LightRoot");
        if (lightRoot != null)
        {
            var lightTrans = lightRoot.GetComponentsInChildren<Transform>(true).ToList();
            tempTrans.AddRange(lightTrans);
        }
        for (int i = 0; i < tempTrans.Count; i++)
        {
            var item = tempTrans[i].GetComponent<MOD_MonoBehaviour>();
            if (item != null)
            {
                item.CreateRTEComponent();
            }
            else
            {
                var ee = tempTrans[i].GetComponent<Battlehub.RTCommon.ExposeToEditor>();
                if (ee != null)
                {
                    DestroyImmediate(ee);
                }
                tempTrans[i].gameObject.AddComponent<Battlehub.RTCommon.ExposeToEditor>();
            }
        }

        // Fixed hero and enemy slot nodes under BattleNode lose their ExposeToEditor after it was
        // just added above. Children are handled before their parents, and paths that do not exist
        // are skipped.
        var aseditorPR = transform.Find("DesignRoot/BattleNode");
        if (aseditorPR != null)
        {
            RemoveExposeToEditor(aseditorPR, "Hero/One/Node_0");
            RemoveExposeToEditor(aseditorPR, "Hero/One");

            RemoveExposeToEditor(aseditorPR, "Hero/Two/Node_0");
            RemoveExposeToEditor(aseditorPR, "Hero/Two/Node_1");
            RemoveExposeToEditor(aseditorPR, "Hero/Two");


            RemoveExposeToEditor(aseditorPR, "Enemy/One/Node_0");
            RemoveExposeToEditor(aseditorPR, "Enemy/One");

            RemoveExposeToEditor(aseditorPR, "Enemy/Two/Node_0");
            RemoveExposeToEditor(aseditorPR, "Enemy/Two/Node_1");
            RemoveExposeToEditor(aseditorPR, "Enemy/Two");
        }


        // This scan covers the whole room, not just the three roots. A renderer or light that
        // already has the helper component is left alone, so running this again adds no
        // duplicates.
        var sprRenderList = transform.GetComponentsInChildren<SpriteRenderer>(true);
        foreach (var item in sprRenderList)
        {
            if (item == null)
            {
                continue;
            }
            if (item.GetComponent<CustomSpriteRenderEditor>() != null)
            {
                continue;
            }
            var _cus = item.gameObject.AddComponent<CustomSpriteRenderEditor>();
            _cus.LoadSceneInit();
        }

        var light2DList = transform.GetComponentsInChildren<UnityEngine.Rendering.Universal.Light2D>(true);
        foreach (var item in light2DList)
        {
            if (item == null)
            {
                continue;
            }
            if (item.GetComponent<CustomLight2D>() != null)
            {
                continue;
            }
            var _cus =  item.gameObject.AddComponent<CustomLight2D>();
            _cus.LoadSceneInit();
        }

    }

    /// <summary>
    /// A missing parent, a missing path or a missing component each end silently.
    /// </summary>
    private void RemoveExposeToEditor(Transform parentTrs, string findPath)
    {
        if (parentTrs == null)
        {
            return;
        }

        var TarTrs = parentTrs.Find(findPath);
        if (TarTrs == null)
        {
            return;
        }
        var _point = TarTrs.GetComponent<Battlehub.RTCommon.ExposeToEditor>();
        if (_point != null)
        {
            DestroyImmediate(_point);
        }
        
    }

    /// <summary>
    /// CameraRoot falls back to a child named "Camera". Any missing prerequisite logs a message and
    /// returns without changing the camera.
    /// </summary>
    public void EditorFirstSetBattleCamera()
    {

        if (CameraRoot == null)
        {
            var camaa = transform.Find("Camera");
            if (camaa == null)
            {
                Debug.Log("不存在相机节点，无法进行相机设置");
                return;
            }
            this.CameraRoot = camaa.gameObject;
        }
        var camData = CameraRoot.GetComponent<BattleCameraNodeData>();
        if (camData == null)
        {
            Debug.Log("相机节点不存在战斗相机设置脚本，无法设置");
            return;
        }
        var designTrans = transform.Find("DesignRoot/BattleNode");
        if (designTrans == null)
        {
            Debug.Log("不存在战斗节点，无法进行相机设置");
            return;
        }
        var nodeData = designTrans.GetComponent<BattleRoomNodeData>();
        if (nodeData == null)
        {
            Debug.Log("不存在站位设置，无法进行相机设置");
            return;
        }

        Transform leftTrs = null;
       
        // The first slot of the first three-role hero set becomes the left bound and that of the
        // first three-role enemy set becomes the right bound. Without a three-role set on both
        // sides, nothing is set.
        for (int i = 0; i < nodeData.HeroPosDatas.Count; i++)
        {
            var _posData = nodeData.HeroPosDatas[i];
            if (_posData.Type == BattleRoomNodeData.ERoleCount.Three)
            {
                leftTrs = _posData.PosNodes[0];
                break;
            }
        }

        Transform rightTrs = null;
        
        for (int i = 0; i < nodeData.EnemyPosDatas.Count; i++)
        {
            var _posData = nodeData.EnemyPosDatas[i];
            if (_posData.Type == BattleRoomNodeData.ERoleCount.Three)
            {
                rightTrs = _posData.PosNodes[0];
                break;
            }
        }
        if (leftTrs == null || rightTrs == null)
        {
            Debug.Log("站位节点为空,无法进行相机设置");
            return;
        }

        camData.EditorSetCameraPrew(leftTrs, rightTrs);
    }

    /// <summary>
    /// DesignRoot is resolved by child name when the field is empty. Without it the lists keep
    /// their old contents.
    /// </summary>
    public void FreshRoomNodeKeys()
    {
        if(this.DesignRoot == null)
        {
            var designTrs = transform.Find("DesignRoot");
            if(designTrs != null)
            {
                this.DesignRoot = designTrs.gameObject;
            }
            else
            {
                return;
            }
        }
        // Each list is rebuilt from scratch in hierarchy order, inactive objects included.
        // NodeKeys leaves out NPCs, which get their own list, and needs both Key and GetKey() to
        // be non-empty; the other lists need only GetKey().
        this.Config.NodeKeys = this.DesignRoot.GetComponentsInChildren<MOD_Data_BaseUnit>(true).Where(o => !(o is MOD_Data_Npc) && !string.IsNullOrEmpty(o.Key) && !string.IsNullOrEmpty(o.GetKey())).Select(o => o.GetKey()).ToList();
        this.Config.NpcKeys = this.DesignRoot.GetComponentsInChildren<MOD_Data_Npc>(true).Where(o => !string.IsNullOrEmpty(o.GetKey())).Select(o => o.GetKey()).ToList();
        this.Config.WayKeys = this.DesignRoot.GetComponentsInChildren<MOD_Extend_Way>(true).Where(o => !string.IsNullOrEmpty(o.GetKey())).Select(o => o.GetKey()).ToList();
        this.Config.DoorKeys = this.DesignRoot.GetComponentsInChildren<MOD_Data_Door>(true).Where(o => !string.IsNullOrEmpty(o.GetKey())).Select(o => o.GetKey()).ToList();
        this.Config.PerformaceStatusKeys = this.DesignRoot.GetComponentsInChildren<MOD_Extend_Performance>(true).Where(o => !string.IsNullOrEmpty(o.GetKey())).Select(o => o.GetKey()).ToList();
    }

    /// <summary>
    /// Only resolves DesignRoot by name when the field is empty, leaving the key lists alone.
    /// </summary>
    public void FreshDesignRoot()
    {
        if (this.DesignRoot == null)
        {
            var designTrs = transform.Find("DesignRoot");
            if (designTrs != null)
            {
                this.DesignRoot = designTrs.gameObject;
            }
        }
    }

    /// <summary>
    /// Each enabled flag writes its own ES3 key into the one file at SavePath. Art, path, light and
    /// battle parts are skipped when their root is null.
    /// </summary>
    private void _SaveExplorRoom(ESaveType type)
    {
        if (type.HasFlag(ESaveType.Design))
        {
            // With a manager present, the enemy slot positions are synchronized and the preview
            // models removed before "Design" is serialized, so the saved design holds the synced
            // positions and no preview models.
            if (MonoSingleton<CreatorProjectManager>.HasInstance)
            {
                AsynBattlePos();
                UnInstallPosPreview();
            }
            ES3.Save<GameObject>("Design", DesignRoot.gameObject, SavePath);
        }
        if (type.HasFlag(ESaveType.Art) && ArtRoot != null)
        {
            ES3.Save<GameObject>("Art", ArtRoot.gameObject, SavePath);
        }
        //先反序列化一次场景中的data数据 再次序列化 并同步脚本到场景
        if (type.HasFlag(ESaveType.PathFind) && PathRoot != null && Config.GetType() == typeof(ExploreRoomConfig))
        {
            // Only for an exact ExploreRoomConfig. If GetData returns null, nothing is written for
            // pathfinding. If serialization throws, the error is logged and the save continues
            // with the other parts.
            AstarPath astarCom = PathRoot.GetComponent<AstarPath>();
            var datas = astarCom.data.GetData();
            if (datas != null)
            {
                astarCom.data.DeserializeGraphs(datas);
                try
                {
                    datas = astarCom.data.SerializeGraphs();
                    ES3.Save<GameObject>("PathFind", this.PathRoot.gameObject, SavePath);
                    ES3.Save<byte[]>("PathFindScript", datas, SavePath);
                }
                catch
                {
                    Debug.LogError(this.gameObject.name + "的寻路序列化存储失败");
                }
            }
        }

        if (type.HasFlag(ESaveType.Light) && LightRoot != null)
        {
            //额外保存，后处理数据
            var postProcessArr = LightRoot.GetComponentsInChildren<PostProcessAutoAdjust>(true);
            if (postProcessArr != null && postProcessArr.Length > 0)
            {
                postProcessArr.ToList().ForEach(o => o.Save());
            }
            var lightArr = LightRoot.GetComponentsInChildren<UnityEngine.Rendering.Universal.Light2D>(true);
            if (lightArr != null && lightArr.Length > 0)
            {
                ES3.Save<GameObject>("Light", LightRoot.gameObject, SavePath);
            }

        }

        if (type.HasFlag(ESaveType.BattleRoot) && BattleRoot != null && BattleRoot != null)
        {
            ES3.Save<GameObject>("BattleRoot", BattleRoot.gameObject, SavePath);

        }
        // Written after the roots, so the stored config carries the key lists and base keys
        // refreshed earlier in Save.
        if (type.HasFlag(ESaveType.Room))
        {
            ES3.Save<BaseRoomConfig>("Room", this.Config, SavePath);

        }

        // Runs whatever the mask. The module's transfer-map entry for this room is rebuilt: the
        // first entry whose MapDataKey matches RoomKey is removed, and a new one is built from the
        // main nodes plus each branch's nodes. With two branch datas, for example, GetArtMapNode
        // runs three times. The module is then saved.
        if (Config is TransferMapConfig)
        {
            ModuleConfig module = MODHelper.LoadModule(Config.ModuleKey);
            TransferMapConfig _transMapConfig = (Config as TransferMapConfig);
            var trans = module.TransferMap;
            var cfg = trans.List.Find(o => o.MapDataKey == Config.RoomKey);
            if (cfg != null)
            {
                trans.List.Remove(cfg);
            }
            FreshDesignRoot();
            MapRoomDesignRoot roomConfig = DesignRoot.GetComponent<MapRoomDesignRoot>();
            List<MOD_Data_TransferMapNode> onepoolNodes = new List<MOD_Data_TransferMapNode>();
            var normalNodes = roomConfig.GetArtMapNode<MOD_Data_TransferMapNode>();
            onepoolNodes.AddRange(normalNodes);
            for (int i = 0; i < roomConfig.BranchDatas.Count; i++)
            {
                var branchNodes = roomConfig.GetArtMapNode<MOD_Data_TransferMapNode>(i, true);
                onepoolNodes.AddRange(branchNodes);
            }
            //保存本身
            BaseMapNodeData myMapNode = new BaseMapNodeData();
            // The room itself becomes the map node, and each transfer node is added with its local
            // position, so moving a node under its parent changes the stored point.
            myMapNode.Install(_transMapConfig.RoomKey, _transMapConfig.Localization_RoomName,_transMapConfig.ParentKey,_transMapConfig.IsRoot);
            for (int i = 0; i < onepoolNodes.Count; i++)
            {
                var _node = onepoolNodes[i];
                TransferMapNodeData _nodeData = new TransferMapNodeData();
                _nodeData.Install(_node.Key, _node.NodeName, _node.BindMapKey, _node.EnterRoomOpt,_node.ExtraDesList,_node.transform.localPosition, _node.NodeReference);
                myMapNode.AddNode(_nodeData);
            }
            trans.List.Add(myMapNode);
            module.Save();
        }
    }

    /// <summary>
    /// Text, mesh and map rooms store only "Design" and "Room". An existing "Art" entry is deleted
    /// for mesh and map rooms, so no leftover art data stays in the file.
    /// </summary>
    private void _SaveTextRoom(ESaveType type)
    {
        if (Config is MeshRoomConfig)
        {
            var _meshCfg = Config as MeshRoomConfig;
            // The local position is copied into the mesh config only when no CreatorProjectManager
            // exists.
            if (!MonoSingleton<CreatorProjectManager>.HasInstance)
            {
                _meshCfg.Position = this.transform.localPosition;
            }
            if (ES3.KeyExists("Art", SavePath))
            {
                ES3.DeleteKey("Art", SavePath);
            }
        }

        if (Config is MapRoomConfig)
        {
            var _mapCfg = Config as MapRoomConfig;
            
            if (ES3.KeyExists("Art", SavePath))
            {
                ES3.DeleteKey("Art", SavePath);
            }

            // With a manager, every map node's world position is converted to a point on the map
            // editor panel and marked as custom. Without the panel, the method logs an error and
            // returns before writing anything.
            if (MonoSingleton<CreatorProjectManager>.HasInstance)
            {
                if (MonoSingleton<CreatorProjectManager>.Instance.MapEditorPanel != null)
                {
                    var mapEditorPanel = MonoSingleton<CreatorProjectManager>.Instance.MapEditorPanel;
                    var mapNodeArr = this.transform.GetComponentsInChildren<MOD_Data_MapNode>(true);
                    foreach (var item in mapNodeArr)
                    {
                        var worldPoint = item.transform.position;
                        var uiPos = mapEditorPanel.GetMapUIPoint(worldPoint);
                        item.UseCustomPoint = true;
                        item.TarUIPos = uiPos;
                    }
                }
                else
                {
                    Debug.LogError("不存在显示UI，无法保存");
                    return;
                }
            }
        }

        if (type.HasFlag(ESaveType.Design))
        {
            ES3.Save<GameObject>("Design", DesignRoot.gameObject, SavePath);
        }
        if (type.HasFlag(ESaveType.Room))
        {
            ES3.Save<BaseRoomConfig>("Room", this.Config, SavePath);
        }
    }

    [Sirenix.OdinInspector.Button("同步到场景")]
    [Sirenix.OdinInspector.ShowIf("CheckIsSyncBtn", true)]
    public void SyncDataToEditorUI()
    {
        // Does nothing outside play mode. The button is shown only for TextRoomConfig rooms while
        // playing.
        if (!Application.isPlaying)
            return;
        CreatorHelper.PreviewRoomInfo(this);
    }

    [Sirenix.OdinInspector.Button("查看站位预览")]
    [Sirenix.OdinInspector.ShowIf("CheckIsPosPreview", true)]
    public void ShowBattlePosPreview()
    {
        // Looks for BattleNode under Branch01 first and falls back to DesignRoot/BattleNode only
        // when a manager exists. UnInstallPosPreview falls back unconditionally.
        var designTrans = transform.Find("DesignRoot/Branch01/BattleNode");
        if (designTrans == null && MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            designTrans = transform.Find("DesignRoot/BattleNode");
        }
        if (designTrans == null)
        {
            Debug.Log("不存在战斗节点，无法进行相机设置");
            return;
        }
        var nodeData = designTrans.GetComponent<BattleRoomNodeData>();
        if (nodeData == null)
        {
            Debug.Log("不存在站位设置，无法进行相机设置");
            return;
        }

        //安装无脚本预览
        for (int i = 0; i < nodeData.HeroPosDatas.Count; i++)
        {
            var _posData = nodeData.HeroPosDatas[i];
            if (_posData.Type == BattleRoomNodeData.ERoleCount.Three)
            {
                CreatPreviewModel(_posData.PosNodes[0], "Charator/Prefabs/Model_Hero_001", false);
                CreatPreviewModel(_posData.PosNodes[1], "Charator/Prefabs/Model_NPC_006", false);
                CreatPreviewModel(_posData.PosNodes[2], "Charator/Prefabs/Model_NPC_047_SP01", false);
                break;
            }
        }
        for (int i = 0; i < nodeData.EnemyPosDatas.Count; i++)
        {
            var _posData = nodeData.EnemyPosDatas[i];
            if (_posData.Type == BattleRoomNodeData.ERoleCount.Three)
            {
                CreatPreviewModel(_posData.PosNodes[0], "Charator/Prefabs/Model_NPC_057", true);
                CreatPreviewModel(_posData.PosNodes[1], "Charator/Prefabs/Model_NPC_036_SP01", true);
                CreatPreviewModel(_posData.PosNodes[2], "Charator/Prefabs/Model_NPC_024_SP01", true);
                break;
            }
        }
    }

    /// <summary>
    /// Only for BattleRoomConfig rooms. It clears every child of the first three-role set's slots 0
    /// to 2 on both sides, whether or not a child is a preview model.
    /// </summary>
    private void UnInstallPosPreview()
    {
        if (!(Config is BattleRoomConfig))
        {
            return;
        }
        var designTrans = transform.Find("DesignRoot/Branch01/BattleNode");
        if (designTrans == null)
        {
            designTrans = transform.Find("DesignRoot/BattleNode");
        }
        if (designTrans == null)
        {
            Debug.Log("不存在战斗节点，无法进行相机设置");
            return;
        }
        var nodeData = designTrans.GetComponent<BattleRoomNodeData>();
        if (nodeData == null)
        {
            Debug.Log("不存在站位设置，无法进行相机设置");
            return;
        }

        for (int i = 0; i < nodeData.HeroPosDatas.Count; i++)
        {
            var _posData = nodeData.HeroPosDatas[i];
            if (_posData.Type == BattleRoomNodeData.ERoleCount.Three)
            {
                DeletPreviewModel(_posData.PosNodes[0]);
                DeletPreviewModel(_posData.PosNodes[1]);
                DeletPreviewModel(_posData.PosNodes[2]);
                break;
            }
        }
        for (int i = 0; i < nodeData.EnemyPosDatas.Count; i++)
        {
            var _posData = nodeData.EnemyPosDatas[i];
            if (_posData.Type == BattleRoomNodeData.ERoleCount.Three)
            {
                DeletPreviewModel(_posData.PosNodes[0]);
                DeletPreviewModel(_posData.PosNodes[1]);
                DeletPreviewModel(_posData.PosNodes[2]);
                break;
            }
        }
    }

    private void CreatPreviewModel(Transform tarTrs, string modelResPath, bool isEnemy = false)
    {
        // A slot that already has a child is skipped, so repeated clicks do not stack models. A
        // resource that fails to load adds nothing.
        if (tarTrs.childCount > 0)
        {
            return;
        }
        var res = Resources.Load<GameObject>(modelResPath);
        if (res == null)
        {
            return;
        }
        var instance = Instantiate(res, tarTrs);
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        if (isEnemy)
        {
            instance.transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
        else
        {
            instance.transform.localRotation = Quaternion.identity;
        }
    }

    private void DeletPreviewModel(Transform tarTrs)
    {
        if (tarTrs.childCount <= 0)
        {
            return;
        }
        // Iterates from the last child down so that destroying a child does not shift the indices
        // still to be visited.
        for (int i = tarTrs.childCount - 1; i >=0; i--)
        {
            DestroyImmediate(tarTrs.GetChild(i).gameObject);
        }
    }


    //在保存房间之前 执行该方法 主动同步位置
    public void AsynBattlePos()
    {

        // Only enemy sets are synced. Slots 0 and 1 of the first three-role enemy set are the
        // sources. A one-role set's slot 0 moves to source 0, and a two-role set's slots 0 and 1
        // move to sources 0 and 1, in world space. For example, if source 0 is at (2,0,0), the
        // single enemy's slot moves to (2,0,0).
        var designTrans = transform.Find("DesignRoot/BattleNode");
        if (designTrans == null)
        {
            Debug.Log("不存在战斗节点，无法进行相机设置");
            return;
        }
        var nodeData = designTrans.GetComponent<BattleRoomNodeData>();
        if (nodeData == null)
        {
            Debug.Log("不存在站位设置，无法进行相机设置");
            return;
        }

        Transform leftTrs = null;
        Transform rightTrs = null;
        for (int i = 0; i < nodeData.EnemyPosDatas.Count; i++)
        {
            var _posData = nodeData.EnemyPosDatas[i];
            if (_posData.Type == BattleRoomNodeData.ERoleCount.Three)
            {
                leftTrs = _posData.PosNodes[0];
                rightTrs = _posData.PosNodes[1];
                break;
            }
        }
        if (leftTrs == null || rightTrs == null)
        {
            Debug.LogError("空站位数据，无法同步");
            return;
        }

        for (int i = 0; i < nodeData.EnemyPosDatas.Count; i++)
        {
            var _posData = nodeData.EnemyPosDatas[i];
            if (_posData.Type == BattleRoomNodeData.ERoleCount.One)
            {
                // Sets with too few slots, and null slot nodes, are skipped without an error.
                if(_posData.PosNodes.Count >= 1)
                {
                    var posNode = _posData.PosNodes[0];
                    if(posNode != null)
                    {
                        posNode.position = leftTrs.position;
                    }
                }

            }
            if (_posData.Type == BattleRoomNodeData.ERoleCount.Two)
            {
                if (_posData.PosNodes.Count >= 2)
                {
                    var posNode = _posData.PosNodes[0];
                    if (posNode != null)
                    {
                        posNode.position = leftTrs.position;
                    }
                    var posNode2 = _posData.PosNodes[1];
                    if (posNode2 != null)
                    {
                        posNode2.position = rightTrs.position;
                    }
                }
            }
        }
    }

    public bool CheckIsSyncBtn()
    {
        // Both predicates require play mode and use an is check, so subclasses of the config types
        // also show the buttons.
        if (Config == null || !Application.isPlaying)
            return false;
        if(Config is TextRoomConfig)
        {
            return true;
        }
        return false;
    }

    public bool CheckIsPosPreview()
    {
        if (Config == null || !Application.isPlaying)
            return false;

        if (Config is BattleRoomConfig)
        {
            return true;
        }
        return false;
    }

    //删除所有实体脚本
    public void DeleteAllEntityScript()
    {
        // Only the MOD_Entity_BaseUnit components are destroyed; their GameObjects stay. Save runs
        // this before serializing, so the stored hierarchy holds none of these components.
        var entities = transform.GetComponentsInChildren<MOD_Entity_BaseUnit>(true);
        foreach (var item in entities)
        {
            if(item == null)
            {
                continue;
            }
            DestroyImmediate(item);
        }
    }

    public bool CheckIsShowPreview()
    {
        // Shown in edit mode only, for a map room whose map background trigger has a default
        // background with a non-empty key.
        if (Config == null)
        {
            return false;
        }
        if (Application.isPlaying)
            return false;
        var mapRoomCfg = Config as MapRoomConfig;
        if (mapRoomCfg == null)
        {
            return false;
        }
        if (mapRoomCfg.MapBgTrigger == null || mapRoomCfg.MapBgTrigger.DefaultMapBg == null || string.IsNullOrEmpty(mapRoomCfg.MapBgTrigger.DefaultMapBg.Key))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Kept out of ES3 serialization. The preview object is created at the scene root, not under
    /// the room, so its local values are world values.
    /// </summary>
    [ES3NonSerializable]
    private SpriteRenderer mapRoomPreview;

    [Sirenix.OdinInspector.Button("查看地图预览")]
    [Sirenix.OdinInspector.ShowIf("CheckIsShowPreview", true)]
    public async void ShowMapPreview()
    {
        if(mapRoomPreview == null)
        {
            // Created on first use and drawn on the "Chara" sorting layer at order 10.
            mapRoomPreview = new GameObject("MapRoomBg").AddComponent<SpriteRenderer>();
            mapRoomPreview.transform.localPosition = Vector3.zero;
            mapRoomPreview.transform.localRotation = Quaternion.identity;
            mapRoomPreview.transform.localScale = Vector3.one;
            mapRoomPreview.sortingLayerName = "Chara";
            mapRoomPreview.sortingOrder = 10;
        }
        var mapRoomCfg = Config as MapRoomConfig;
        Sprite bgSpr = null;
        var reference = mapRoomCfg.MapBgTrigger.GetMapBgRerference();
        if (reference!= null)
        {
            await reference.GetRes(o =>
            {
                bgSpr = o as Sprite;
            });
        }

        // If no sprite was resolved, the preview object is destroyed. The field then compares
        // equal to null, so the next call creates it again.
        if (bgSpr == null)
        {
            if (mapRoomPreview != null)
            {
                DestroyImmediate(mapRoomPreview.gameObject);
            }
            return;
        }

       
        mapRoomPreview.sprite = bgSpr;
        // The scale maps the sprite's pixel size onto a 640 by 360 frame. For example, a 1280 by
        // 720 sprite gets scale (0.5, 0.5); the z scale is set to 0.
        float camWidth = 640;
        float camHeight = 360;
        float spriteWidth = bgSpr.rect.width;
        float spriteHeight = bgSpr.rect.height;
        var scaleX = (float)camWidth / (float)spriteWidth;
        var scaleY = (float)camHeight / (float)spriteHeight;
        var lastScale = new Vector3(scaleX, scaleY, 0);
        this.mapRoomPreview.transform.localScale = lastScale;
    }

    /// <summary>
    /// The mask used by the parameterless Save. Load and EditorFreshLoad reset it to All.
    /// </summary>
    public ESaveType CurrentSaveOrLoadType = ESaveType.All;

}
