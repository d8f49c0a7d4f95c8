/*
 * Merges configured relation changes into an NPC's saved relation record. Run resolves the NPC,
 * then updates CurrentRecordData.RelationState.RecordData field by field: the trust skills, the
 * bribe price, the target skill with its growth, and a list of per-id relation overrides. Values
 * that mean unset (None, zero, an empty list) leave the stored data alone, so only the configured
 * parts change.
 */
using System.Threading.Tasks;
using DG.Tweening;
using Newtonsoft.Json;
using Pathfinding;
using UnityEngine;
using HeathenEngineering.SteamworksIntegration;
using LitJson;
using UnityEngine.UI;
using Sirenix.OdinInspector;

namespace GamePlayEvent.NPC
{
    [LabelText("角色修改交互记录数据")]
    [HelpLink("https://wiki.example/options#MpQ19")]
    public class RoleRelationDataOption:BaseOption
    {
        [LabelText("目标人物")]
        public TargetData Target_Role = new TargetData()
        {
            ShowType = TargetData.EShowType.Npc
        };
        [LabelText("数据修改")]
        public RoleRelationRecordData.RelationData RelationData = new RoleRelationRecordData.RelationData();
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Npc roleMode = null;
            if (Target_Role != null)
            {
                roleMode = Target_Role.GetTarget(element)?.Npc;
            }
            if (roleMode == null)
            {
                return;
            }
            // A non-empty configured list replaces the trust skills; a null or empty one clears
            // them only when IsNotTriggerTrustSkill is set.
            bool writeTrustSkill = false;
            var recordRelation = roleMode.CurrentRecordData.RelationState.RecordData;
            if (RelationData.TrustSkills == null || (RelationData.TrustSkills!=null && RelationData.TrustSkills.Count==0))
            {
                if (RelationData.IsNotTriggerTrustSkill)
                {
                    writeTrustSkill = true;
                }
            }
            else
            {
                writeTrustSkill = true;
            }
            if (writeTrustSkill)
            {
                recordRelation.TrustSkills = RelationData.TrustSkills;
            }
            // A BribedPrice of 0 counts as unset; a nonzero value, for example 50, replaces the
            // stored price.
            if (RelationData.BribedPrice!=0)
            {
                recordRelation.BribedPrice = RelationData.BribedPrice;
            }
            // SkillGrowUp is written only together with a TarSkill other than None, so a growth
            // value on its own is ignored.
            if (RelationData.TarSkill!=EExploreSkill.None)
            {
                recordRelation.TarSkill = RelationData.TarSkill;
                recordRelation.SkillGrowUp = RelationData.SkillGrowUp;
            }
            // If either list is null, nothing is merged; the stored list is not created here.
            if (recordRelation.Relations!=null && RelationData.Relations!=null)
            {
                for (int i = 0; i < RelationData.Relations.Count; i++)
                {
                    OverrideRelationData tempData = RelationData.Relations[i];
                    // Entries whose State is None are skipped entirely, including their
                    // OverrideSelect and cost-limit values.
                    if (tempData.State != MOD.ERecord.None)
                    {
                        // Entries are matched by Id against the first stored entry with that Id.
                        // An existing entry has State, OverrideSelect and
                        // OverrideRuleModuleActionCostLimit overwritten; otherwise a new entry
                        // with those values is appended. For example, stored ids {3} with
                        // configured {3 Active, 5 Active} updates 3 and adds 5.
                        OverrideRelationData saveData =
                            recordRelation.Relations.Find(o => o.Id == tempData.Id);
                        if (saveData != null)
                        {
                            saveData.State = tempData.State;
                            saveData.OverrideSelect = tempData.OverrideSelect;
                            saveData.OverrideRuleModuleActionCostLimit = tempData.OverrideRuleModuleActionCostLimit;
                        }
                        else
                        {
                            OverrideRelationData tempNewData = new OverrideRelationData();
                            tempNewData.Id = tempData.Id;
                            tempNewData.State = tempData.State;
                            tempNewData.OverrideSelect = tempData.OverrideSelect;
                            tempNewData.OverrideRuleModuleActionCostLimit = tempData.OverrideRuleModuleActionCostLimit;
                            recordRelation.Relations.Add(tempNewData);
                        }
                        // Only activating id 7 or 8 has a side effect: id 7 clears
                        // RelationState.IsBribed and id 8 clears IsPleased. Other ids and other
                        // states change only the list.
                        if (tempData.State == MOD.ERecord.Active)
                        {
                            switch (tempData.Id)
                            {
                                case 7://收买成功
                                    roleMode.CurrentRecordData.RelationState.IsBribed = false;
                                    break;
                                case 8://谋杀成功
                                    roleMode.CurrentRecordData.RelationState.IsPleased = false;
                                    break;
                            }
                        }
                    }
                }   
            }
        }
    }
}
