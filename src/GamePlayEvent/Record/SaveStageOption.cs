/*
 * Holds options that switch the module stage, trigger auto-saves and write records or map-node
 * costs. SaveStageOption tears down the current scene under a loading screen and moves team NPCs
 * into the transit storage room. It then exits battle, sets the new stage and places the hero in
 * born rooms, before firing active-branch triggers, the record-change notice and follow-up
 * options. SaveRecordOption and CounterOption load or create a MapRecordValue by key and type,
 * change its Value, and notify the map content for World records. AutoSaveDataOption uses an
 * element record as a one-time marker, and DeltaTimeOption keeps an open or closed state in a
 * suffixed world record.
 */
namespace GamePlayEvent.Record
{
    using System.Collections.Generic;
    using Sirenix.Serialization;
    using Sirenix.OdinInspector;
    using Game;
    using System.Threading.Tasks;
    using UnityEngine;
    using System;
    using DG.Tweening;
    using Sirenix.Utilities;
    using UnityEngine.UI;
    using Newtonsoft.Json;
    // 切换模组阶段
    [LabelText("模组阶段切换"), HelpLink("https://docs.example/mod-options#Q7k2X")]
    public class SaveStageOption : BaseOption
    {
        /// <summary>
        /// Must equal a Name among the world's stages; an unknown name makes Run return before any
        /// UI or scene change.
        /// </summary>
        [LabelText("阶段索引"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.StageNodes")]
        public string StageName;
        [LabelText("切换后触发")]
        public List<BaseOption> TriggerOpts = new List<BaseOption>();

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            WorldRecord record = Singleton<GameWorld>.Instance.GameInstance.World;
            var node = record.GetStages().Find((o) => { return o.Name == StageName; });
            if (node == null)
            {
                return;
            }
            // The loading panel stays open through teardown, the stage switch and hero placement,
            // and closes only afterwards.
            await PrefabSingleton<UILoadingPanel>.Instance.OpenLoading();
            // Text and Rule modules pass true to CloseAllUI; every other module type uses its
            // default argument.
            if (record.GetModuleData().Type == EModuleType.Text || record.GetModuleData().Type == EModuleType.Rule)
            {
                MonoSingleton<Launcher>.Instance.CloseAllUI(true);

            }
            else
            {
                MonoSingleton<Launcher>.Instance.CloseAllUI();

            }


            // In order, the hero leaves its node, its room's leave event fires, and the room
            // closes. The hero is then reparented to the world's map root, all before the stage
            // changes.
            if (BattleHelper.MapHero != null)
            {
                BattleHelper.MapHero.LeaveNode();
                BattleHelper.MapHero.Room.RoomEntity.TriggerLeaveRoomEvent();
                BattleHelper.MapHero.Room.CloseRoom();
                BattleHelper.MapHero.transform.SetParent(Singleton<GameWorld>.Instance.GameInstance.World.MapRoot);
            }

            // Team roles whose map model is an NPC are collected first and then moved into the
            // transit storage room unless already there. Roles with no model, no map model or a
            // non-NPC map model are skipped.
            MOD.BattleRoom room = BattleHelper.WorldContent.TransitStorageRoom;
            List<MOD_Entity_Npc> teamNpc = new List<MOD_Entity_Npc>();
            var listRoles = BattleHelper.GetAllTeamRoleList();
            for (int i = 0; i < listRoles.Count; i++)
            {
                var team = listRoles[i];
                if (team != null && team.Model != null && team.Model.MapModel != null)
                {
                    MOD_Entity_Npc npc = team.Model.MapModel as MOD_Entity_Npc;
                    if (npc != null)
                    {
                        teamNpc.Add(npc);
                    }
                }
            };
            for (int i = 0; i < teamNpc.Count; i++)
            {
                if (teamNpc[i].Room != room)
                {
                    await teamNpc[i].EnterRoom(room, teamNpc[i].transform.position, false);
                }
            }
            #region 切换

            // Battle is exited before SetStage, which receives the chosen stage node and the game
            // instance data.
            await Singleton<GameWorld>.Instance.ExitBattle(false);
            await Singleton<GameWorld>.Instance.GameInstance.SetStage(node, Singleton<GameWorld>.Instance.GameInstance.Data);

            // The hero enters every room flagged as a born room, in list order, at that room's
            // initial position.
            for (int i = 0; i < record.Rooms.Count; i++)
            {
                if (record.Rooms[i].IsBornRoom)
                {
                    await record.HeroModel.EnterRoom(record.Rooms[i], record.Rooms[i].InitPos);
                }
            }
            #endregion

            await PrefabSingleton<UILoadingPanel>.Instance.CloseLoading();
            // After loading closes, every unit in every room receives an ActiveBranch trigger,
            // awaited one unit at a time.
            for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
            {
                var units = BattleHelper.WorldContent.Rooms[i].AllUnits;
                for (int j = 0; j < units.Count; j++)
                {
                    await BattleHelper.OnTrigger(units[j], TriggerEvent.ETriggerType.ActiveBranch);
                }
            }
            await BattleHelper.MapContent.OnRecordChange();
            // A null caller falls back to the map hero so the follow-up options have a unit to run
            // against.
            if (element == null)
            {
                element = BattleHelper.MapHero;
            }
            await BattleHelper.TriggerOpts(TriggerOpts, element);
            BattleHelper.ModuleRecord.FreshUnitRecordMap();
            // The teammate panel is refreshed only if an instance already exists; none is created
            // here.
            if (PrefabSingleton<UITeammateInfoPanel>.HasInstance)
            {
                PrefabSingleton<UITeammateInfoPanel>.Instance.UpdatePanelOnTeamRoleChange();
            }

        }
    }
    [LabelText("自动存档"), HelpLink("https://docs.example/mod-options#bbtgc")]
    public class AutoSaveDataOption : BaseOption
    {
        /// <summary>
        /// When false, the auto-save runs at most once for this option and element, tracked through
        /// a marker record.
        /// </summary>
        [LabelText("是否多次触发")]
        public bool IsMutiTrigger = false;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (IsMutiTrigger)
            {
                await Singleton<SaveManager>.Instance.AutoSave(true);

            }
            else
            {
                // The marker key is this option's key plus "_AutoSave". It is saved as an Element
                // record only after the first auto-save finishes, so later runs find it and skip.
                var saveKey = this.GetKey() + "_AutoSave";
                var res = RecordHelper.LoadRecord(saveKey, ERecordType.Element, element);
                if (res == null)
                {
                    await Singleton<SaveManager>.Instance.AutoSave(true);

                    RecordHelper.SaveRecord(saveKey, ERecordType.Element, element);

                }
            }
        }
    }

