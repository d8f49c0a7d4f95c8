/*
 * Interlude option that adds or removes Num copies of one item, either through the controller for
 * the interlude role or directly on a given role.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace InterludeEvent
{
    /// <summary>
    /// 增删玩家道具
    /// </summary>
    [LabelText("增删人物道具")]
    [HelpLinkAttribute("https://help.example/interlude#IENZU")]

    public class ChangeRoleItemOption : InterludeBaseOption
    {
        [LabelText("增删模式")]
        //增删模式
        public MOD.EAddChangeMode AddMode;

        [LabelText("道具ID")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public int ItemId;

        [LabelText("道具数量")]
        public int Num;

        public override async System.Threading.Tasks.Task Run(InterludeControl interludeCtrl, HeroRoleData roleData = null)
        {
            await base.Run(interludeCtrl);
            // Zero or negative counts make the option a no-op.
            if (Num <= 0) {
                return;
            }

            if (roleData == null) {
                await interludeCtrl.ChangeRoleItem(AddMode, ItemId, Num);
            } else {
                // The per-role path makes one call per unit, so Num 3 with Add means three AddItem
                // calls; an AddMode other than Add or Remove does nothing here.
                switch (AddMode) {
                    case MOD.EAddChangeMode.Add:
                        for (var i = 0; i < Num; i++) {
                            // The role is cast to RoleData for AddItem, so a HeroRoleData of
                            // another runtime type makes the cast throw.
                            await ((RoleData)roleData).AddItem(ItemId, null, false, true, true, true);
                        }
                        break;
                    case MOD.EAddChangeMode.Remove:
                        for (var i = 0; i < Num; i++) {
                            await roleData.RemoveItem(ItemId, false);
                        }
                        break;
                }
            }
        }
    }
}
