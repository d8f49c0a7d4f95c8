/*
 * Restores background music. In battle it plays the battle's own BGM with a one-second fade if the
 * creation info has one, and otherwise the fight room's configured audio. Outside battle it plays
 * the current active room's configured audio.
 */
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine;

namespace GamePlayEvent.Explore
{
    /// <summary>
    /// 背景音乐还原为房间音乐
    /// </summary>
    [LabelText("背景音乐还原为房间音乐")]
    [HelpLink(@"https://docs.example/guide/events#n0PWx")]
    public class BackRoomBgmOption : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (BattleHelper.IsInBattle)
            {
                // The battle BGM takes priority; the room is used only when CreateInfo or its BGM
                // is null.
                if (BattleHelper.FightContent.CreateInfo != null && BattleHelper.FightContent.CreateInfo.BGM != null)
                {
                    PrefabSingleton<AudioManager>.Instance.SetBgmFadeInOut(BattleHelper.FightContent.CreateInfo.BGM, 1f);
                }
                else if (BattleHelper.FightContent.Room != null)
                {
                    // If the room config has no audio, the current music is left unchanged.
                    if (BattleHelper.FightContent.Room.RoomEntity.Config.Auido != null)
                    {
                        BattleHelper.FightContent.Room.RoomEntity.Config.Auido.PlayBgm();
                    }
                }
            }
            else
            {
                if (BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.Config.Auido != null)
                {
                    BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.Config.Auido.PlayBgm();
                }
            }
        }
    }
}
