/*
 * Event option that takes items from a target role and shows what was taken. Run resolves the role
 * from Target, or from element.Npc when Target is null. A Num of -1 delegates to the role's
 * GetAllItem. Any other Num removes up to that many random items, one at a time, and shows the
 * collected items in the reward panel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace GamePlayEvent.Skill
{
    /// <summary>
    /// 偷取物品
    /// </summary>
    [LabelText("角色被偷窃随机物品")]
    [HelpLink("https://docs.example/manual#HHdyE")]
    public class SleightOfHandOption: BaseOption
    {
        public TargetData Target = new TargetData()
        {
            ShowType =  TargetData.EShowType.Npc
        };

        [LabelText("物品数量")]
        public int Num;
        
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role model;
            if (Target!=null)
            {
                model = Target.GetTargetRole(element);
            }
            else
            {
                model = element.Npc;
            }
            
            
            if (model !=null)
            {
                // -1 is the take-everything case; zero or any other negative value skips the loop
                // and takes nothing.
                if (Num == -1)
                {
                  await model.Model.Role.GetAllItem();
                }
                else
                {
                    List<MOD_Dynamic_Item> getItems = new List<MOD_Dynamic_Item>();
                    for (int i = 0; i < Num; i++)
                    {
                        // The item list is re-read on each pass, after the previous removal, and
                        // null slots are dropped before an item is picked.
                        List<MOD_Dynamic_Item> tmp = model.Model.Role.GetCurrentAllItem();
                        List<MOD_Dynamic_Item> randomItem= new List<MOD_Dynamic_Item>();
                        for (int j = 0; j <tmp.Count ; j++)
                        {
                            if (tmp[j]!=null)
                            {
                                randomItem.Add( tmp[j]);
                            }
                        }

                        // Once the role has no items left, the remaining passes do nothing, so
                        // fewer than Num items may be shown.
                        if (randomItem.Count>0)
                        {
                            var getItem = randomItem[BattleHelper.RandomRange(0,randomItem.Count)];
                            await  getItem.RemoveItem(model.Model.Role);
                            getItems.Add(getItem);
                        }
                    }

                    // The reward panel opens only when at least one item was taken.
                    if (getItems.Count > 0)
                    {
                        await PrefabSingleton<UIRewardPanel>.Instance.ShowReward(getItems);
                    }
                  
                }
            }
        }
    }
}
