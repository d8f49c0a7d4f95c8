/*
 * When run, opens the save panel with arguments false and true; the element passed in is unused
 * and nothing is awaited.
 */
using Sirenix.OdinInspector;
using System.Threading.Tasks;

namespace GamePlayEvent.Save
{
    /// <summary>
    /// 显示存档界面
    /// </summary>
    [LabelText("显示存档界面")]
    [HelpLink(@"https://docs.example/guide/events#fiUPX")]
    public class SavePointOption : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            PrefabSingleton<UISavePanel>.Instance.Open(false, true);
        }
    }
}
