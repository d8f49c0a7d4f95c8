/*
 * Battle role for the hero: Install flags it as hero, awaits data install with this role, then
 * configured buffs, traits and equipment, and calls base Install last.
 */
using System.Threading.Tasks;

namespace Game
{
    /// <summary>
    /// 玩家角色
    /// </summary>
    public class BattlePlayerRole : BattleRole
    {
        /// <summary>
        /// 转换data为HeroRoleData
        /// </summary>
        public HeroRoleData HeroData
        {
            // Null whenever Data is not a HeroRoleData.
            get { return Data as HeroRoleData; }
            set { Data = value; }
        }

        /// <summary>
        /// Being async void, this returns to its caller at the first await, so base Install can run
        /// after the caller has moved on.
        /// </summary>
        public override async void Install(bool addListener = false)
        {
            IsHero = true;
            await Data.Install(this);
            await Data.InstallConfigBuff(true);
            await Data.InstallConfigTrait();
            await Data.InstallConfigEquipAndWeapons();
            base.Install(addListener);
        }
        
        public override Task OnSelectBehavirAction(BattleRole role)
        {
            return base.OnSelectBehavirAction(role);
        }
    }
}
