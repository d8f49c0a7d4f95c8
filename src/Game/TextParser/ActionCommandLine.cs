using System;
using System.Linq;
using UnityEngine;
using Sirenix.OdinInspector;
using System.Text.RegularExpressions;
using GamePlayEvent;
using System.Xml.Serialization;
using GamePlayEvent.TimeLine;
using UnityEngine.UI;
using Newtonsoft.Json;

namespace Game.TextParser
{
    [LabelText("行动命令行")]
    public class ActionCommandLine : BaseLine
    {
        public string Command;
        
        [Button]
        public override BaseOption ParseCommand()
        {
            //去首位括号
            string cmdStr = Command.Trim('【','[','】',']');
            // Every command template is tried against the bracket-stripped text. Among successful
            // matches it sorts by match length descending, then FirstOrDefault takes the longest
            // match. Ties keep config order.
            var maxData = TextParserConfig.Instance.Commands.Select(template =>
            {
                Match m = TextParserHelper.GetMatch(cmdStr, template.Patterns);
                return new { template, m };
            }).Where(x => x.m != null && x.m.Success).OrderByDescending(x => x.m.Length).FirstOrDefault();
            //有匹配命令
            if (maxData != null)
            {
                // The parameters come from the winning match's groups. The conversion gets the
                // full trimmed text as well.
                var parames = TextParserHelper.GetParams(maxData.m);
                return maxData.template.MatchType.TryConversion(cmdStr,parames);
            }
            // Null means no configured command pattern matched this line.
            return null;
        }
    }
}
