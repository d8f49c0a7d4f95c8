/*
 * Runs a hidden dice check against one target role's skill, attribute or extra attribute, then
 * triggers either the success list or the fail list. Run first builds a CheckDiceData through
 * GetCheckDiceData, which resolves Target_Role to a MOD_Entity_Role and fills the data from the
 * first of CheckSkill, CheckAttr and CheckDialogSkill that is not None. Unless CheckDifficulty is
 * Fail, the UIDicePanel rolls, and afterwards its IsCheckVec flag chooses the branch. SuccessOpts
 * and FailOpts are cached views over the serialized ConfigSuccessOpts and ConfigFailOpts lists.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Sirenix.Serialization;
using UnityEngine;

namespace GamePlayEvent
{
    [LabelText("暗骰检定")]
    [HelpLink("https://docs.example/event-options#CIquc")]
    public class DarkDiceCheckOption : BaseOption
    {
        /// <summary>
        /// Resolved again on every run inside GetCheckDiceData; it defaults to the NPC display
        /// type.
        /// </summary>
        public TargetData Target_Role=new TargetData()
        {
            ShowType = TargetData.EShowType.Npc
        };

        /// <summary>
        /// Passed to the dice panel as the difficulty of the roll. The value Fail skips the roll
        /// and goes straight to the success list.
        /// </summary>
        [LabelText("检测难度")]
        public EDiceResult CheckDifficulty = EDiceResult.Success;

        [LabelText("检测的技能")]
        [ShowIf("@CheckAttr== EHeroAttribute.None&&CheckDialogSkill == ERoleExtraAttribute.None")]
        public EExploreSkill CheckSkill;

        [LabelText("检测属性")]
        [ShowIf("@CheckSkill== EExploreSkill.None&&CheckDialogSkill == ERoleExtraAttribute.None")]
        public EHeroAttribute CheckAttr;

        [LabelText("检测额外属性")]
        [ShowIf("@CheckAttr== EHeroAttribute.None&&CheckSkill== EExploreSkill.None")]
        public ERoleExtraAttribute CheckDialogSkill;

        [ObsoleteRead]
        public List<IOptionFunction> SuccessOpts
        {
            get
            {
                GameHelper.BaseOptionToList(ref _cachSuccessOpts, ConfigSuccessOpts);
                return _cachSuccessOpts;
            }
            set
            {
                ConfigSuccessOpts=GameHelper.BaseOptionAddList(ConfigSuccessOpts,value);
            }
        }
        
        /// <summary>
        /// Runtime-only cache rebuilt from ConfigSuccessOpts on each read of SuccessOpts; it is not
        /// saved by ES3.
        /// </summary>
        [ES3NonSerializable]
        private List<IOptionFunction> _cachSuccessOpts=new List<IOptionFunction>();
        
        [ObsoleteRead]
        public List<IOptionFunction> FailOpts
        {
            get
            {
                GameHelper.BaseOptionToList(ref _cachFailOpts, ConfigFailOpts);
                return _cachFailOpts;
            }
            set
            {
                ConfigFailOpts=GameHelper.BaseOptionAddList(ConfigFailOpts,value);
            }
        }
        
        /// <summary>
        /// Runtime-only cache rebuilt from ConfigFailOpts on each read of FailOpts; it is not saved
        /// by ES3.
        /// </summary>
        [ES3NonSerializable]
        private List<IOptionFunction> _cachFailOpts=new List<IOptionFunction>();

        [LabelText("成功回调")]
        public List<BaseOption> ConfigSuccessOpts = new List<BaseOption>();

        [LabelText("失败回调")]
        public List<BaseOption> ConfigFailOpts = new List<BaseOption>();
        
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            var checkData = GetCheckDiceData(element);
            // checkData is handed to Roll as returned, including null when the target could not be
            // resolved to a role.
            if (CheckDifficulty != EDiceResult.Fail)
            {
                await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.DarkNotBigAll, checkData, false,
                    this.CheckDifficulty);    
            }
            // With Fail difficulty no roll took place, and the success list runs unconditionally.
            if (CheckDifficulty == EDiceResult.Fail)
            {
                await BattleHelper.TriggerOpts(SuccessOpts, element);
            }
            else
            {
                // IsCheckVec is read from the panel after the awaited roll, so it holds the
                // outcome of this roll.
                if (PrefabSingleton<UIDicePanel>.Instance.IsCheckVec)
                {
                    await BattleHelper.TriggerOpts(SuccessOpts, element);
                }
                else
                {
                    await BattleHelper.TriggerOpts(FailOpts, element);
                }
            }
        }

        /// <summary>
        /// Returns null when Target_Role is null, when its target resolves to null, or when the
        /// target is not a MOD_Entity_Role. Otherwise it returns the data built from that role's
        /// RoleData.
        /// </summary>
        public CheckDiceData GetCheckDiceData(MOD_Entity_BaseUnit element)
        {
            if (Target_Role != null)
            {
                var role = Target_Role.GetTarget(element);
                if (role == null)
                {
                    return null;
                }
                MOD_Entity_Role roleInfo = role as MOD_Entity_Role;
                if (roleInfo != null)
                {
                    var data = roleInfo.GetRoleData();
                    return _GetCheckData(data);
                }
            }
            return null;
        }

        /// <summary>
        /// Fills one CheckDiceData from the first check field that is not None. For example, with
        /// CheckSkill None and CheckAttr set, RollType becomes Attr and RollId becomes
        /// (int)CheckAttr. If all three fields are None, it logs an error and still returns data
        /// with only IsDarkDice set.
        /// </summary>
        private CheckDiceData _GetCheckData(RoleData roleData)
        {
            CheckDiceData checkData = new CheckDiceData();
            if (CheckSkill != EExploreSkill.None)
            {
                checkData.TypeName = BattleHelper.GetLocalizationKeyData(this.CheckSkill).GetValue();
                // GetDiceCheckValue receives the chosen enum in its own slot and None in the other
                // slots. Each branch below follows this same pattern.
                checkData.CheckValue = BattleHelper.GetDiceCheckValue(roleData.Role, CheckSkill, EHeroAttribute.None, ERoleExtraAttribute.None, EExploreSkill.None, false);
                checkData.RollType = EDiceValueType.Skill;
                checkData.RollId = (int)CheckSkill;
                checkData.CheckSkill = this.CheckSkill;
                // Only the skill branch marks the detail data as a skill check.
                checkData.CheckDetailAddData.IsSkillCheck = true;
            }
            else if (CheckAttr != EHeroAttribute.None)
            {
                checkData.TypeName = BattleHelper.GetLocalizationKeyData(this.CheckAttr).GetValue();
                checkData.CheckValue = BattleHelper.GetDiceCheckValue(roleData.Role, EExploreSkill.None, CheckAttr, ERoleExtraAttribute.None, EExploreSkill.None, false);
                checkData.RollType = EDiceValueType.Attr;
                checkData.RollId = (int)CheckAttr;
                checkData.RoleAttr = this.CheckAttr;
            }
            else if (CheckDialogSkill != ERoleExtraAttribute.None)
            {
                checkData.TypeName = BattleHelper.GetLocalizationKeyData(this.CheckDialogSkill).GetValue();
                checkData.CheckValue = BattleHelper.GetDiceCheckValue(roleData.Role, EExploreSkill.None, EHeroAttribute.None, CheckDialogSkill, EExploreSkill.None, false);
                checkData.RollType = EDiceValueType.ExtraAttr;
                checkData.RollId = (int)CheckDialogSkill;
                checkData.HeroAttr = this.CheckDialogSkill;
            }
            else
            {
                Debug.LogError("错误的检定数据");
            }
            // IsDarkDice is set on every path, including the error path.
            checkData.IsDarkDice = true;
            return checkData;
        }
    }
}
