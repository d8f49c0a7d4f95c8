/*
 * Recognises and parses the VisibleNpcName command. IsFullDefine accepts a line only when its
 * third token is exactly "False". Convert prefixes the ConcreateClass output with
 * "VisibleNpcName,". Parser converts the comma-separated arguments to floats where possible and
 * maps the first token to an EDefineCommand to build the behavior.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


//名称 VisibleNpcNameCommand
namespace Game
{
    namespace TextParser
    {
        [Serializable]
        public class VisibleNpcNameCommandConversion : CovertBase
        {
            public override bool IsFullDefine(string line)
            {
                string[] strs = line.Split(CommandDefine.SplitString);

                if (strs[0] != CommandDefine.VisibleNpcNameCommand)
                    return false;

                if (strs.Length < 2)
                    return false;

                // The net rule is at least three tokens with the third equal to "False" in exact
                // case: [cmd, npc, False] passes, while [cmd, npc, True], [cmd, npc, false] and
                // [cmd, npc] do not.
                if (strs.Length <= 2 || strs[2] != "False")
                    return false;

                return true;
            }

            public override string Convert(string srcLine, string dstLine, out string lastLine)
            {
                string newstr = ConcreateClass(srcLine, out lastLine);

                // A null from ConcreateClass is returned as null, so callers get no prefixed text.
                if (newstr == null)
                    return newstr;

                return "VisibleNpcName," + newstr;
            }

            public override bool Parser(string line, IContextGraphNode context, out IBehaviorBase resultBehavior)
            {
                string[] strs = line.Split(',');
                List<object> values = new List<object>();
                for (int i = 1; i < strs.Length; ++i)
                {
                    if (ConvertToFloat(strs[i], out float num))
                    {
                        values.Add(num);
                    }
                    else
                    {
                        values.Add(strs[i]);
                    }
                }

                // The first comma token, which is "VisibleNpcName" for lines produced by Convert,
                // is the lookup key.
                if (!CommandDefine.ConcreateToStandard_Dic.TryGetValue(strs[0], out EDefineCommand defineType))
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
