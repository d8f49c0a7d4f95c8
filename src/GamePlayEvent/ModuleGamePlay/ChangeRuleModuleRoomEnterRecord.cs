/*
 * Adds or removes the entered record of one map node in a rule module, then redraws the map. Run
 * stops early when a map content exists and is not a rule module. When a game world exists, it
 * takes the first room whose data key equals RoomKey, adds a record if AddRecord is set or else
 * removes one if RemoveRecord is set. It then refreshes the avg mesh map when one is shown.
 */
using System.Threading.Tasks;
using GamePlayEvent;
using MOD;
using Sirenix.OdinInspector;
using System;

namespace GamePlayEvent.ModuleGamePlay
{
    /// <summary>
    /// 规则模组的地图节点进入记录
    /// </summary>
    [HelpLink("https://docs.example/option-guide#g68Ve")]
    [LabelText("修改规则模组的地图节点进入记录")]
    public class ChangeRuleModuleRoomEnterRecord : BaseOption
    {
        [LabelText("地图节点名"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
        public string RoomKey;

        /// <summary>
        /// Each ShowIf hides this flag while the other one is set, so the inspector offers at most
        /// one of them; if both end up true, only AddRecord acts.
        /// </summary>
        [LabelText("添加记录"), ShowIf("@RemoveRecord == false")]
        public bool AddRecord = false;

        [LabelText("移除记录"), ShowIf("@AddRecord == false")]
        public bool RemoveRecord = false;

        public async override Task Run(MOD_Entity_BaseUnit element)
        {
            // A null MapContent does not stop the run; only a loaded module of another type does.
            if (BattleHelper.MapContent != null && !BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
            {
                return;
            }
            if (GameWorld.Instance.GameInstance != null && GameWorld.Instance.GameInstance.World != null)
            {
                if (!string.IsNullOrEmpty(RoomKey))
                {
                    var hasRoom = GameWorld.Instance.GameInstance.World.Rooms.Find(o => o.Data.DataKey == RoomKey);
                    if (hasRoom != null)
                    {
                        if (AddRecord)
                        {
                            hasRoom.AddEnterRoomRecord();
                        }
                        else if (RemoveRecord)
                        {
                            hasRoom.RemoveEnterRoomRecord();
                        }
                    }
                }

                // The map refresh runs even when RoomKey is empty, no room matched or neither flag
                // is set.
                if (PrefabSingleton<UIAvgPanel>.Instance.AvgMesh != null)
                {
                    await PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.FreshMap();
                }
            }
        }
    }
}
