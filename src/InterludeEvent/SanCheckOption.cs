/*
 * Sanity check option that rolls against the role's current sanity and picks SuccessValue or
 * FailValue by the result. It forces the chosen text to be negative and applies it as a change to
 * CurrentSan. The change goes through the controller when there is one, otherwise directly to the
 * passed role.
 */
using Sirenix.OdinInspector;
using UnityEngine;


namespace InterludeEvent
{
    /// <summary>
    /// 精神值检定
    /// </summary>
    [LabelText("精神值检定")]
    [HelpLinkAttribute("https://help.example/interlude#S84Xr")]

    public class SanCheckOption : InterludeBaseOption
    {
        //成功扣除的精神值
        [LabelText("成功值")]
        public string SuccessValue;

        //失败扣除的精神值
        [LabelText("失败值")]
        public string FailValue;

        public override async System.Threading.Tasks.Task Run(InterludeControl interludeCtrl, HeroRoleData roleData = null)
        {
            await base.Run(interludeCtrl);

            EDiceResult endResult = EDiceResult.None;
            //获取骰子值
            int rollResult = BattleDiceHelper.GetRollVaule();

            //安全处理
            HeroRoleData realRoleData;
            // roleData wins; otherwise the controller is read and must be non-null.
            if (roleData != null) {
                realRoleData = roleData;
            } else {
                realRoleData = interludeCtrl.InterludeRole;
            }

            //获取当前理智值
            int checkNum = BattleHelper.GetDiceCheckValue(realRoleData.Role, GamePlayEvent.EExploreSkill.None, EHeroAttribute.None, ERoleExtraAttribute.CurrentSan);

            //如果没有检定数值，直接显示不及格
            if (checkNum == 0) {
                endResult = EDiceResult.Fail;
            } else {
                endResult = BattleDiceHelper.CalcNormalRoll(
                    realRoleData.Role,
                    rollResult,
                    checkNum,
                    EDiceShowType.DarkNotBigFail);
            }

            string finalCheckValue = "";
            // A Success or a GreatSuccess picks SuccessValue; any other result takes FailValue.
            if (endResult == EDiceResult.Success || endResult == EDiceResult.GreatSuccess) {
                finalCheckValue = SuccessValue;
            } else {
                finalCheckValue = FailValue;
            }

            if (interludeCtrl != null) {
                // The log receives both candidate values, not only the chosen one.
                await interludeCtrl.ShowSanCheckLog(SuccessValue, FailValue);
            }

            //-6d4这么写，进行安全过滤
            if (!string.IsNullOrEmpty(finalCheckValue) && finalCheckValue[0] != '-') {
                // For example, 1d4 becomes -1d4, while -2 and an empty string stay as they are.
                finalCheckValue = "-" + finalCheckValue;
            }

            //属性改动
            MOD.ChangeAttrData itemData = new MOD.ChangeAttrData();
            itemData.RoleExAttr = new MOD.RoleParamVariableData<ERoleExtraAttribute>();
            itemData.RoleExAttr.Type = ERoleExtraAttribute.CurrentSan;
            itemData.RoleExAttr.Value = finalCheckValue;

            // When both a controller and roleData are given, the controller path is used and
            // roleData is not touched.
            if (interludeCtrl != null) {
                await interludeCtrl.ChangeRoleAttr(itemData);
            } else {
                await roleData.ChangeAttr(true, itemData, BaseKey);
            }
        }
    }
}
