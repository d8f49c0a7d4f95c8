/*
 * Removes one randomly chosen bag item from a target role, optionally limited to items whose
 * config carries a given tag. The role comes from Target_Role when that field is set and from the
 * map hero otherwise. The run ends without change when there is no role, no role data or no
 * matching item.
 */
namespace GamePlayEvent.Drop
{
    using System.Collections.Generic;
    using Sirenix.Serialization;
    using Sirenix.OdinInspector;
    using Game;
    using System.Threading.Tasks;
    [LabelText("角色随机删除道具"), HelpLink("https://docs.example/mod-options#ef5c2")]
    public class RandomDeleteItemOption : BaseOption
    {
        [LabelText("道具标签")]
        public string Tag;
        [LabelText("目标人物")]
        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role role = null;
            if (Target_Role != null)
            {
                role = Target_Role.GetTargetRole(element);
            }
            else
            {
                role = BattleHelper.MapHero;

            }
            if (role == null)
            {
                return;
            }
            RoleData roleData = role.GetRoleData();
            if (roleData == null)
            {
                return;
            }
            List<int> canDeleteIds = new List<int>();
            for (int i = 0; i < roleData.BagItems.Count; i++)
            {
                // A null or empty Tag matches every bag item; otherwise the item's config tag list
                // must contain the tag exactly.
                if (string.IsNullOrEmpty(Tag) || roleData.BagItems[i].Config.TagList.Contains(Tag))
                {
                    // Item ids, not list positions, are collected, because RemoveItem takes the id
                    // of the item to remove.
                    canDeleteIds.Add(roleData.BagItems[i].Id);
                }
            }
            if (canDeleteIds.Count == 0)
            {
                return;
            }
            // One id is drawn from the matching items only, so with three tagged items among ten,
            // only those three can be removed.
            int deleteId = canDeleteIds[BattleHelper.RandomRange(0, canDeleteIds.Count)];
            await roleData.RemoveItem(deleteId, false);
        }
    }
}
