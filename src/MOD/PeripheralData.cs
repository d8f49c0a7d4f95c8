/*
 * Global tuning data grouped into inspector tabs: point budgets and limits for building role
 * cards, costs for creating, rebuilding and restoring roles, trait slots, mythical item projection
 * prices, and the skill check options used by the shop, battle settlement and movement tag checks.
 * Models is a runtime-only list that is neither saved nor shown.
 */
using Game;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System.Collections.Generic;
using UnityEngine;

namespace MOD
{
    public class PeripheralData : MOD_ES3Data
    {
        /// <summary>
        /// Attribute settings for role creation: a step size, a starting value, a lower and an
        /// upper bound, and a pool of points to spend.
        /// </summary>
        [LabelText("属性单位点数")]
        [TabGroup("车卡", false)]
        public int AttrElementPoint;
        [LabelText("属性初始值")]
        [TabGroup("车卡", false)]
        public int OriginalAttrPoint;
        [LabelText("属性最小值")]
        [TabGroup("车卡", false)]
        public int AttrMinPoint;
        [LabelText("属性最大值")]
        [TabGroup("车卡", false)]
        public int AttrMaxPoint;
        [LabelText("属性点数")]
        [TabGroup("车卡", false)]
        public int AttrPoint;
        /// <summary>
        /// Skill counterpart of the attribute settings; there is no single maximum here, because
        /// normal and specialty skills have separate caps, and AtLeastSkillPoint sets a guaranteed
        /// minimum.
        /// </summary>
        [LabelText("技能单位点数")]
        [TabGroup("车卡", false)]
        public int SkillElementPoint;
        [LabelText("技能初始值")]
        [TabGroup("车卡", false)]
        public int OriginalSkillPoint;
        [LabelText("技能最小值")]
        [TabGroup("车卡", false)]
        public int SkillMinPoint;
        [LabelText("技能点数")]
        [TabGroup("车卡", false)]
        public int SkillPoint;
        [LabelText("保底技能点数")]
        [TabGroup("车卡", false)]
        public int AtLeastSkillPoint;
        [LabelText("普通技能最大点数")]
        [TabGroup("车卡", false)]
        public int NormalSkillMaxPoint;
        [LabelText("特长技能最大点数")]
        [TabGroup("车卡", false)]
        public int GoodAtSkillMaxPoint;
        [LabelText("重构角色的时空点数花费")]
        [TabGroup("车卡", false)]
        public int RestructureCost;
        [LabelText("恢复角色的时空点数花费")]
        [TabGroup("车卡", false)]
        public int RecoverCost;
        [LabelText("新创建角色卡时空点数花费")]
        [TabGroup("车卡", false)]
        public int AddRoleCost;
        [LabelText("特质配置")]
        [TabGroup("车卡", false)]
        public RoleTraitConfig TraitConfig = new RoleTraitConfig();
        /// <summary>
        /// One entry per projection price grade with its cost.
        /// </summary>
        [LabelText("投影配置")]
        [TabGroup("神话物品", false)]
        public List<MythicalItemProjectionData> ProjectionDatas = new List<MythicalItemProjectionData>();
        [LabelText("议价技能选项")]
        [TabGroup("商店界面", false)]
        public CheckSelectOperationData ShopCheckSelect = new CheckSelectOperationData();
        [LabelText("搜寻战利品技能选项")]
        [TabGroup("战斗结算界面", false)]
        public CheckSelectOperationData BattleOverCheckSelect = new CheckSelectOperationData();
        [TabGroup("运动tag检定选项", false)]
        public CheckSelectOperationData MoveTagCheckSelect = new CheckSelectOperationData();

        /// <summary>
        /// The getter recreates the backing list when it is null, so callers never receive null;
        /// ShowIf false hides it and ES3 skips it.
        /// </summary>
        [ShowIf("@false")]
        [ES3NonSerializable]
        public List<ChooseModelData> Models
        {
            get
            {
                if (this._allModules == null)
                {
                    this._allModules = new List<ChooseModelData>();
                }
                return this._allModules;
            }
        }
        [HideInInspector]
        [ES3NonSerializable]
        private List<ChooseModelData> _allModules = new List<ChooseModelData>();
    }

    /// <summary>
    /// Holds one integer per trait slot chosen during role creation: encounter, personality, belief
    /// and two experience slots.
    /// </summary>
    public class RoleTraitConfig : MOD_ES3Data
    {
        [LabelText("遭遇")]
        public int EncounterTrait;
        [LabelText("人格")]
        public int PersonalityTrait;
        [LabelText("信念")]
        public int ConceptTrait;
        [LabelText("经历1")]
        public int ExperienceTrait;
        [LabelText("经历2")]
        public int ExperienceTraitB;
    }
}
