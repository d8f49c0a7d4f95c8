/*
 * Builds a ShowFirestPersonPanel option whose prefab path is a fixed UI folder plus the first
 * parameter. An optional second parameter can mute it.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("主视角界面")]
    public class ShowFirestPersonPanelCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count == 0)
            {
                return null;
            }
            var option = new GamePlayEvent.TimeLine.ShowFirestPersonPanel();
            // For example, the parameter "A" gives the path "UI/Prefabs/UIFirstPersonPanel/A".
            option.FirstPersonPath = $"UI/Prefabs/UIFirstPersonPanel/{parameters[0]}";
            option.IsMute = false;
            if (parameters.Count > 1 && TextParserHelper.CheckKeyword(parameters[1], "静音"))
            {
                option.IsMute = true;
            }
            return option;
        }
    }
}
