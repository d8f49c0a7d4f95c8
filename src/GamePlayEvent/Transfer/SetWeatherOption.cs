/*
 * Options labelled as outdated: a weather setter, a rich-text system tip holder and a death-screen
 * switch. The death switch closes all UI, hides the map hero, closes the active room and opens the
 * death panel.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayEvent.Transfer
{
    [Sirenix.OdinInspector.LabelText("房间设置天气(过时)")]

    public class SetWeatherOption : BaseOption
    {
        [Sirenix.OdinInspector.LabelText("天气类型")]
        public EWeatherType WeatherType;
        [Sirenix.OdinInspector.LabelText("查看过渡动画")]
        public bool IsShowAnim;
        [Sirenix.OdinInspector.LabelText("设置指定房间天气")]
        public bool SetTarRoom;

        [ShowIf("@SetTarRoom == true")]
        [Sirenix.OdinInspector.LabelText("目标房间")]
        [Sirenix.OdinInspector.ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
        public string RoomKey;

        /// <summary>
        /// Not async. The room is chosen from RoomKey or the current active room, and the task from
        /// BaseOption.Run is returned as is.
        /// </summary>
        public override Task Run(MOD_Entity_BaseUnit element)
        {
            MOD.BattleRoom room = null;
          

            if (SetTarRoom)
            {
                room = BattleHelper.MapContent.GetRoom(RoomKey);
            }
            else
            {
                room = BattleHelper.WorldContent.CurrentActiveRoom;
            }

            return base.Run(element);
        }
    }

    [Sirenix.OdinInspector.LabelText("查看右侧系统提示-无按钮(过时)")]
    public class ShowSystemColorTips : BaseOption
    {
        [LabelText("提示文本-多语言")]
        public LocalizationKeyData localizationKey_TipsKey = new LocalizationKeyData();

        /// <summary>
        /// A composite format string in which {0} is the slot for the tip text inside the color
        /// tag.
        /// </summary>
        [Sirenix.OdinInspector.LabelText("提示富文本颜色")]
        public string TipsTextColor = "<color=#FF0000>{0}</color>";
    }

    [Sirenix.OdinInspector.LabelText("切换死亡界面(过时)")]

    public class SwitchDeathRoomOption : BaseOption
    {
        [Sirenix.OdinInspector.LabelText("死亡类型")]
        public EDeathType Type;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            await JumpToDeathRoom(Type);
        }
        public enum EDeathType
        {
            [Sirenix.OdinInspector.LabelText("生命耗尽")]
            Health,
            [Sirenix.OdinInspector.LabelText("精神崩溃")]
            Spirit,
        }
        public async Task JumpToDeathRoom(EDeathType deathType)
        {
            // Without a world there is no active room to close, so the jump is skipped.
            if (BattleHelper.WorldContent == null)
            {
                return;
            }
            MonoSingleton<Launcher>.Instance.CloseAllUI();
            BattleHelper.MapHero.SetActive(false);
            BattleHelper.WorldContent.CurrentActiveRoom.CloseRoom();
            PrefabSingleton<UIDeathPanel>.Instance.Open(false);
        }

        /// <summary>
        /// A static fire-and-forget entry point. Because it is async void, callers cannot await it
        /// and exceptions are not returned to them; Run is given a null element.
        /// </summary>
        public static async void DeathFunc(EDeathType deathType)
        {
            await new SwitchDeathRoomOption() { Type = deathType }.Run(null);
        }
    }


}
