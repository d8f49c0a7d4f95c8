/*
 * Turns a parsed branch-check command, made of a command string and a list of positional
 * parameters, into a configured check object. Each converter subclass overrides TryConversion and
 * returns null when there are too few parameters. Otherwise it builds one kind of check, such as a
 * clue, record, counter, item, task chain, teammate, trait, hero attribute or union check. It
 * reads keys by position and options by keyword through TextParserHelper. Where keywords overlap,
 * the else-if chains test the longer words first, so the first match decides the value. The union
 * converter splits its command and passes each piece back through
 * TextParserHelper.ParseCheckOtherFunc, so conversion can recurse.
 */
using System.Globalization;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;

namespace Game.TextParser
{
    /// <summary>
    /// Common base for check converters; the default TryConversion returns null, the same result
    /// subclasses give for short parameter lists, so null means no check was produced.
    /// </summary>
    public class BaseCheckCommandConversion : MOD_ES3Data
    {
        public virtual BaseBranchCheck TryConversion(string command, List<string> parameters) { return null; }
    }
    [LabelText("线索命令检测")]
    public class ClueCheckCommandConversion : BaseCheckCommandConversion
    {
        public override BaseBranchCheck TryConversion(string command, List<string> parameters)
        {
            // Needs a clue key and an existence word; with fewer than two parameters no partial
            // check is built, and any extra parameters are ignored.
            if (parameters.Count < 2) return null;

            ClueCheck data = new ClueCheck();
            data.ClueKey = parameters[0];
            // The word "不存在" ends with "存在", so the negative form is tested first; if neither
            // matches, Type keeps whatever the new ClueCheck holds.
            if (TextParserHelper.CheckKeyword(parameters[1], "不存在"))
                data.Type = ClueCheck.EType.NoExit;
            else if(TextParserHelper.CheckKeyword(parameters[1], "存在"))
                data.Type = ClueCheck.EType.Exit;

            return data;
        }
    }

    [LabelText("记录命令检测")]
    public class RecordCheckCommandConversion : BaseCheckCommandConversion
    {
        public override BaseBranchCheck TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2) return null;

            RecordCheck data = new RecordCheck();
            // The same key goes into the custom, element and world slots, so whichever scope Type
            // selects below finds it.
            data.CustomWorldKey = parameters[0];
            data.ElementKey   = parameters[0];
            data.WorldKey     = parameters[0];
            data.UseNoExitCheck = true;
            if (TextParserHelper.CheckKeyword(parameters[1], "不存在"))
                data.State = RecordCheck.EState.NoExit;
            else if (TextParserHelper.CheckKeyword(parameters[1], "存在"))
                data.State = RecordCheck.EState.Exit;

            // Scope comes from the command text, not the parameters: a command containing "单位记录"
            // checks an element record, and every other command checks a world record.
            if (TextParserHelper.CheckKeyword(command, "单位记录"))
                data.Type = GamePlayEvent.Record.ERecordType.Element;
            else
                data.Type = GamePlayEvent.Record.ERecordType.World;

