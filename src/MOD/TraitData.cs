/*
 * Defines a trait as a config sheet: basic identity and limits, three TraitEventData sets applied
 * at creation, on waking and on sleeping, extra trigger rules for belief and madness traits, and
 * the costs of switching between awake and asleep. TraitEventData is where behaviour runs:
 * SetActive toggles its always-on options, the Trigger overloads run the options matching a
 * gameplay, role or time event while counting uses per role, and TriggerRemove undoes everything.
 * Counting goes through TraitHelper keyed by role and trait id, and every Trigger call first
 * checks BattleHelper.CanTriggerTraitEffect.
 */
using Game;
using Sirenix.OdinInspector;
using System.Collections.Generic;

namespace MOD
{
    public class TraitData : BaseSheetData
    {
        public const string FolderName = "Game/Trait";
        [LabelText("特质id")]
        [TabGroup("基础信息", false)]
        public int Id;
        [LabelText("特质类型")]
        [TabGroup("基础信息", false)]
        public ETraitType Type;
        /// <summary>
        /// Defaults to true, so a new trait can be obtained at role creation unless this is turned
        /// off.
        /// </summary>
        [LabelText("创建角色时能够获取")]
        [TabGroup("基础信息", false)]

        public bool IsCanCreateGet = true;
        [LabelText("可重复获得")]
        [TabGroup("基础信息", false)]
        public bool CanRepeate;
        /// <summary>
        /// Per-module limit set in config; the Trigger methods read the limit from the
        /// MOD_Dynamic_Trait passed in, not from this field.
        /// </summary>
        [LabelText("同一模组中的触发次数限制")]
        [TabGroup("基础信息", false)]
        public int TriggerLimit;
        [TabGroup("基础信息", false)]
        [LabelText("名字")]
        public LocalizationTraitKeyData Localization_Name = new LocalizationTraitKeyData();
        [TabGroup("基础信息", false)]
        [LabelText("描述")]
        public LocalizationTraitKeyData Localization_Des = new LocalizationTraitKeyData();


        /// <summary>
        /// Not created by default, unlike the lists below, so it stays null unless configured.
        /// </summary>
        [TabGroup("特质效果-创建时效果", false)]
        public TraitEventData CreateEvent;

        [TabGroup("特质效果-唤醒时效果", false)]
        public TraitEventData WakeEvent;

        [TabGroup("特质效果-沉睡时效果", false)]
        public TraitEventData SleepyEvent;

        [TabGroup("特质效果额外触发配置", false)]
        [LabelText("信念特质额外触发配置")]
        public List<ConceptTraitTriggerData> ConceptTraitTriggerDatas = new List<ConceptTraitTriggerData>();
        [TabGroup("特质效果额外触发配置", false)]
        [LabelText("疯狂特质转沉睡的触发配置")]
        public List<CrazyTraitTriggerData> CrazyTraitTriggerDatas = new List<CrazyTraitTriggerData>();

        [TabGroup("切换消耗配置", false)]
        [LabelText("苏醒到沉睡消耗")]
        public InterludeExtraData ActiveToHideCustom = new InterludeExtraData();
        [TabGroup("切换消耗配置", false)]
        [LabelText("沉睡到苏醒消耗")]
        public InterludeExtraData HideToActiveCustom = new InterludeExtraData();

        /// <summary>
        /// The numeric Id as text names this sheet within FolderName.
        /// </summary>
        public override string GetConfigName()
        {
            return this.Id.ToString();
        }

        public override string GetFolderName()
        {
            return FolderName;
        }

        /// <summary>
        /// Both return the localized text of the stored key.
        /// </summary>
        public string GetName()
        {
            return Localization_Name.GetValue();
        }

        public string GetDes()
        {
            return Localization_Des.GetValue();
        }
    }

    [OnStateUpdate("@$property.State.Expanded = true")]
    public class TraitEventData : MOD_ES3Data
    {
        /// <summary>
        /// Always-on options switched by SetActive and undone by TriggerRemove.
        /// </summary>
        [TabGroup("开关效果", false)]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<TraitEvent.BaseTraitOption> Inherent = new List<TraitEvent.BaseTraitOption>();

        [LabelText("效果描述")]
        public LocalizationTraitKeyData Localization_Functin = new LocalizationTraitKeyData();

        /// <summary>
        /// Event-driven entries; each names one event and the options to run when it fires.
        /// </summary>
        [TabGroup("触发效果", false)]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<TriggerFunctionData> Triggers = new List<TriggerFunctionData>();

