/*
 * Suspends fracture penalties on a role for one dice check and puts them back when this buff is
 * removed. It needs a fracture buff on the same role to have any effect. OnAction finds the
 * fracture buff's source key and strips every extra die filed under that key from attributes,
 * skills, the custom value, current sanity and dodge. OnRemove files negative dice equal to the
 * fracture's current layer count back under the same key, skipping the configured attributes and
 * skills. The two calls share a per-role record of that key, so OnAction has to run before
 * OnRemove for the same target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 肾上腺效果。
    /// 此次骰子判定中，骨折状态不会减少 指定的属性、指定技能、指定属性。
    /// （每一次骰子判定，因为同骨折状态使用次数 受到考核，需要删除的骨折状态的属性，要先读取在删除。）
    /// 使用该buff，需要结合骨折效果一起使用
    /// </summary>
    [LabelText("肾上腺素效果")]
    public class BUff_AdrenalineOption : BaseBuffOption
    {
        /// <summary>
        /// 骨折生效时不受影响的属性 
        /// </summary>
        [LabelText("骨折生效时不受影响的属性")]
        public List<EHeroAttribute> ExceptAttrs = new List<EHeroAttribute>();
        /// <summary>
        /// 骨折生效时不受影响的技能 
        /// </summary>
        [LabelText("骨折生效时不受影响的技能")]
        public List<EExploreSkill> ExceptSkills = new List<EExploreSkill>();

        /// <summary>
        /// One record per target role, holding the fracture source key found during the last
        /// action; the ES3 attribute keeps it out of saved data.
        /// </summary>
        [ES3NonSerializable]
        private List<AdrenalineRecordData> _sourceKeyRecord = new List<AdrenalineRecordData>();
        /// <summary>
        /// A null target returns early, before any record is made, so a later OnRemove for it finds
        /// nothing and changes nothing.
        /// </summary>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
           
            if (target == null)
                return;
            // Lookup is by role reference, so one option instance can serve several roles at once,
            // each with its own record.
            AdrenalineRecordData sourceRecord = _sourceKeyRecord.Find(o => o.SourceRole == target);
            if (sourceRecord == null)
            {
                sourceRecord = new AdrenalineRecordData();
                sourceRecord.SourceRole = target;
                _sourceKeyRecord.Add(sourceRecord);
            }

            // Clearing the key first stops a key from an earlier check being reused when the
            // fracture buff has since gone away.
            sourceRecord.SourceKey = "";
            if (BuffHelper.HaveBuff(target, GameConstants.FRACTURE_BUFF_ID))
            {
                BuffData fractureBuff = BuffHelper.GetBuff(target, GameConstants.FRACTURE_BUFF_ID);
                if (fractureBuff != null)
                {
                    //本来骨折buff执行顺序比该buff要慢，但记录骨折的数据要比该buff瞬间减少回去的数据还快。
                    sourceRecord.SourceKey = fractureBuff.SourceKey;
                }

                //本次骰子检定中，清空骨折本次检定使用为目标的 骰子以及属性
                if (!string.IsNullOrEmpty(sourceRecord.SourceKey))
                {
                    // All five removals use the same key, so only dice the fracture added are
                    // dropped; dice from other sources stay on the role.
                    target.Data.RemoveExDice(EDiceValueType.Attr, sourceRecord.SourceKey);
                    target.Data.RemoveExDice(EDiceValueType.Skill, sourceRecord.SourceKey);
                    target.Data.RemoveExDice(EDiceValueType.Custom, sourceRecord.SourceKey);
                    target.Data.RemoveExtraAttrExDice(ERoleExtraAttribute.CurrentSan, sourceRecord.SourceKey);
                    target.Data.RemoveExtraAttrExDice(ERoleExtraAttribute.Dodge, sourceRecord.SourceKey);
                }

                
            }
          
            

            
          
        }

        /// <summary>
        /// Reapplies the fracture penalty that OnAction stripped, then forgets the role's record.
        /// </summary>
        public override async Task OnRemove(BuffData buff,BattleRole target)
        {
            if (target != null)
            {
                AdrenalineRecordData sourceRecord = _sourceKeyRecord.Find(o => o.SourceRole == target);
                if (sourceRecord != null)
                {
                    // If the fracture has already gone, nothing is reapplied, but the record is
                    // still dropped below.
                    BuffData fBuff = BuffHelper.GetBuff(target, GameConstants.FRACTURE_BUFF_ID);
                    if (fBuff != null)
                    {
                        // An empty key means OnAction found no fracture; the current fracture's
                        // key is taken now so the negative dice are filed where a later removal by
                        // that key will find them.
                        if (string.IsNullOrEmpty(sourceRecord.SourceKey))
                        {
                            //确保减回相同数据。
                            sourceRecord.SourceKey = fBuff.SourceKey;
                        }
                        int fLayer = fBuff.CurLayer;
                        // The penalty equals the layer count; for example, 2 layers give each
                        // non-excepted attribute and skill a die entry of -2, and the same -2 goes
                        // to custom, sanity and dodge.
                        if (fLayer > 0)
                        {
                            var roleData = target.Data;
                            foreach (var dict in roleData.Attribute.AttrDict)
                            {
                                // Excepted attributes get no negative dice back, and the same
                                // holds for excepted skills below.
                                if(ExceptAttrs != null && ExceptAttrs.Contains(dict.Key))
                                {
                                    continue;
                                }
                                dict.Value.AddDice(false, -(fLayer), sourceRecord.SourceKey);
                            }
                            for (int i = 0; i < roleData.RoleSkills.Count; ++i)
                            {
                                RoleSkill roleSkill = roleData.RoleSkills[i];
                                if (ExceptSkills != null && ExceptSkills.Contains(roleSkill.SkillType))
                                {
                                    continue;
                                }
                                roleSkill.SkillValue.AddDice(false, -(fLayer), sourceRecord.SourceKey);
                            }
                            roleData.AddExDice(EDiceValueType.Custom, -(fLayer), false, sourceRecord.SourceKey);
                            roleData.AddExtraAttrExDice(ERoleExtraAttribute.CurrentSan, -(fLayer), false,sourceRecord.SourceKey);
                            roleData.AddExtraAttrExDice(ERoleExtraAttribute.Dodge, -(fLayer), false, sourceRecord.SourceKey);
                        }
                    }
                  
                    //最后移除骨折效果记录
                    _sourceKeyRecord.Remove(sourceRecord);
                }
            }
          
        }

        /// <summary>
        /// Holds the per-role fracture key; the role itself comes from the base record type.
        /// </summary>
        [ES3NonSerializable]
        public class AdrenalineRecordData : BuffOptionRecordBaseData
        {
            public string SourceKey;
        }
    }
}