    [LabelText("存储记录"), HelpLink("https://docs.example/mod-options#Ka6qo")]
    public class SaveRecordOption : BaseOption
    {
        [LabelText("记录类型")]
        public ERecordType RecordType = ERecordType.World;
        [LabelText("标识"), ShowIf("@RecordType==ERecordType.Element")]
        public string ElementKey;
        [LabelText("索引"), ShowIf("@RecordType==ERecordType.World && UseCustomWorldKey == false"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.ChaptRecords")]
        public string WorldKey;
        [LabelText("使用自定义标识"), ShowIf("@RecordType == ERecordType.World")]
        public bool UseCustomWorldKey = false;
        [LabelText("自定义标识"), ShowIf("@RecordType==ERecordType.World && UseCustomWorldKey == true")]
        public string CustomWorldKey;
        /// <summary>
        /// Selects how Run fills the record's Value: left unchanged, set to a constant, picked at
        /// random, set to the game time, or increased as a running total.
        /// </summary>
        public enum EResult
        {
            None,
            [LabelText("固定值")]
            Constant,
            [LabelText("随机值")]
            Random,
            [LabelText("时间")]
            GameTime,
            [LabelText("计数")]
            Counter

        }

        [LabelText("记录数据类型")]
        public EResult Result;
        [LabelText("数据值"), ShowIf("@Result== EResult.Constant||Result== EResult.Counter")]
        public int Value;
        [LabelText("随机列表"), ShowIf("@Result== EResult.Random")]
        public List<int> RandomList = new List<int>();
        /// <summary>
        /// Pity count: once the record has been randomized this many times, FinalFixedValue is
        /// stored instead. A value of 0 turns this off.
        /// </summary>
        [LabelText("保底次数"), ShowIf("@Result== EResult.Random")]
        public int RecordCount;
        [LabelText("最终值"), ShowIf("@Result== EResult.Random")]
        public int FinalFixedValue;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MapRecordValue findReocrd = null;
            if (RecordType == ERecordType.Element)
            {
                findReocrd = RecordHelper.SaveRecord(ElementKey, RecordType, element);
            }
            else
            {
                // For World records the WorldKey record is always saved. When a custom key is
                // enabled and non-empty, that record is saved as well and becomes the one whose
                // value is set.
                findReocrd = RecordHelper.SaveRecord(WorldKey, RecordType, element);

                if (UseCustomWorldKey && !string.IsNullOrEmpty(CustomWorldKey))
                {
                    findReocrd = RecordHelper.SaveRecord(CustomWorldKey, RecordType, element);
                }

            }
            if (findReocrd != null)
            {
                switch (Result)
                {
                    default:
                    case EResult.None:
                        break;
                    case EResult.Constant:
                        findReocrd.Value = Value;
                        break;
                    case EResult.Random:
                        {
                            // Count rises before the check, so with RecordCount 3 the first two
                            // runs draw from RandomList and the third and later runs store
                            // FinalFixedValue.
                            findReocrd.Count++;

                            //保底
                            if (RecordCount != 0 && findReocrd.Count >= RecordCount)
                            {
                                findReocrd.Value = FinalFixedValue;

                            }
                            else
                            {
                                findReocrd.Value = RandomList[BattleHelper.RandomRange(0, RandomList.Count)];

                            }
                            break;
                        }

                    case EResult.GameTime:
                        {
                            // Stores the current game time from the battle record.
                            findReocrd.Value = BattleHelper.Record.GameTime;
                            break;
                        }
                    case EResult.Counter:
                        {
                            // Counter adds Value on each run, so a Value of 2 starting from 0
                            // gives 2, 4, 6.
                            findReocrd.Value += Value;
                            break;
                        }
                }
            }


            // Only World records notify the map content after the write.
            if (RecordType == ERecordType.World)
            {
                await BattleHelper.MapContent.OnRecordChange();
            }
        }
    }
    [LabelText("修改节点行动消耗")]
    public class SetNodeMapPowerOption : BaseOption
    {
        [LabelText("目标地图节点")]
        public TargetData Target_Node = new TargetData() { ShowType = TargetData.EShowType.Node };
        [LabelText("消耗行动点数")]
        public int Consume;
        [LabelText("是否重复消耗")]
        public bool IsRepeatConsume = false;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_BaseUnit baseNode = null;
            if (Target_Node != null)
            {
                baseNode = Target_Node.GetTarget(element);
            }
            if (baseNode != null && baseNode.CurrentRecordData != null && baseNode.Node.CurrentRecordData.MapPowerData != null)
            {
                var data = baseNode.Node.CurrentRecordData.MapPowerData;
                // Writes the repeat flag and the action cost into the node's map-power data.
                data.IsRepeatConsume = this.IsRepeatConsume;
                data.Consume = this.Consume;

                // The node's key is searched in each transfer map's node list. The first map that
                // contains it has the key removed from its saved entered-node names, and the
                // search stops there.
                for (int i = 0; i < BattleHelper.CurModule.TransferMapConfig.List.Count; i++)
                {
                    BaseMapNodeData baseMapNodeData = BattleHelper.CurModule.TransferMapConfig.List[i];

                    TransferMapNodeData transferMapNodeData = baseMapNodeData.NodeList.Find((o) => { return o.NodeKey == baseNode.Data.Key; });
                    if (transferMapNodeData != null)
                    {
                        MapSaveData mapSave = BattleHelper.Record.MapRecord.GetMapSaveData(baseMapNodeData.MapDataKey);

                        // A missing map save, or a node not yet entered, ends the run with nothing
                        // removed.
                        if (mapSave == null || !mapSave.EnterNodeNames.Contains(baseNode.Data.Key)) return;

                        mapSave.EnterNodeNames.Remove(baseNode.Data.Key);
                        break;
                    }
                }
            }
        }
    }

