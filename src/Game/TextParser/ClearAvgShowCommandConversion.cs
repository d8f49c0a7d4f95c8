/*
 * Turns a command with a title parameter into a ClearAvgShowContent option, storing the first
 * parameter as the title's input text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("新建文字界面")]
    public class ClearAvgShowCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1)
            {
                return null;
            }

            var data = new GamePlayEvent.ModuleGamePlay.ClearAvgShowContent();
            //标题
            data.Title.InputText = parameters[0];

            return data;
        }
    }
}
