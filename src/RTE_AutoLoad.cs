/*
 * When EditorAwake runs with both keys set, it loads that module room from its save path under the
 * current creator folder. It then adds RTE components to the loaded object and destroys its own
 * GameObject.
 */
using UnityEngine;

public class RTE_AutoLoad : MOD_MonoBehaviour
{
    public string ModuleKey;
    public string RoomKey;

    public async void EditorAwake()
    {
        if (string.IsNullOrEmpty(ModuleKey) || string.IsNullOrEmpty(RoomKey))
        {
            return;
        }

        var savePath = MODHelper.GetRoomSavePath(MODHelper.GetCurrentModeCreatorPath(), ModuleKey, RoomKey);
        var go = await MODHelper.LoadRoom(ModuleKey, RoomKey, savePath);
        go.CreateRTEComponent();
        Destroy(this.gameObject);
    }
}