    [LabelText("计数器记录"), HelpLink("https://docs.example/mod-options#aTKjP")]
    public class CounterOption : BaseOption
    {
        [LabelText("记录类型")]
        public ERecordType RecordType = ERecordType.World;
        [LabelText("存储Key")]
        public string Key;
        [LabelText("递增值")]
        public int Count;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {

            MapRecordValue result = null;
            // The record is loaded and created only when absent, then Count is added to whatever
            // Value it holds; a Value of 4 with Count -1 becomes 3.
            result = RecordHelper.LoadRecord(Key, RecordType, element);
            if (result == null)
            {
                result = RecordHelper.SaveRecord(Key, RecordType, element);
            }
            result.Value += Count;

            if (RecordType == ERecordType.World)
            {
                await BattleHelper.MapContent.OnRecordChange();
            }
        }
    }
    [LabelText("增量时间记录"), HelpLink("https://docs.example/mod-options#mxRGO")]
    public class DeltaTimeOption : BaseOption
    {
        /// <summary>
        /// Suffix appended to RecordKey to keep time records under their own key, so "Boss" becomes
        /// "Boss@TimeRecord".
        /// </summary>
        [HideInInspector]
        public static string DeltaTimeOptionFlag = "@TimeRecord";
        [LabelText("标识")]
        public string RecordKey;
        public enum EState { [LabelText("开启")] Open, [LabelText("关闭")] Close, }
        [LabelText("记录状态")]
        public EState RecordState;
        [LabelText("是否清零"), ShowIf("@RecordState ==  EState.Open")]
        public bool IsClear;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // An empty or null key makes the run do nothing.
            if (string.IsNullOrEmpty(RecordKey)) { return; }

            string recordKey = RecordKey + DeltaTimeOptionFlag;
            var findData = RecordHelper.LoadRecord(recordKey, ERecordType.World, element);
            if (findData == null)
            {
                findData = new MapRecordValue();
                findData.Key = recordKey;
                // If SaveRecord returns null, the locally built value keeps the writes below from
                // failing.
                findData = RecordHelper.SaveRecord(recordKey, ERecordType.World, element) ?? findData;

            }
            // Count holds the state: 0 for Open and 1 for Close.
            findData.Count = RecordState == EState.Open ? 0 : 1;
            // Value is zeroed only when opening with IsClear set; closing leaves Value unchanged.
            if (RecordState == EState.Open && IsClear) { findData.Value = 0; }
        }
    }

}