        /// <summary>
        /// 开启
        /// </summary>
        public async System.Threading.Tasks.Task SetActive(bool isActive, RoleData role, MOD_Dynamic_Trait trait)
        {
            // Options are awaited one at a time in list order, so each finishes before the next
            // starts; isActive picks Active or UnActive for all of them.
            for (int i = 0; i < this.Inherent.Count; i++)
            {
                if (isActive)
                {
                    await this.Inherent[i].Active(role, trait);
                }
                else
                {
                    await this.Inherent[i].UnActive(role, trait);
                }
            }
        }

        /// <summary>
        /// 触发
        /// </summary>
        public async System.Threading.Tasks.Task Trigger(EGameEvent_GamePlay eventId, RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            // Nothing runs while trait effects are disabled, and a positive limit that the role's
            // count for this trait has already reached stops the call before any option runs; a
            // limit of 0 or less means unlimited. Example: limit 2 with a count of 2 returns at
            // once.
            if (BattleHelper.CanTriggerTraitEffect == false) return;
            if (trait.TriggerCountLimit > 0)
            {
                if (TraitHelper.GetTraitTriggerCount(role, trait.Id) >= trait.TriggerCountLimit)
                {
                    return;
                }
            }
            // The count goes up at most once per call. It is added after a matching entry's
            // options finish, and only for an entry that has options and does not set
            // NotTriggerCountAdd; the limit is not checked again, so with two matching entries
            // both run even if the first brings the count to the limit.
            bool triggerCountAdd = false;
            for (int i = 0; i < this.Triggers.Count; i++)
            {
                if (this.Triggers[i].TriggerType == eventId)
                {
                    for (int index = 0; index < this.Triggers[i].Options.Count; index++)
                    {
                        await this.Triggers[i].Options[index].Active(role, trait, param);
                    }
                    if (triggerCountAdd == false && this.Triggers[i].Options.Count > 0 && this.Triggers[i].NotTriggerCountAdd == false)
                    {
                        TraitHelper.AddTraitTriggerCount(role, trait.Id);
                        triggerCountAdd = true;
                    }
                }
            }
        }
        /// <summary>
        /// 触发
        /// </summary>
        public async System.Threading.Tasks.Task Trigger(EGameEvent_Role eventId, RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            // Same flow as the gameplay overload, matching entries on RoleTriggerType instead.
            if (BattleHelper.CanTriggerTraitEffect == false) return;
            if (trait.TriggerCountLimit > 0)
            {
                if (TraitHelper.GetTraitTriggerCount(role, trait.Id) >= trait.TriggerCountLimit)
                {
                    return;
                }
            }
            bool triggerCountAdd = false;
            for (int i = 0; i < this.Triggers.Count; i++)
            {
                if (this.Triggers[i].RoleTriggerType == eventId)
                {
                    for (int index = 0; index < this.Triggers[i].Options.Count; index++)
                    {
                        await this.Triggers[i].Options[index].Active(role, trait, param);
                    }
                    if (triggerCountAdd == false && this.Triggers[i].Options.Count > 0 && this.Triggers[i].NotTriggerCountAdd == false)
                    {
                        TraitHelper.AddTraitTriggerCount(role, trait.Id);
                        triggerCountAdd = true;
                    }
                }
            }
        }
        /// <summary>
        /// 触发
        /// </summary>
        public async System.Threading.Tasks.Task Trigger(EGameEvent_Time eventId, RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            // Same flow again, matching on TimeTriggerType.
            if (BattleHelper.CanTriggerTraitEffect == false) return;
            if (trait.TriggerCountLimit > 0)
            {
                if (TraitHelper.GetTraitTriggerCount(role, trait.Id) >= trait.TriggerCountLimit)
                {
                    return;
                }
            }
            bool triggerCountAdd = false;
            for (int i = 0; i < this.Triggers.Count; i++)
            {
                if (this.Triggers[i].TimeTriggerType == eventId)
                {
                    for (int index = 0; index < this.Triggers[i].Options.Count; index++)
                    {
                        await this.Triggers[i].Options[index].Active(role, trait, param);
                    }
                    if (triggerCountAdd == false && this.Triggers[i].Options.Count > 0 && this.Triggers[i].NotTriggerCountAdd == false)
                    {
                        TraitHelper.AddTraitTriggerCount(role, trait.Id);
                        triggerCountAdd = true;
                    }
                }
            }
        }

