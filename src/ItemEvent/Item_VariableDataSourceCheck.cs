/*
 * Item conditions, each answering IsReach for an item and the role holding it. They test whether
 * the role has tracked sources for one stat tied to the item's source key, whether the item
 * process panel is open, or whether the role is in a given life state. The last checks whether a
 * battle record exists or its count meets a comparison. Three of the four offer a Not flag that
 * inverts the result.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace ItemEvent {
    [LabelText("检查数据是否有跟踪来源的记录")]
    public class Item_VariableDataSourceCheck : BaseItemCheck {
        /// <summary>
        /// Each stat field is shown only while the other two are None, but all three are still
        /// passed to HaveTrackSources.
        /// </summary>
        [LabelText("基础属性"), ShowIf("@Skill == EExploreSkill.None && ExtraAttr == ERoleExtraAttribute.None")]
        public EHeroAttribute Attribute;

        [LabelText("技能"), ShowIf("@Attribute == EHeroAttribute.None && ExtraAttr == ERoleExtraAttribute.None")]
        public GamePlayEvent.EExploreSkill Skill;

        [LabelText("二级属性"), ShowIf("@Attribute == EHeroAttribute.None && Skill == EExploreSkill.None")]
        public ERoleExtraAttribute ExtraAttr;

        /// <summary>
        /// 是否达成条件
        /// </summary>
        public override bool IsReach(MOD_Dynamic_Item itemData, Game.BattleRole source) {
            // A null item fails; source is passed on as given.
            if (itemData == null) {
                return false;
            }

            return BattleHelper.HaveTrackSources(source, Attribute, Skill, ExtraAttr, itemData.SourceKey);
        }
    }

    [LabelText("检查是否在加工中")]
    public class Item_IsInItemProcessCheck : BaseItemCheck {
        [LabelText("取反")]
        public bool Not;

        /// <summary>
        /// Ignores the item and the role and reads only the panel's open state.
        /// </summary>
        public override bool IsReach(MOD_Dynamic_Item itemData, Game.BattleRole source) {
            if (Not) {
                return !PrefabSingleton<UIItemProcessPanel3>.Instance.IsOpen;
            }

            return PrefabSingleton<UIItemProcessPanel3>.Instance.IsOpen;
        }
    }

    [LabelText("检查生命状态")]
    public class Item_SelfLifeStateCheck : BaseItemCheck 
    {
        [LabelText("生命状态")]
        public ELifeState LifeState;
        
        [LabelText("取反")]
        public bool Not;
        
        public override bool IsReach(MOD_Dynamic_Item itemData, Game.BattleRole source) 
        {
            // A null role fails even when Not is set.
            if (source == null) {
                return false;
            }

            if (Not)
            {
                return !(source.Data.LifeState == this.LifeState);
            }
            
            return source.Data.LifeState == LifeState;
        }
    }

    [LabelText("检查战斗记录")]
    public class Item_BattleRecordCheck : BaseItemCheck
    {
        public string Key;
        
        [LabelText("检查记录次数")]
        public bool IsCompareValue;
        
        [ShowIf("@IsCompareValue == true"), LabelText("对比类型")]
        public MOD.ECompareType CompareType;
        
        [ShowIf("@IsCompareValue == true"), LabelText("对比值")]
        public int CompareValue;
        
        [ShowIf("@IsCompareValue == false"), LabelText("取反")]
        public bool Not;
        
        /// <summary>
        /// 是否达成条件
        /// </summary>
        public override bool IsReach(MOD_Dynamic_Item itemData, Game.BattleRole source) 
        { 
            // Outside battle every mode fails, including the Not case.
            if (!BattleHelper.IsInBattle) {
                return false;
            }

            if (IsCompareValue)
            {
                var record = BattleHelper.FightContent.GerBattleRecord(Key);
                // A missing record falls through to false for any CompareType.
                if (record != null)
                {
                    var value = record.Count;
                    // The comparison type, the configured value and the record count are handed to
                    // CheckCompareResult in that order.
                    return BattleHelper.CheckCompareResult(CompareType, CompareValue, value);
                }
            }
            else
            {
                // Not is read only when IsCompareValue is false, which is also when the inspector
                // shows it.
                if (Not)
                {
                    return !BattleHelper.FightContent.HaveBattleRecord(Key);
                }
                return BattleHelper.FightContent.HaveBattleRecord(Key);
            }

            return false;
        }
    }
}
