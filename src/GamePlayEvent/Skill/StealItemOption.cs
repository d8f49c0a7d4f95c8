/*
 * Event option that removes specific configured items from an NPC target and shows them in the
 * reward panel. Only a unit with an Npc resolves to a BattleRole; for any other target the option
 * does nothing.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace GamePlayEvent.Skill
{
    [LabelText("角色被偷窃物品")]
    [HelpLink("https://docs.example/manual#LsZAO")]
    public class StealItemOption : BaseOption
    {

        public TargetData Target_Role = new TargetData()
        {
            ShowType = TargetData.EShowType.Npc
        };

       
        [LabelText("道具列表")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public List<int> Items = new List<int>();


        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            BattleRole role = null;
            if (Target_Role!=null)
            {
               var entity=  Target_Role.GetTarget(element);
               if (entity !=null && entity.Npc!=null)
               {
                   role = entity.Npc.BattleRole;
               }
                
            }

            if (role != null)
            {
                List<MOD_Dynamic_Item> allItem = new List<MOD_Dynamic_Item>();
                // Each configured id removes at most one item, the first current item with that
                // Id; matches whose Config is null are skipped.
                for (int i = 0; i < Items.Count; i++)
                {
                    var tmp = role.GetCurrentAllItem().Find(o => o.Id == Items[i]);
                    if (tmp !=null && tmp.Config!=null)
                    {
                        await tmp.RemoveItem(role);
                        allItem.Add(tmp);
                    }
                }

                // The reward panel opens only when something was actually removed.
                if (allItem.Count > 0)
                {
                    await PrefabSingleton<UIRewardPanel>.Instance.ShowReward(allItem);
                }
            }
        }
    }
}
