/*
 * Triggers an awaited automatic save through the save manager, passing false, whenever this hall
 * option is entered.
 */
using System;

using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityWeld;

namespace GamePlayEvent.Hall
{
    /// <summary>
    /// 大厅存档
    /// </summary>
    [LabelText("大厅储存")]
    public class SaveHallOption:BaseOption
    {
        public override async Task Enter(MOD_Entity_BaseUnit element, bool isBlock = true)
        {
            await Singleton<SaveManager>.Instance.AutoSave(false);
        }
    }
}