        /// <summary>
        /// Calls UnActive on every inherent option, then on every option of every trigger entry
        /// whatever its event, with no enable check and no count change.
        /// </summary>
        public async System.Threading.Tasks.Task TriggerRemove(RoleData role, MOD_Dynamic_Trait trait)
        {
            for (int i = 0; i < this.Inherent.Count; i++)
            {
                await this.Inherent[i].UnActive(role, trait);
            }
            for (int i = 0; i < this.Triggers.Count; i++)
            {
                for (int index = 0; index < this.Triggers[i].Options.Count; index++)
                {
                    await this.Triggers[i].Options[index].UnActive(role, trait);
                }
            }
        }
        /// <summary>
        /// One event hook: the inspector shows each event field only while the other two are None,
        /// so normally one family is set; NotTriggerCountAdd lets the entry run without using up
        /// the trait's trigger count.
        /// </summary>
        public class TriggerFunctionData:MOD_ES3Data
        {
            [ShowIf("@RoleTriggerType == EGameEvent_Role.None && TimeTriggerType == EGameEvent_Time.None")]
            public EGameEvent_GamePlay TriggerType;
            [ShowIf("@TriggerType == EGameEvent_GamePlay.None && TimeTriggerType == EGameEvent_Time.None")]
            public EGameEvent_Role RoleTriggerType;
            [ShowIf("@RoleTriggerType == EGameEvent_Role.None && TriggerType == EGameEvent_GamePlay.None")]
            public EGameEvent_Time TimeTriggerType;
            [LabelText("不添加触发次数")]
            public bool NotTriggerCountAdd;
            public List<TraitEvent.BaseTraitOption> Options = new List<TraitEvent.BaseTraitOption>();
        }
    }
    /// <summary>
    /// Extra trigger rule for belief traits: a trigger point, an optional skill filter picked from
    /// a dropdown, and an accumulated trigger count that defaults to 1.
    /// </summary>
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class ConceptTraitTriggerData : MOD_ES3Data
    {
        [LabelText("触发节点")]
        public EConceptTraitTrigger Trigger;
        [LabelText("探索技能")]
        [ValueDropdown("GetSkillId")]
        [ShowIf("@Trigger == EConceptTraitTrigger.UseSkillSuccessInExplore")]
        public int ExploreSkill;
        [LabelText("战斗技能")]
        [ValueDropdown("GetSkillId")]
        [ShowIf("@Trigger == EConceptTraitTrigger.UseSkillSuccessInBattle")]
        public int BattleSkill;
        /// <summary>
        /// Shown only for triggers that happen in battle, as decided by IsTriggerInBattle.
        /// </summary>
        [LabelText("是否允许在探索技能的发起战斗中触发")]
        [ShowIf("@IsTriggerInBattle == true")]
        public bool EnableTriggerInRelationBattle;
        /// <summary>
        /// True for the seven battle triggers listed: skill success, defeating a human or a
        /// monster, healing others, searching a body, scaring a human and a successful charm.
        /// </summary>
        public bool IsTriggerInBattle
        {
            get
            {
                return this.Trigger == EConceptTraitTrigger.UseSkillSuccessInBattle 
                    || this.Trigger == EConceptTraitTrigger.DefeateHumanInBattle
                    || this.Trigger == EConceptTraitTrigger.DefeateMonsterInBattle
                    || this.Trigger == EConceptTraitTrigger.HealOtherInBattle
                    || this.Trigger == EConceptTraitTrigger.SearchBodyInBattle
                    || this.Trigger == EConceptTraitTrigger.ScareHumanInBattle
                    || this.Trigger == EConceptTraitTrigger.CharmSuccessInBattle
                    ;
            }
        }
        /// <summary>
        /// Feeds the skill dropdowns: the relation config list for the explore skill trigger, the
        /// role skill id list for the battle skill trigger, and an empty list for any other
        /// trigger.
        /// </summary>
        public ValueDropdownList<int> GetSkillId()
        {
            ValueDropdownList<int> list = new ValueDropdownList<int>();
            switch (this.Trigger)
            {
                case EConceptTraitTrigger.UseSkillSuccessInExplore:
                    list = MODHelper.EditorConfigRelationList;
                    break;
                case EConceptTraitTrigger.UseSkillSuccessInBattle:
                    list = MODHelper.EditorRoleSkillIdList;
                    break;
            }
            return list;
        }
        [LabelText("触发累计次数")]
        public int TriggerCount = 1;
    }
    /// <summary>
    /// Rule for moving a madness trait to sleep: a trigger point and the accumulated count, which
    /// defaults to 1.
    /// </summary>
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class CrazyTraitTriggerData : MOD_ES3Data
    {
        [LabelText("触发节点")]
        public ECrazyTraitTrigger Trigger;
        [LabelText("触发累计次数")]
        public int TriggerCount = 1;
    }
}
