/*
 * Turns union lines into "union" commands and parses them into BehaviorUnion nodes. Convert only
 * acts when the destination line contains {UnionGroup} or {UnionEnd}, and Parser lets the base
 * class build the check and then wraps it.
 */
using System.Collections.Generic;
using System;

//名称 UnionCheck 
namespace Game
{
    namespace TextParser
    {
        [Serializable]
        public class UnionCheckConversion : CovertBase
        {
            public string SplitSymbol = ":";

            public static List<string> s_UnionName = new List<string>() { "#UnionName#" };

            public override string Convert(string srcLine, string dstLine, out string lastLine)
            {
                //选项合并的时候是UnionGroup，合并后名字不一样
                if (!dstLine.Contains("{UnionGroup}") && !dstLine.Contains("{UnionEnd}"))
                {
                    // Other lines yield an empty string and a null lastLine.
                    lastLine = null;
                    return string.Empty;
                }

                string newstr = ConcreateClass(srcLine, out lastLine);

                return "union" + CommandDefine.RealSplitSymbol + newstr;
            }

            public override bool Parser(string line, IContextGraphNode context, out IBehaviorBase resultBehavior)
            {
                base.Parser(line, context, out var resultBehaviorBase);

                BehaviorUnion behaviorUnion = new BehaviorUnion();

                // The as cast gives null when the base result is not a BehaviorCheck.
                behaviorUnion.Value = (resultBehaviorBase as BehaviorCheck);

                resultBehavior = behaviorUnion;

                // Reports success even if the base parser failed.
                return true;
            }
        }
    }
}
