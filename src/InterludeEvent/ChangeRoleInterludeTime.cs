/*
 * Interlude option that shifts a role's interlude time point by a fixed amount or by a dice roll,
 * negating the amount when Mode is Reduce.
 */
using Game;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace InterludeEvent
{
    /// <summary>
    /// ChangeRoleInterludeTime 修改角色幕间时间
    /// 修改角色幕间时间点 可以减时间也可以增加时间
    /// </summary>
    [LabelText("修改幕间时间")]
    [HelpLink("https://docs.example/interlude#i41oi")]
    public class ChangeRoleInterludeTime : InterludeBaseOption
    {
        public enum EType : int
        {
            None = 0,
            [LabelText("增加")] Add = 1,
            [LabelText("减少")] Reduce = 2,
        }

        [LabelText("固定值")]
        [ShowIf("@IsRandomValue == false")]
        public int FixedValue;

        [LabelText("使用随机值")] public bool IsRandomValue;

        [LabelText("随机字符")]
        [ShowIf("@IsRandomValue == true")]
        public string DiceStr;

        [LabelText("修改类型")] public EType Mode;

        public override async Task Run(InterludeControl interludeCtrl, HeroRoleData roleData = null)
        {
            // Runs only without an interlude control and with a mode chosen; None does nothing.
            if (interludeCtrl != null || Mode == EType.None)
                return;
            if (!IsRandomValue)
            {
                if (Mode == EType.Add)
                {
                    roleData.SetInterludeTimePoint(FixedValue);
                }
                else
                {
                    // Reduce negates the amount: a FixedValue of 3 is passed as -3.
                    roleData.SetInterludeTimePoint(FixedValue * -1);
                }
            }
            else
            {
                //随机值读取
                var valueData = new DiceValueData();
                // A new DiceValueData parses DiceStr and produces a value on every run, so each
                // execution can give a different amount; FixedValue is ignored in this mode.
                valueData.FreshDiceValue(DiceStr);
                var value = valueData.GetValue();
                if (Mode == EType.Add)
                {
                    roleData.SetInterludeTimePoint(value);
                }
                else
                {
                    roleData.SetInterludeTimePoint(value * -1);
                }
            }
        }
    }
}
