/*
 * Builds the hall world on top of the base install and clears the map first. The fresh path marks
 * the record, picks the hero and puts the hero model into the first born room of the first stage.
 * The reload path restores the hero, re-triggers the active room's units, points the camera and
 * restores music. Both paths then close the loading screen unless the room is to be cleared, set
 * IsInitOver, which stays false throughout the install, and refresh the record-driven map content
 * and the volume.
 */
using System;
using System.Threading.Tasks;
using Game;
using MOD;
using UnityEngine;

/// <summary>
/// Sets up the hub world. It follows the same fresh and reload paths as a chapter, but with no
/// teammates or clues, and its reload builds the stage before the hero.
/// </summary>
public class HallWorldInstance : GameWorldInstance
{
    public HallModuleRecordData_01 ModuleRecord = new HallModuleRecordData_01();
    public ModuleRecordData Data => ModuleRecord.Data;
    public HallWorldRecord HallRecord => World as HallWorldRecord;
    public override async Task Install<T>(GameWorldCreateInfo createInfo)
    {
        IsInitOver = false;
        IsAddingTeammate = false;
        await base.Install<T>(createInfo);
        var stages = World.GetStages();
        await ClearMap();

        var config = World.GetModuleData();
        // IsExitRecord is the fresh-or-reload switch: setting it here sends any later install of
        // this record down the reload branch.
        if (!createInfo.RecordData.IsExitRecord)
        {
            createInfo.RecordData.IsExitRecord = true;
            // With no stages, the fresh path only marks the record and places nothing.
            if (stages.Count > 0)
            {
                if (createInfo.PlayerRole != null)
                {
                    createInfo.RecordData.HeroRole = createInfo.PlayerRole;
                }
                else
                {
                    // Falls back to the world's initial player when the create info brings no
                    // role.
                    createInfo.RecordData.HeroRole = World.GetInitPlayer();
                }
                await CreateCharacer(createInfo.RecordData.HeroRole, "Model_Hero_001");
                await SetStage(stages[0], createInfo.RecordData);
                var worldT = World;
                // Only the first room flagged IsBornRoom is entered; if no room has the flag, the
                // hero stays unplaced.
                for (int i = 0; i < worldT.Rooms.Count; i++)
                {
                    if (worldT.Rooms[i].IsBornRoom)
                    {
                        await worldT.HeroModel.EnterRoom(worldT.Rooms[i], worldT.Rooms[i].InitPos);
                        break;
                    }
                }
            }
        }
        else
        {
            World.ReloadPlayer(createInfo.RecordData);
            // The stage's rooms stand before the hero, whose saved position node is looked up in them.
            await SetStage(stages.Find(o => o.Name == createInfo.RecordData.StageKey), createInfo.RecordData);
            await CreateCharacer(createInfo.RecordData.HeroRole, "Model_Hero_001");
            // A saved active room means the hero is already in it, so its active units get the
            // EnterRoom trigger again and the camera follows the hero; otherwise the hero starts
            // in the born room as on a fresh install.
            if (BattleHelper.WorldContent.CurrentActiveRoom != null)
            {
                for (int j = 0; j < BattleHelper.WorldContent.CurrentActiveRoom.AllUnits.Count; j++)
                {
                    var unit = BattleHelper.WorldContent.CurrentActiveRoom.AllUnits[j];
                    if(unit.gameObject.activeSelf)
                        BattleHelper.OnTrigger(unit, GamePlayEvent.TriggerEvent.ETriggerType.EnterRoom);
                }
                BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.SetFollowCamera(BattleHelper.WorldContent.HeroModel.Model.Trans_Center);
            }
            else
            {
                var worldT = World;
                for (int i = 0; i < worldT.Rooms.Count; i++)
                {
                    if (worldT.Rooms[i].IsBornRoom)
                    {
                        await worldT.HeroModel.EnterRoom(worldT.Rooms[i], worldT.Rooms[i].InitPos);
                        break;
                    }
                }
            }
            // An older BGM path string is turned into an audio reference, which replaces
            // BGMReference only when it has a non-empty key; whatever BGMReference then holds
            // fades in.
            if (!string.IsNullOrEmpty(createInfo.RecordData.BGM))
            {
                var bgmReference = ResourceLibraryHelper.OldPathToNewReference(createInfo.RecordData.BGM, EAudioReferenceType.Bgm);
                if (bgmReference != null && !string.IsNullOrEmpty(bgmReference.Key))
                {
                    createInfo.RecordData.BGMReference = bgmReference;
                }
            }
            if (createInfo.RecordData.BGMReference != null)
            {
                PrefabSingleton<AudioManager>.Instance.SetBgmFadeInOut(new AudioClipData()
                {
                    AudioReference = createInfo.RecordData.BGMReference
                }, 1);
            }
        }

        // ClearRoom hides the hero's room and leaves the loading screen open.
        if (createInfo.ClearRoom)
        {
            BattleHelper.MapHero.Room.SetActive(false);
        }
        if (!createInfo.ClearRoom)
        {
            await PrefabSingleton<UILoadingPanel>.Instance.CloseLoading();
        }
        IsInitOver = true;
        await BattleHelper.MapContent.OnRecordChange();
        World.FreshVolume();
    }
}
