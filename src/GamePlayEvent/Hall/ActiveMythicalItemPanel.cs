/*
 * Shows or hides the mythical item panel as a hall event step. When IsActive is set it awaits the
 * panel's Open; otherwise it calls Close without waiting.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayEvent.Hall
{
    //开启大厅神话物品界面
    [LabelText("开关神话物品界面")]
    public class ActiveMythicalItemPanel : BaseOption
    {
        public bool IsActive = false;

        public override async Task Enter(MOD_Entity_BaseUnit element, bool isBlock = false)
        {
            if (!IsActive)
            {
                PrefabSingleton<UIMythicalItemPanel>.Instance.Close();
            }
            else
            {
                await PrefabSingleton<UIMythicalItemPanel>.Instance.Open();
            }
        }
    }
}
