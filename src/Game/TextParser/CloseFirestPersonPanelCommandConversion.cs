/*
 * Returns a CloseFirestPersonPanel option for any command. It ignores the command text and all
 * parameters, so it never returns null.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("关闭主视角界面")]
    public class CloseFirestPersonPanelCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            return new GamePlayEvent.TimeLine.CloseFirestPersonPanel();
        }
    }
}
