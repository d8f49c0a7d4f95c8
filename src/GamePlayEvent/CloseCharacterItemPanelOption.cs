/*
 * Closes the item management panel, passing true to its Close call.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace GamePlayEvent
{
    [LabelText("关闭背包界面")]
    public class CloseCharacterItemPanelOption : BaseOption
    {
        public override async  Task Run(MOD_Entity_BaseUnit element)
        {
            PrefabSingleton<UIItemManagementPanel>.Instance.Close(true);
        }
    }
}
