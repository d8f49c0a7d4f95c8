/*
 * When run, calls the save manager's DeleteRoleSaveData; the element passed in is ignored and
 * nothing is awaited.
 */
using Sirenix.OdinInspector;
using System.Threading.Tasks;

namespace GamePlayEvent.Save
{
    /// <summary>
    /// 删除所有存档
    /// </summary>
    [LabelText("删除所有存档")]
    [HelpLink(@"https://docs.example/guide/events#rkpyt")]
    public class DeleteGameSaveOption : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            Singleton<SaveManager>.Instance.DeleteRoleSaveData();
        }
    }
}
