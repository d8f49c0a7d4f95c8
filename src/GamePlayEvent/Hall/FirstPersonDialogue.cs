/*
 * Plays a sequence of first-person dialogue lines in the hall and then restores the person room
 * panel's options. Two small options in the same file show the person room options or open the NPC
 * chat view.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayEvent.Hall
{
    [System.Serializable]
    public class FirstPersonDialogData:MOD_ES3Data
    {
        [LabelText("停留时间(0为点击)")]
        public float Time;
        public LocalizationHallKeyData Localization_DesKey = new();
    }
    /// <summary>
    /// 主空间第一人称对话
    /// </summary>
    [LabelText("大厅_第一人称对话")]
    public class FirstPersonDialogue : BaseOption
    {
        public FirstPersonEachData Dialog = new();
        public class FirstPersonEachData:MOD_ES3Data
        {
            public List<FirstPersonDialogData> Datas = new();
        }

        public override async Task Enter(MOD_Entity_BaseUnit element, bool isBlock = false)
        {
            // Each line is awaited before the next starts, so the list plays strictly in order; an
            // empty list goes straight to waking the options.
            for (int i = 0; i < Dialog.Datas.Count; i++)
            {
                var data = Dialog.Datas[i];
                await PrefabSingleton<UIHallNpcDialogPanel>.Instance.Run(data);
            }
            

            await PrefabSingleton<UIPersonRoomPanel>.Instance.WakeOption();
        }
    }

    /// <summary>
    /// 激活主空间对话选项
    /// </summary>
    public class ActivePersonDialogOptions : BaseOption
    {
        public override async Task Enter(MOD_Entity_BaseUnit element, bool isBlock = false)
        {
            await PrefabSingleton<UIPersonRoomPanel>.Instance.ShowOptions();
        }
    }
    
    /// <summary>
    /// 主空间第一行视角对话界面开启
    /// </summary>
    public class ActivePersonChatOptions : BaseOption
    {
        public override async Task Enter(MOD_Entity_BaseUnit element, bool isBlock = false)
        {
            // Not awaited: the option finishes as soon as the chat view has been asked to show.
            PrefabSingleton<UIHallNpcDialogPanel>.Instance.ShowChat();
        }
    }
}
