/*
 * Replaces the target's base weapon with the configured item while the buff holds, and restores a
 * default when it ends. Install is called on the newly assigned weapon each time.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
namespace MOD
{
	[LabelText("修改自身基础武器")]
	public class Buff_ChangeSelfBaseWeapon : BaseBuffOption
	{
		[ValueDropdown("@MODHelper.EditorConfigItemList")]
		[LabelText("武器id")]
		public int ItemId = 0;
		public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
		{
			if(target == null|| target.Data == null)
			{
				return;
			}

            var item = ResManager.Instance.ItemFactory.GetData(ItemId);
            target.Data.BaseWeapon = item;
            target.Data.BaseWeapon.Install();
		}

		public override async Task OnRemove(BuffData buff, Game.BattleRole target)
		{
			if (target == null || target.Data == null)
			{
				return;
			}

            if (target.Data.ConfigData != null)
            {
                // Restoring prefers the weapon id from the role's config data. Without config
                // data, a dynamic item with Id 100 is created instead.
                target.Data.BaseWeapon = ResManager.Instance.ItemFactory.GetData(target.Data.ConfigData.BaseWeapon);
            }
            else
            {
                target.Data.BaseWeapon = new MOD_Dynamic_Item() { Id = 100 }; ;
            }

            target.Data.BaseWeapon.Install();

        }
    }
}
