/*
 * Base for range commands: holds the opening command text and the lines inside the range, hidden
 * from the inspector, for subclasses to parse.
 */
using GamePlayEvent;
using GamePlayEvent.TimeLine;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

namespace Game.TextParser
{
    [LabelText("范围命令行")]
    public class RangeCommandLine : BaseLine
    {
        [HideInInspector]
        public string StartLine;                    //开始解析的命令
        [HideInInspector]
        public List<string> Contents;              //子内容
    }
}
