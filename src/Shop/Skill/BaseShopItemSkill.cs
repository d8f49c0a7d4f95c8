/*
 * Base shop item effect. Install stores the config, and Run awaits OnAction, which does nothing
 * here until a subclass overrides it.
 */
using System;
using System.Threading.Tasks;

namespace Shop.Skill
{
    public class BaseShopItemSkill
    {
        public ShopItemConfig Config;
    
        public virtual void Install(ShopItemConfig config)
        {
            Config = config;
        }

        public virtual async Task OnAction()
        {
        }
        
        public async Task Run()
        {
            await OnAction();
        }
    }
}
