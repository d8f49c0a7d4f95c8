/*
 * Summons a role next to each target of a battle skill, using either a fixed character id or a
 * random partner from the hall's library. In partner mode the library is filtered to unlocked
 * partners from another module that are not already fielded, and one is picked at random. A
 * resulting id of zero or less summons nothing. Each target then gets one summon, anchored on the
 * target or on the last role of the target's side, and the configured effect is passed along.
 */
using UnityEngine;
using Game;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BattleSkillEvent
{
    /// <summary>
    /// Display settings for a summon's appearance; DelayTime is hidden in the inspector unless
    /// IsUnBlock is set.
    /// </summary>
    public class RoleEffectShowData : MOD_ES3Data
    {
        [LabelText("不阻塞")]
        public bool IsUnBlock;

        [ShowIf("@IsUnBlock", true)]
        [LabelText("延迟时间")]
        public float DelayTime;
        
        public MOD.EffectShowData FinalEffect = new MOD.EffectShowData();
    }

    [LabelText("召唤出召唤物")]
    [HelpLink("https://help.example/battle-skill-options#Mz5xt")]
    public class AddSummonRoleOption : BattleSkillBaseOption
    {
        /// <summary>
        /// IsBack and AddToEnd hide each other in the inspector, so normally only one of them is
        /// set.
        /// </summary>
        [ShowIf("@AddToEnd == false", true)]
        [LabelText("召唤到目标后方")]
        public bool IsBack;

        /// <summary>
        /// Hidden when AddPartner is set, because the id then comes from the random library pick.
        /// </summary>
        [ShowIf("@AddPartner == false", true)]
        [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
        [LabelText("召唤物id")]
        public int CharacterId;

        [LabelText("随机召唤未在队伍中的不属于当前模组的已解锁伙伴")]
        public bool AddPartner;

        [ShowIf("@IsBack == false", true)]
        [LabelText("召唤到队列末尾")]
        public bool AddToEnd;

        [LabelText("召唤物效果")]
        public RoleEffectShowData FinalEffect = new RoleEffectShowData();

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        { 
            if (data == null)
            {
                return;
            }
            if(BattleHelper.IsInBattle == false)
            {
                return;
            }
            // Stays zero if partner mode finds no hall data or no eligible partner, which makes
            // the summon loop below skip.
            int characterId = 0;
            if (this.AddPartner == true)
            {
                //从库内随机抽取已解锁、不属于当前模组且未在队伍中的伙伴
                if (Singleton<HallWorld>.Instance.HallData != null &&
                    Singleton<HallWorld>.Instance.HallData.PartnerData != null &&
                    Singleton<HallWorld>.Instance.HallData.PartnerData.LibraryPartners != null)
                { 
                    // A partner qualifies only if it is unlocked, belongs to a module other than
                    // the current one, and _CheckPartnerInTeam reports it as not fielded.
                    List<PartnerLibraryData> list = Singleton<HallWorld>.Instance.HallData.PartnerData.LibraryPartners.Where(o => {

                        return o != null &&
                        o.Unlock &&
                        o.ModuleKey != Singleton<HallWorld>.Instance.CurrentModuleKey &&
                        this._CheckPartnerInTeam(o.BaseData.ConfigId, data.Self) == false;
                    }).ToList();
                    if (list.Count > 0)
                    {
                        // Picks an index with RandomRange(0, list.Count); with three eligible
                        // partners the call is RandomRange(0, 3).
                        int index = BattleHelper.RandomRange(0, list.Count);
                        characterId = list[index].BaseData.ConfigId;
                    }
                }
            }
            else
            {
                characterId = this.CharacterId;
            }
          
            if (characterId > 0)
            {
                // One summon is made per target, so two targets produce two summons of the same
                // id.
                for (int i = 0; i < data.Targets.Count; i++)
                {
                    BattleRole target = data.Targets[i];
                    // AddToEnd anchors on the last entry of Allies or CurWaveEnemies, chosen by
                    // the target's side, and passes false as the third argument; otherwise the
                    // target itself is the anchor with !IsBack.
                    if (this.AddToEnd)
                    {
                        BattleRole targetToAdd = null;
                        if (target.IsAlly)
                        {
                            targetToAdd = BattleHelper.FightContent.Allies.Last();
                        }
                        else
                        {
                            targetToAdd = BattleHelper.FightContent.CurWaveEnemies.Last();
                        }
                        await BattleHelper.FightContent.AddSummonRole(targetToAdd, characterId, false, this.AddPartner, "", null, finalEffect: this.FinalEffect);
                    }
                    else
                    {
                        await BattleHelper.FightContent.AddSummonRole(target, characterId, !this.IsBack, this.AddPartner, "", null, finalEffect: this.FinalEffect);
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether a partner with the given config id is already fielded. It starts from
        /// GetAllTeamRoleList and, in battle, adds every role from the caster's side (AllAllies for
        /// an ally caster, AllEnemies otherwise) while skipping duplicates. It then checks
        /// partner-type roles in that list, and finally in the current Allies.
        /// </summary>
        private bool _CheckPartnerInTeam(int partnerId, BattleRole self)
        {
            List<BattleRole> allTeamRoleList = BattleHelper.GetAllTeamRoleList(); 
            if (BattleHelper.IsInBattle == true && self != null)
            {
                if(self.IsAlly == true)
                {
                    for (int i = 0; i < BattleHelper.FightContent.AllAllies.Count; i++)
                    {
                        BattleRole o = BattleHelper.FightContent.AllAllies[i];
                        if (!allTeamRoleList.Contains(o))
                        {
                            allTeamRoleList.Add(o);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < BattleHelper.FightContent.AllEnemies.Count; i++)
                    {
                        BattleNpcRole o = BattleHelper.FightContent.AllEnemies[i];
                        if (!allTeamRoleList.Contains(o))
                        {
                            allTeamRoleList.Add(o);
                        }
                    }
                }
              
            }
            for (int i = 0; i < allTeamRoleList.Count; i++)
            {
                BattleRole o = allTeamRoleList[i];
                // Only roles typed Partner count, so a non-partner with the same config id does
                // not block the pick.
                if (o.Data != null && o.Data.RoleType == ERoleType.Partner)
                {
                    if (o.Data.ConfigId == partnerId)
                    {
                        return true;
                    }
                }
            }
            // Current allies are checked on their own as well, which covers the case outside
            // battle where the side lists were not merged in.
            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
            {
                BattleRole ally = BattleHelper.FightContent.Allies[i];
                if (ally.Data != null && ally.Data.RoleType == ERoleType.Partner)
                {
                    if (ally.Data.ConfigId == partnerId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
