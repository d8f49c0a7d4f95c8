/*
 * Editor panel that assembles a rule module's rooms from saved data. LoadRuleModuleRooms clears
 * room objects under Trans_MapRoomEditor, then for each room key of ModuleKey awaits LoadRoom in
 * turn, reparents the result and refreshes its mesh node view. LoadRoom takes a room from
 * Pool_RoomElement and fills it from the Easy Save file at the room's path: its config, a Design
 * object, optional Art, BattleRoot, PathFind and Light objects, and a camera chosen by config
 * type. The node and room lists are rebuilt from the hierarchy on every access.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using System.Linq;



public class UIMeshMapEditorPanel : MonoBehaviour
{
    public FastPrefabPool Pool_NodeElement;
    /// <summary>
    /// Scans the children, inactive ones included, each time it is read.
    /// </summary>
    public List<UIMeshMapNodeElement> NodeElements => Image_NodeRoot.GetComponentsInChildren<UIMeshMapNodeElement>(true).ToList() ?? new List<UIMeshMapNodeElement>();
    public Image Image_NodeRoot;

    public FastPrefabPool Pool_RoomElement;
    public List<MOD_Data_Room> RoomElements => Trans_MapRoomEditor.GetComponentsInChildren<MOD_Data_Room>(true).ToList() ?? new List<MOD_Data_Room>();
    public Transform Trans_MapRoomEditor;

    /// <summary>
    /// Picked from MODHelper.RuleModules in the inspector; an empty key makes LoadRuleModuleRooms
    /// only clear the existing rooms.
    /// </summary>
    [TabGroup("房间配置")]
    [ValueDropdown("@MODHelper.RuleModules")]
    [LabelText("模组名")]
    public string ModuleKey;

    [TabGroup("房间配置")]
    [Button("读取模组房间配置")]
    public async void LoadRuleModuleRooms()
    {
        _ClearRoomObjs();
        if (!string.IsNullOrEmpty(ModuleKey))
        {
            var roomKeys = CreatorHelper.ModuleEditorInfo.GetModuleRoomKeys(ModuleKey);
            // Rooms load one after another, as each LoadRoom is awaited before the next key.
            for (int i = 0; i < roomKeys.Count; i++)
            {
                GameObject roomObj = null;
                // The callback hands over the room object; roomObj stays null if it never runs.
                await LoadRoom(ModuleKey, roomKeys[i], (o) =>
                {
                    roomObj = o;
                });
                if (roomObj != null)
                {
                    GameHelper.RestTransform(roomObj.transform, Trans_MapRoomEditor);
                    // The call below expects Config to be a MeshRoomConfig, since the as-cast
                    // gives null for any other type.
                    var roomUnit = roomObj.GetComponent<MOD_Data_Room>();
                    (roomUnit.Config as MeshRoomConfig).UpdateRuleModuleNodeViewElement(roomUnit);
                }
            }
        }
    }

    [TabGroup("房间配置")]
    [Button("添加房间")]
    public void AddRuleModuleRoom()
    {
        var roomUnit = Pool_RoomElement.Alloc(null).GetComponent<MOD_Data_Room>();
        // The view update runs only when the pooled object carries a MOD_Data_Room component.
        if(roomUnit != null)
        {
            (roomUnit.Config as MeshRoomConfig).UpdateRuleModuleNodeViewElement(roomUnit);
        }
    }

    private void _ClearRoomObjs()
    {
        // DestroyImmediate removes each room at once, so later hierarchy scans and the reload that
        // follows no longer see it.
        var roomUnits = Trans_MapRoomEditor.GetComponentsInChildren<MOD_Data_Room>(true).ToList();
        if (roomUnits != null)
        {
            for (var i = 0; i < roomUnits.Count; i++)
            {
                var roomUnit = roomUnits[i];
                DestroyImmediate(roomUnit.gameObject);
            }
        }
    }

    public async Task LoadRoom(string moduleKey, string roomKey, UnityAction<GameObject> callback)
    {
        // Every stored part of the room is read from this one file, each under its own key.
        var savePath = MODHelper.GetRoomSavePath(MODHelper.GetCurrentModeCreatorPath(), moduleKey, roomKey);
        var newRoom = Pool_RoomElement.Alloc<MOD_Data_Room>(null);
        newRoom.name = roomKey;

        // The pooled room's existing DesignRoot is found first so it can be replaced by the loaded
        // Design.
        var oldDesign = newRoom.transform.Find("DesignRoot");
        await GameHelper.ESLoad<BaseRoomConfig>("Room", savePath, (o) =>
        {
            newRoom.Config = o;
        });
        GameObject newNode = null;
        await GameHelper.ESLoad<GameObject>("Design", savePath, (o) =>
        {
            newNode = o;
        });
        if (newNode == null)
        {
            Debug.LogError(moduleKey + "的" + roomKey + "Design为空");

        }
        else if (oldDesign != null)
        {
            // The old DesignRoot is destroyed only when a Design object was actually loaded.
            DestroyImmediate(oldDesign.gameObject);
        }
        GameHelper.RestTransform(newNode.transform, newRoom.transform);

        //如果有美术
        if (ES3.KeyExists("Art", savePath))
        {
            await GameHelper.ESLoad<GameObject>("Art", savePath, (o) =>
            {
                newNode = o;
            });
            if (newNode == null)
            {
                Debug.LogError(moduleKey + "的" + roomKey + "Art为空");
            }
            GameHelper.RestTransform(newNode.transform, newRoom.transform);
        }
        if (ES3.KeyExists("BattleRoot", savePath))
        {
            await GameHelper.ESLoad<GameObject>("BattleRoot", savePath, (o) =>
            {
                newNode = o;
            });
            if (newNode == null)
            {
                Debug.LogError(moduleKey + "的" + roomKey + "BattleRoot为空");
            }
            GameHelper.RestTransform(newNode.transform, newRoom.transform);
            // The battle root is parented under the room but left inactive.
            newNode.gameObject.SetActive(false);
        }
        // Pathfinding is loaded only for rooms whose config type is exactly ExploreRoomConfig, not
        // a subclass, and whose file has a PathFind key.
        if (newRoom.Config.GetType() == typeof(ExploreRoomConfig) && ES3.KeyExists("PathFind", savePath))
        {
            await GameHelper.ESLoad<GameObject>("PathFind", savePath, (o) =>
            {
                newNode = o;
            });
            if (newNode == null)
            {
                Debug.LogError(moduleKey + "的" + roomKey + "PathFind为空");
            }
            var pathFindScript = newNode.AddComponent<AstarPath>();
            // Stays an empty array if the callback never assigns the saved graph bytes.
            byte[] bytes = new byte[0];
            await GameHelper.ESLoad<byte[]>("PathFindScript", savePath, (b) => { bytes = b; });
            // Saved graphs are restored only when the newly added AstarPath exposes its data.
            if (pathFindScript.data != null)
            {
                pathFindScript.data.DeserializeGraphs(bytes);
            }

            GameHelper.RestTransform(newNode.transform, newRoom.transform);
        }
        //如果有灯光
        if (ES3.KeyExists("Light", savePath))
        {
            await GameHelper.ESLoad<GameObject>("Light", savePath, (o) =>
            {
                newNode = o;
            });
            if (newNode == null)
            {
                Debug.LogError(moduleKey + "的" + roomKey + "Light为空");
            }
            GameHelper.RestTransform(newNode.transform, newRoom.transform);
        }

        //如果是战斗房间，必须走这个摄像头的逻辑
        if (newRoom.Config.GetType() == typeof(BattleRoomConfig))
        {
            var objCamera = GameHelper.Alloc<Transform>("GameModule/Common/Prefabs/BattleCamera");
            GameHelper.RestTransform(objCamera, newRoom.transform);
            objCamera.gameObject.name = "Camera";
        }
        //如果是文字和长图房间，就不需要有摄像头
        else if (newRoom.Config.GetType() == typeof(TextRoomConfig) || newRoom.Config.GetType() == typeof(MeshRoomConfig))
        {

        }
        else
        {
            var objCamera = GameHelper.Alloc<Transform>("GameModule/Common/Prefabs/Camera");
            GameHelper.RestTransform(objCamera, newRoom.transform);
        }

        // The callback runs only after every awaited load has finished, so the caller receives the
        // fully assembled room.
        callback(newRoom.gameObject);
    }

    public Transform EditoAddRuleModuleRoom(string name, Transform tarParent)
    {
        // Unlike LoadRoom, this takes a bare room from the pool under the given parent and loads
        // nothing into it.
        var roomObj = Pool_RoomElement.Alloc(tarParent);
        roomObj.name = name;
        return roomObj.transform;
    }

}
