/*
 * Recognises, rewrites and parses the UnActiveNode command. IsFullDefine accepts a line split by
 * CommandDefine.SplitString whose first token is the command and whose third token is numeric.
 * Convert rewrites the source line with ConcreateClass and prefixes "UnActiveNode,". Parser splits
 * such a comma line, turns each argument into a float when it parses and otherwise keeps the
 * string, then builds a behavior from the command type mapped to the first token.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

//名称 UnActiveNodeCommand 
namespace Game
{
    namespace TextParser
    {
        [Serializable]
        public class UnActiveNodeCommandConversion : CovertBase
        {
            public override bool IsFullDefine(string line)
            {
                string[] strs = line.Split(CommandDefine.SplitString);

                // Split always returns at least one element, so strs[0] is safe to read before the
                // length check.
                if (strs[0] != CommandDefine.UnActiveNodeCmd)
                    return false;

                if (strs.Length < 3)
                    return false;

                if (!ConvertToFloat(strs[2], out var num))
                    return false;

                return true;
            }

            public override string Convert(string srcLine, string dstLine, out string lastLine)
            {
                string newstr = ConcreateClass(srcLine, out lastLine);

                if (newstr == null)
                    return newstr;

                return "UnActiveNode," + newstr;
            }

            public override bool Parser(string line, IContextGraphNode context, out IBehaviorBase resultBehavior)
            {
                string[] strs = line.Split(',');
                List<object> values = new List<object>();

                for (int i = 1; i < strs.Length; ++i)
                {
                    // For "UnActiveNode,2,door" the values become [2f, "door"].
                    if (ConvertToFloat(strs[i], out float num))
                    {
                        values.Add(num);
                    }
                    else
                    {
                        values.Add(strs[i]);
                    }
                }

                if (!CommandDefine.ConcreateToStandard_Dic.TryGetValue(strs[0], out var defineType))
                {
                    Debug.LogError($"{line}：该命令不存在，请检查，原画人{line}");

                    resultBehavior = null;
                    return false;
                }

                resultBehavior = BehaviorTreeHelper.ValuesConvertToBehavior(defineType, this, values);

                return true;
            }
        }
    }
}
