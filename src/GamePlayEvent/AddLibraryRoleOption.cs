/*
 * Adds the character whose ID is picked in the inspector to the hall world's role library when the
 * option runs.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace GamePlayEvent
{
    [LabelText("增加角色到角色库")]
    public class AddLibraryRoleOption:BaseOption
    {
        [LabelText("角色ID")]
        [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
        public int Id;

        public override async  Task Run(MOD_Entity_BaseUnit element)
        {
           Singleton<HallWorld>.Instance.AddLibraryRole(Id);
        }
    }
}
