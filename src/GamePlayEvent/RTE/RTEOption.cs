/*
 * Two options for entering the RTE. EnterRTEScene awaits Launcher.EnterRTE.
 * EnterRTEPlayerModActivityList opens its panel only when the panel is not already open.
 */
using System.Threading.Tasks;
using GamePlayEvent.ModuleGamePlay;
using Sirenix.OdinInspector;
namespace GamePlayEvent.RTE
{
    [LabelText("进入编辑器模式")]
    public class EnterRTEScene : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            await MonoSingleton<Launcher>.Instance.EnterRTE();
        }
    }
    [LabelText("进入众创纪念碑")]
    public class EnterRTEPlayerModActivityList : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Open is not awaited, so Run returns as soon as the panel is asked to open.
            if (PrefabSingleton<UIRTEPlayerModActivityListPanel>.Instance.IsOpen == false)
            {
                PrefabSingleton<UIRTEPlayerModActivityListPanel>.Instance.Open();
            }
        }
    }
}
