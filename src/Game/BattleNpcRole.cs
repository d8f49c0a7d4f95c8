/*
 * Sets up an NPC battle role and decides, each round, whether its AI or the base role logic picks
 * its action. Install copies the ally flag and library key onto the role and its data, links the
 * data back to this role, reloads, attaches a new BattleBaseAI, optionally loads configured buffs,
 * traits and equipment, and calls base Install last. OnBattleFirstRound and OnSelectBehavirAction
 * use the same test: data that allows AI control on an ally hands control to the base class
 * instead of the AI.
 */
using System.Threading.Tasks;
using Game.Role.AI;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// NPC角色,主要作为敌人
    /// </summary>
    public class BattleNpcRole : BattleRole
    {
        /// <summary>
        /// 是否主角的随从
        /// </summary>
        public bool IsHeroNpc;

        /// <summary>
        /// 是否伙伴
        /// </summary>
        public bool IsPartner;

        /// <summary>
        /// 转换data为NpcRoleData
        /// </summary>
        public NpcRoleData NpcData
        {
            // Null whenever Data holds some other RoleData type.
            get { return Data as NpcRoleData; }
        }

        public string RoleLibraryKey;

        public async Task Install(RoleData data, bool isHeroNpc = false, string libraryKey = "", bool addListener = false,
            bool installConfigData = true)
        {
            IsHero = false;
            IsHeroNpc = isHeroNpc;
            RoleLibraryKey = libraryKey;
            data.RoleLibraryKey = RoleLibraryKey;
            Data = data;
            Data.Role = this;
            // Runs only after Data.Role points at this role; the AI is created after the reload.
            await Data.Role.Reload();
            data.AI = new BattleBaseAI();
            data.AI.Install(this);
            // Partner roles skip all three config loads even when installConfigData is true;
            // otherwise buffs, traits and equipment are awaited in that order.
            if (installConfigData && data.RoleType != ERoleType.Partner)
            {
                await Data.InstallConfigBuff(true);
                await Data.InstallConfigTrait();
                await Data.InstallConfigEquipAndWeapons();
            }

            // base Install comes last, once data and AI are in place.
            base.Install(addListener);
        }

        /// <summary>
        /// 战斗开始刚进入战斗场景时
        /// </summary>
        public override async Task OnBattleFirstRound()
        {
            await base.OnBattleFirstRound();
            // Controllable allies skip the AI's first-round hook.
            bool CanControlnHeroRoleAI = Data.CanControlAI && IsAlly;
            if (Data.AI != null && !CanControlnHeroRoleAI)
            {
                await Data.AI.OnBattleFirstRound();
            }
        }

        public override async Task OnSelectBehavirAction(BattleRole role)
        {
            IsActionSelectionFinish = false;
            IsActionDecision = false;
            if (Data == null)
            {
                // With no data, both flags are set true and the method returns without asking the
                // AI.
                Debug.LogError("选取行动时data为空");
                IsActionSelectionFinish = true; //设置完成行动
                IsActionDecision = true; //进行决策
                return;
            }

            // A controllable ally goes through base selection; the AI then only has its Self
            // updated to the given role.
            if (Data.CanControlAI && IsAlly)
            {
                await base.OnSelectBehavirAction(role);
                if (Data.AI != null)
                {
                    Data.AI.Self = role;
                }
            }
            else
            {
                if (Data.AI != null)
                {
                    await Data.AI.EnterAction(role, false);
                }

                // AI-driven roles finish selection at once, but only enemies also mark the
                // decision as made, so an AI-driven ally leaves IsActionDecision false.
                IsActionSelectionFinish = true;
                if (!IsAlly)
                {
                    IsActionDecision = true;
                }
            }
        }
    }
}
