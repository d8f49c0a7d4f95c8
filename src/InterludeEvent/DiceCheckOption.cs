/*
 * Dice-check option that rolls against one attribute or explore skill of a role and runs SucOpt or
 * FailOpt by the result. It resolves the role and asks BattleHelper for the target number and dice
 * data, failing at once when the target is 0. Otherwise it hides the interlude buttons, awaits the
 * dice panel's roll and reads the result back. Great success, success and DiffSuc count as
 * success; every other result is logged as a plain failure.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace InterludeEvent
{
    /// <summary>
    /// 幕间检定
    /// </summary>
    [LabelText("幕间检定")]
    [HelpLinkAttribute("https://help.example/interlude#d6jAO")]

    public class DiceCheckOption : InterludeBaseOption
    {
        //检定类型
        [LabelText("检定类型")]
        [OnValueChanged("OnChangeCheckType")]
        public MOD.ERoleDataChangeType CheckType;

        [LabelText("技能"), ShowIf("@CheckType == ERoleDataChangeType.Skill")]
        public GamePlayEvent.EExploreSkill SkillType;

        [LabelText("属性"), ShowIf("@CheckType == ERoleDataChangeType.Attr")]
        public EHeroAttribute HeroAttr;

        //命中后的选项
        [LabelText("成功事件")]
        public List<InterludeBaseOption> SucOpt = new List<InterludeBaseOption>();

        [LabelText("失败事件")]
        public List<InterludeBaseOption> FailOpt = new List<InterludeBaseOption>();

        
        /// <summary>
        /// Only Attr and Skill are kept; any other choice in the editor becomes None, which Run
        /// treats as an automatic failure.
        /// </summary>
        public void OnChangeCheckType()
        {
            switch (CheckType) {
                case MOD.ERoleDataChangeType.Attr:
                case MOD.ERoleDataChangeType.Skill:
                    break;
                default:
                    CheckType = MOD.ERoleDataChangeType.None;
                    break;
            }
        }
        
        
        public override async System.Threading.Tasks.Task Run(InterludeControl interludeCtrl, HeroRoleData roleData = null)
        {
            await base.Run(interludeCtrl);

            //安全处理
            HeroRoleData realRoleData;
            // A passed role wins; otherwise the controller must be non-null because its
            // InterludeRole is read.
            if (roleData != null) {
                realRoleData = roleData;
            } else {
                realRoleData = interludeCtrl.InterludeRole;
            }

            // This early roll appears only in the zero-target failure log; after a real roll it is
            // replaced by the dice panel's value.
            int rollResult = BattleDiceHelper.GetRollVaule();
            int checkNum = 0;
            CheckDiceData checkData = null;
            // For a CheckType other than Attr or Skill, checkNum stays 0 and checkData stays null,
            // so the zero branch below is taken before checkData is used.
            switch (CheckType) {
                case MOD.ERoleDataChangeType.Attr:
                    checkNum = BattleHelper.GetDiceCheckValue(realRoleData.Role, GamePlayEvent.EExploreSkill.None, HeroAttr, ERoleExtraAttribute.None);
                    checkData = BattleHelper.GetDiceData(realRoleData.Role, GamePlayEvent.EExploreSkill.None, HeroAttr, ERoleExtraAttribute.None);
                    break;
                case MOD.ERoleDataChangeType.Skill:
                    checkNum = BattleHelper.GetDiceCheckValue(realRoleData.Role, SkillType, EHeroAttribute.None, ERoleExtraAttribute.None);
                    checkData = BattleHelper.GetDiceData(realRoleData.Role, SkillType, EHeroAttribute.None, ERoleExtraAttribute.None);
                    break;
            }
            
            //如果没有检定数值，直接显示不及格
            if (checkNum == 0)
            {
                if (interludeCtrl != null) {
                    // The log gets both HeroAttr and SkillType as stored, including the one
                    // CheckType did not select.
                    await interludeCtrl.ShowDiceCheckLog(HeroAttr, SkillType, rollResult, EDiceResult.Fail);
                }
                // Option lists get the original roleData, not realRoleData, so nested options keep
                // the same controller-or-role path.
                await BattleHelper.TriggerOpts(FailOpt, interludeCtrl, roleData);
                return;
            }

            checkData.Source = realRoleData.Role;
            //检定上骰子
            PrefabSingleton<UIInterludePanel>.Instance.HideAllButtonUI();
            // CurrentResult and RollResultValue are read from the panel only after this roll has
            // been awaited.
            await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.NotBigAll, checkData);
            EDiceResult endResult = PrefabSingleton<UIDicePanel>.Instance.CurrentResult;
            rollResult = PrefabSingleton<UIDicePanel>.Instance.RollResultValue;

            //检定结果
            if (endResult == EDiceResult.GreatSuccess || endResult == EDiceResult.Success || endResult == EDiceResult.DiffSuc) {
                if (interludeCtrl != null) {
                    await interludeCtrl.ShowDiceCheckLog(HeroAttr, SkillType, rollResult, endResult);
                }

                await BattleHelper.TriggerOpts(SucOpt, interludeCtrl, roleData);
            }
            //其它结果都是失败
            else {
                if (interludeCtrl != null) {
                    // Any non-success result, whatever its kind, is logged as Fail.
                    await interludeCtrl.ShowDiceCheckLog(HeroAttr, SkillType, rollResult, EDiceResult.Fail);
                }

                await BattleHelper.TriggerOpts(FailOpt, interludeCtrl, roleData);
            }
        }
    }
}
