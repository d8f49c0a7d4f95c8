// The "RTE" scene's objects, built when the game loads that scene (a scene load gives an empty scene): the creator's test tool (its prefab)
// and its CreatorProjectManager, which starts the editor when it wakes; and the room prefabs its menu makes rooms from.
using Battlehub.RTCommon;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class RTEScene
{
    public static void Build(Scene scene, LoadSceneMode mode)
    {
        if (scene.name != "RTE") return;
        RoomPrefab("Room_Explore", new ExploreRoomConfig());
        RoomPrefab("Room_Text", new TextRoomConfig());
        // The test tool is the Debug/TestDataView prefab, which the creator finds by name.
        TestToolPrefab();
        Object.Instantiate(Resources.Load<GameObject>("Debug/TestDataView")).name = "TestDataView";
        new GameObject("CreatorProjectManager").AddComponent<CreatorProjectManager>();
    }

    // No assets ship: a room prefab is the room with the config of its kind and its roots, each part exposed to the editor, the
    // path finding root with its AstarPath.
    static void RoomPrefab(string name, BaseRoomConfig config)
    {
        var root = new GameObject(name);
        root.SetActive(false);
        var room = root.AddComponent<MOD_Data_Room>();
        room.Config = config;
        room.DesignRoot = Part(root, "DesignRoot");
        // The design root with its Common node, which holds the nodes every branch has.
        room.DesignRoot.AddComponent<MapRoomDesignRoot>().Common = Part(room.DesignRoot, "Common").transform;
        room.CameraRoot = Part(root, "CameraRoot");
        room.ArtRoot = Part(root, "ArtRoot");
        room.LightRoot = Part(root, "LightRoot");
        room.PathRoot = Part(root, "PathRoot");
        room.PathRoot.AddComponent<AstarPath>();
        room.BattleRoot = Part(root, "BattleRoot");
        root.AddComponent<ExposeToEditor>();
        Resources.Ship("RTE/Scenes/Prefabs/" + name, root);
    }

    // The test tool prefab: its panel with the canvas the creator points at the UI camera, the frame rate text and the record pool.
    static void TestToolPrefab()
    {
        var root = new GameObject("TestDataView");
        root.SetActive(false);
        var panel = root.AddComponent<BattleDebugPanel>();
        panel.DebugCanvas = new GameObject("DebugCanvas").AddComponent<Canvas>();
        panel.DebugCanvas.transform.SetParent(root.transform, false);
        panel.Text_Fps = new GameObject("Text_Fps").AddComponent<UnityEngine.UI.Text>();
        panel.Text_Fps.transform.SetParent(panel.DebugCanvas.transform, false);
        new GameObject("Pool_RecordEle").AddComponent<FastPrefabPool>().transform.SetParent(root.transform, false);
        Resources.Ship("Debug/TestDataView", root);
    }

    static GameObject Part(GameObject parent, string name)
    {
        var part = new GameObject(name);
        part.transform.SetParent(parent.transform, false);
        part.AddComponent<ExposeToEditor>();
        return part;
    }
}
