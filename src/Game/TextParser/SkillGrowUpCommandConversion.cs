/*
 * Builds a SkillGrowUpOption from a skill description, which GetCheckAttr resolves to a skill id,
 * and a growth value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("技能成长")]
    public class SkillGrowUpCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
            {
                return null;
            }

            var opt = new GamePlayEvent.Battle.SkillGrowUpOption();
            var checkData = TextParserHelper.GetCheckAttr(parameters[0]);
            opt.Skll = checkData.CheckSkillId;


            int value = 0;
            // A bad value does not throw. It is logged, and the option is still returned with
            // Value 0.
            if (!int.TryParse(parameters[1],out value))
            {
                UnityEngine.Debug.LogError("技能成长解析失败,请检查格式 " + command);
            }
            opt.Value = value;
            return opt;
        }
    }
}
