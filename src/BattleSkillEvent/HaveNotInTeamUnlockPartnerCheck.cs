/*
 * Condition that searches the hall's partner library for partners that are unlocked, belong to a
 * module key other than the current one, and appear in no team or battle role list. IsReach
 * filters the library through _CheckPartnerInTeam. That helper gathers BattleHelper's team roles,
 * adds the source's side in battle, and then also scans FightContent.Allies. The check passes when
 * at least one such partner exists, or, with Not set, when none does.
 */
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("检查是否有未在队伍中的不属于当前模组的已解锁伙伴")]
    public class HaveNotInTeamUnlockPartnerCheck : BattleSkillBaseCheck
    {
        [LabelText("取反")]
        public bool Not;


        public override bool IsReach(Game.BattleRole source)
        {
            // Missing hall data, partner data or library returns false, even with Not set.
            if (Singleton<HallWorld>.Instance.HallData != null
                && Singleton<HallWorld>.Instance.HallData.PartnerData != null
                && Singleton<HallWorld>.Instance.HallData.PartnerData.LibraryPartners != null)
            {
                // A library entry is kept when it is unlocked, comes from another module and is in
                // no list; its BaseData.ConfigId is the id that gets matched.
                List<PartnerLibraryData> libraryPartners = Singleton<HallWorld>.Instance.HallData.PartnerData.LibraryPartners.Where(o =>
                {
                    if (o.Unlock && o.ModuleKey != Singleton<HallWorld>.Instance.CurrentModuleKey)
                    {
                        if (!_CheckPartnerInTeam(o.BaseData.ConfigId, source))
                        {
                            return true;
                        }
                    }
                    return false;
                }).ToList();

                // With Not set, the check passes when the filtered list is empty, including when
                // no partner is unlocked from another module.
                if (Not)
                {
                    return libraryPartners.Count == 0;
                }
                return libraryPartners.Count > 0;
            }
            return false;
        }

        private bool _CheckPartnerInTeam(int partnerId, Game.BattleRole self)
        {
            // Battle roles are appended to the list returned here; the Contains checks keep a role
            // from being added twice.
            List<Game.BattleRole> team = BattleHelper.GetAllTeamRoleList();
            if (BattleHelper.IsInBattle)
            {
                if (self != null)
                {
                    // An ally source adds every ally and any other source adds every enemy; a null
                    // source, or no active battle, adds nothing.
                    if (self.IsAlly)
                    {
                        for (int i = 0; i < BattleHelper.FightContent.AllAllies.Count; i++)
                        {
                            Game.BattleRole role = BattleHelper.FightContent.AllAllies[i];
                            if (!team.Contains(role))
                            {
                                team.Add(role);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < BattleHelper.FightContent.AllEnemies.Count; i++)
                        {
                            Game.BattleNpcRole role = BattleHelper.FightContent.AllEnemies[i];
                            if (!team.Contains(role))
                            {
                                team.Add(role);
                            }
                        }
                    }
                }
            }
            // A match needs a role of type Partner whose ConfigId equals the library entry's id.
            for (int i = 0; i < team.Count; i++)
            {
                Game.BattleRole role = team[i];
                if (role != null
                    && role.Data != null
                    && role.Data.RoleType == ERoleType.Partner
                    && role.Data.ConfigId == partnerId)
                {
                    return true;
                }
            }
            // This scan of FightContent.Allies runs whether or not a battle is active.
            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
            {
                Game.BattleRole role = BattleHelper.FightContent.Allies[i];
                if (role != null
                    && role.Data != null
                    && role.Data.RoleType == ERoleType.Partner
                    && role.Data.ConfigId == partnerId)
                {
                    return true;
                }
            }
            return false;
        }
    }

}