            return data;
        }
    }
    [LabelText("计数检测")]
    public class CounterCheckCommandConversion : BaseCheckCommandConversion
    {
        public override BaseBranchCheck TryConversion(string command, List<string> parameters)
        {
            // Needs a key, a comparison word and a number, in that order.
            if (parameters.Count < 3) return null;

            RecordCheck data = new RecordCheck();
            // Uses the invariant culture so "1.5" parses the same on any system locale; a
            // non-numeric value throws instead of returning null.
            data.Value = float.Parse(parameters[2], CultureInfo.InvariantCulture);
            data.UseNoExitCheck = true;
            // Unlike the record converter, only the key for the chosen scope is filled; the other
            // key is left as constructed.
            if (!TextParserHelper.CheckKeyword(command, "单位记录"))
            {
                data.Type      = GamePlayEvent.Record.ERecordType.World;
                data.WorldKey = parameters[0];
            }
            else
            {
                data.Type       = GamePlayEvent.Record.ERecordType.Element;
                data.ElementKey = parameters[0];
            }

            string state    = parameters[1];
            // Each compound word contains a shorter one further down the chain (for example "大于等于"
            // contains both "大于" and "等于"), so the longer forms come first and the first match
            // wins; an unknown word leaves State unchanged.
            if (TextParserHelper.CheckKeyword(state, "不等于"))
                data.State = RecordCheck.EState.ResultNoSame;
            else if (TextParserHelper.CheckKeyword(state, "大于等于"))
                data.State = RecordCheck.EState.ResultBiggerThanOrEqual;
            else if (TextParserHelper.CheckKeyword(state, "小于等于"))
                data.State = RecordCheck.EState.ResultSmallerThanOrEqual;
            else if (TextParserHelper.CheckKeyword(state, "大于"))
                data.State = RecordCheck.EState.ResultBiggerThan;
            else if (TextParserHelper.CheckKeyword(state, "小于"))
                data.State = RecordCheck.EState.ResultSmallerThan;
            else if (TextParserHelper.CheckKeyword(state, "等于"))
                data.State = RecordCheck.EState.ResultSame;

            return data;
        }
    }

    [LabelText("道具检测")]
    public partial class ItemCheckCommandConversion : BaseCheckCommandConversion
    {
        public override BaseBranchCheck TryConversion(string command, List<string> parameters)
        {
            // Needs a role, an item name fragment and an existence word.
            if (parameters.Count < 3) return null;

            RoleItemCheck data = new RoleItemCheck();
            TextParserHelper.Assignment(data.Role, parameters[0]);

            // Resolves the item name through the cached item sheet: every key that contains
            // parameters[1] overwrites Id, so the last match in enumeration order wins, no match
            // leaves Id as constructed, and a non-numeric sheet value makes int.Parse throw.
            var sheetData = CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap;
            if (sheetData.ContainsKey(MOD.ESheetType.Item))
            {
                foreach (var kv in sheetData[MOD.ESheetType.Item])
                {
                    if (kv.Key.Contains(parameters[1]))
                    {
                        data.Id.Id = int.Parse(kv.Value);
                    }
                }
            }

            // The negative word is tested first because it ends with the positive one.
            if (TextParserHelper.CheckKeyword(parameters[2], "不存在"))
                data.Type = RoleItemCheck.EType.NoExit;
            else if (TextParserHelper.CheckKeyword(parameters[2], "存在"))
                data.Type = RoleItemCheck.EType.Exit;

            return data;
        }
    }
    [LabelText("任务链存在检测")]
    public class TaskChainExitCheckConversion : BaseCheckCommandConversion
    {
        public override BaseBranchCheck TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2) return null;
            // CheckChainExit starts as Exist, but GetCheckExit replaces it from parameters[1]
            // below.
            TaskChainCheck data = new TaskChainCheck()
            {
                CheckChainExit = TaskChainCheck.ECheckChainExist.Exist,
                CheckType      = TaskChainCheck.ECheckType.TaskChainExist,
                TaskChainKey   = parameters[0],
            };
            string checkExit = parameters[1];
            data.CheckChainExit = TextParserHelper.GetCheckExit(checkExit);
            return data;
        }
    }
    [LabelText("任务链状态检测")]
    public class TaskChainStateCheckConversion : BaseCheckCommandConversion
    {
        public override BaseBranchCheck TryConversion(string command, List<string> parameters)
        {
            // Needs a chain key, a chain-state word and an existence suffix.
            if (parameters.Count < 3) return null;
            TaskChainCheck data = new TaskChainCheck()
            {
                CheckChainExit = TaskChainCheck.ECheckChainExist.Exist,
                CheckType      = TaskChainCheck.ECheckType.TaskChainState,
                TaskChainKey   = parameters[0],
            };
            string checkExit = parameters[1];//完成、未完成
            data.CheckChainState = TextParserHelper.GetChainState(checkExit);
            // The third parameter decides CheckChainExit, which overrides the Exist set in the
            // initializer.
            string checkExit_Suffix = parameters[2];
            data.CheckChainExit = TextParserHelper.GetCheckExit(checkExit_Suffix);
            return data;
        }
    }
    [LabelText("任务链节点状态检测")]
    public class TaskNodeStateCheckConversion : BaseCheckCommandConversion
    {
        public override BaseBranchCheck TryConversion(string command, List<string> parameters)
        {
            // Only the node state is parsed here; CheckChainExit stays at the Exist set in the
            // initializer.
            if (parameters.Count < 3) return null;
            TaskChainCheck data = new TaskChainCheck()
            {
                CheckChainExit = TaskChainCheck.ECheckChainExist.Exist,
                CheckType      = TaskChainCheck.ECheckType.TaskNodeState,
                TaskChainKey   = parameters[0],
                TaskNodeKey    = parameters[1],
            };

            string nodeState = parameters[2];
            data.CheckNodeState = TextParserHelper.GetCheckNodeState(nodeState);
            return data;
        }
    }
    [LabelText("任务链节点存在检测")]
    public class TaskNodeExitCheckConversion : BaseCheckCommandConversion
    {
        public override BaseBranchCheck TryConversion(string command, List<string> parameters)
        {
            // Same result type as the node-state converter, but the third parameter sets existence
            // instead of the node state.
            if (parameters.Count < 3) return null;
            TaskChainCheck data = new TaskChainCheck()
            {
                CheckChainExit = TaskChainCheck.ECheckChainExist.Exist,
                CheckType      = TaskChainCheck.ECheckType.TaskNodeExist,
                TaskChainKey   = parameters[0],
                TaskNodeKey    = parameters[1],
            };

            string nodeState = parameters[2];
            data.CheckChainExit = TextParserHelper.GetCheckExit(nodeState);
            return data;
        }
    }
    [LabelText("任务链节点存在检测_变体")]
    public class TaskNodeExitCheck_VariantsConversion : BaseCheckCommandConversion
    {
        public override BaseBranchCheck TryConversion(string command, List<string> parameters)
        {
            // Produces the same check as TaskNodeExitCheckConversion, but reads the existence word
            // first, then the chain key, then the node key.
            if (parameters.Count < 3) return null;
            TaskChainCheck data = new TaskChainCheck()
            {
                CheckChainExit = TaskChainCheck.ECheckChainExist.Exist,
                CheckType      = TaskChainCheck.ECheckType.TaskNodeExist,
                TaskChainKey   = parameters[1],
                TaskNodeKey    = parameters[2],
            };

            string nodeState = parameters[0];
            data.CheckChainExit = TextParserHelper.GetCheckExit(nodeState);
            return data;
        }
    }
    [LabelText("队伍检测")]
    public class TeamCheckConversion : BaseCheckCommandConversion
    {
        public override BaseBranchCheck TryConversion(string command, List<string> parameters)
        {
            // Needs an NPC key and an existence word.
            if (parameters.Count < 2) return null;

            Check.NPC.TeammateCheck data = new Check.NPC.TeammateCheck();
            data.NpcKey = parameters[0];

            // The negative word is tested first; if neither matches, IsExit keeps its constructed
            // value.
            if (TextParserHelper.CheckKeyword(parameters[1], "不存在"))
                data.IsExit = false;
            else if (TextParserHelper.CheckKeyword(parameters[1], "存在"))
                data.IsExit = true;

            return data;
        }
    }
    [LabelText("特质检测")]
    public class TraitCheckConversion : BaseCheckCommandConversion
    {
        public override BaseBranchCheck TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 3) return null;

            TraitCheck data = new TraitCheck();
            // Needs a target, a trait name and an existence word; the target is filled from
            // parameters[0] by TextParserHelper.Assignment.
            TextParserHelper.Assignment(data.Target, parameters[0]);

            // Resolves the trait text against the editor trait id list; only the first id is used,
            // and an empty result leaves Id unchanged.
            List<int> data_1 = TextParserHelper.GetIds(parameters[1], MODHelper.EditorTraitIdList );
            if (data_1.Count > 0)
            {
                data.Id.Id = data_1.First();
            }

            if (TextParserHelper.CheckKeyword(parameters[2], "不存在"))
                data.IsExit = false;
            else if (TextParserHelper.CheckKeyword(parameters[2], "存在"))
                data.IsExit = true;

            return data;
        }
    }
    [LabelText("并集检测")]
    public class UnionCheckConversion : BaseCheckCommandConversion
    {
        /// <summary>
        /// Separator between the sub-checks of a union; it can be changed in the inspector and
        /// defaults to "|".
        /// </summary>
        [LabelText("检测分隔符")]
        public string SplitSymbol = "|";
        public override BaseBranchCheck TryConversion(string command, List<string> parameters)
        {
            // Splitting works on the command string, and parameters are not used; a command that
            // yields fewer than two pieces is not a union and returns null.
            string[] commands = command.Split(SplitSymbol);
            if(commands == null || commands.Length <= 1) return null;

            UnionCheck data = new UnionCheck();
            data.Checks = new List<List<BaseBranchCheck>>();

            for (int i = 0; i < commands.Length; i++)
            {
                string checkStr = commands[i];
                // Each piece is rewrapped in angle brackets so it can be parsed as a standalone
                // check, e.g. "A|B" becomes "<A>" and "<B>"; pieces that produce null or an empty
                // list are dropped, so the union may hold fewer groups than pieces.
                string checks = $"<{checkStr}>";
                List<BaseBranchCheck> data_1 = TextParserHelper.ParseCheckOtherFunc( new List<string>() { checks });
                if (data_1 != null && data_1.Count > 0)
                {
                    data.Checks.Add(data_1);
                }
            }

            return data;
        }
    }

    [LabelText("角色属性检测")]
    public class RoleAttrCheckCommandConversion : BaseCheckCommandConversion
    {
        public override BaseBranchCheck TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 3) return null;

            HeroAttrCheck data = new HeroAttrCheck();
            // The attribute name is resolved by GetCheckAttr; the three type fields are copied
            // only when CheckDataCanUse accepts the result, and otherwise they keep their
            // constructed values.
            TextParserConfig.CheckParserAttrData attrData = TextParserHelper.GetCheckAttr(parameters[0]);
            if (attrData.CheckDataCanUse())
            {
                data.EheroType = attrData.CheckAttr;
                data.EskillType = attrData.CheckSkillId;
                data.EattrType = attrData.CheckExtraId;
            }
            // Parsed with the current culture and only as an integer, so "3.5" or an empty value
            // throws before the comparison word is read.
            data.TargetValue = int.Parse(parameters[2]);
            string state = parameters[1];
            // Uses the same longest-first order as the counter check, so "不等于" is not read as
            // "等于".
            if (TextParserHelper.CheckKeyword(state, "不等于"))
                data.Type = HeroAttrCheck.EType.UnEqual;
            else if (TextParserHelper.CheckKeyword(state, "大于等于"))
                data.Type = HeroAttrCheck.EType.GreaterEqual;
            else if (TextParserHelper.CheckKeyword(state, "小于等于"))
                data.Type = HeroAttrCheck.EType.LessEqual;
            else if (TextParserHelper.CheckKeyword(state, "大于"))
                data.Type = HeroAttrCheck.EType.Greater;
            else if (TextParserHelper.CheckKeyword(state, "小于"))
                data.Type = HeroAttrCheck.EType.Less;
            else if (TextParserHelper.CheckKeyword(state, "等于"))
                data.Type = HeroAttrCheck.EType.Equal;

            return data;
        }
    }
}
