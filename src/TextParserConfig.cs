/*
 * Holds the text parser configuration as a ScriptableObject, with six lists that bind parser,
 * command, range, check, parameter and keyword entries to regex patterns or search keys. Instance
 * lazily clones the asset under Resources. When MODHelper.LoadTextParserConfig returns data, the
 * clone takes that data's six lists. Editor buttons check for duplicate keywords, write the lists
 * out through a TextParserSaveData, or read them back over the current ones. Each bind entry that
 * holds an object of a base class type keeps a type name beside it: SaveFunc fills that name
 * before saving, and LoadFunc rebuilds a fresh object of that type from it.
 */
using System.Collections.Generic;
using System.Linq;
using Game.TextParser;
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "TextParserConfig", menuName = "Custom/创建文本解析配置", order = 1)]
public class TextParserConfig : SerializedScriptableObject
{
    #region 配置资源类

    /// <summary>
    /// A keyed list of paragraphs; GetValue finds the first paragraph whose Key matches and hands
    /// back its Data as a List&lt;T&gt;.
    /// </summary>
    public class SectionData
    {
        public List<ParagraphData> Paragraphs = new List<ParagraphData>();

        public List<T> GetValue<T>(string key)
        {
            var result = Paragraphs.Find((o) => o.Key == key);
            if (result == null) return new List<T>();
            if (result.Data == null) return new List<T>();
            // A missing key or null Data gives a new empty list, but Data that is not a List<T>
            // makes this as-cast return null, so callers still need a null check.
            return result.Data as List<T>;
        }
    }

    /// <summary>
    /// One named entry whose Data is an untyped object, read back by SectionData.GetValue as a
    /// list.
    /// </summary>
    public class ParagraphData
    {
        public string Key;
        public object Data;
    }

    #endregion


    #region 配置始终文件管理方法读取/重载/初始数据拷贝

    /// <summary>
    /// Cached clone of the asset; it is public, so setting it to null forces the next Instance read
    /// to reload.
    /// </summary>
    public static TextParserConfig _instance;

    public static TextParserConfig Instance
    {
        get
        {
            // When the asset cannot be loaded, _instance stays null, Instance returns null and
            // every later access tries the load again.
            if (_instance == null)
            {
                Reload();
            }

            return _instance;
        }
    }

    public static void Reload()
    {
        var loadObj = Resources.Load<TextParserConfig>("Config/TextParser/TextParserConfig");
        if (loadObj != null)
        {
            // Instantiate makes a runtime copy, so changing the lists here does not touch the
            // loaded asset.
            _instance = Instantiate(loadObj);
            // Saved data, when present, replaces all six lists by reference; when absent, the
            // clone keeps the lists authored on the asset.
            var loadData = MODHelper.LoadTextParserConfig();
            if (loadData != null)
            {
                _instance.TextParsers = loadData.TextParsers;
                _instance.Commands = loadData.Commands;
                _instance.RangeCommands = loadData.RangeCommands;
                _instance.CheckCommands = loadData.CheckCommands;
                _instance.ParamCommands = loadData.ParamCommands;
                _instance.KeywordCommands = loadData.KeywordCommands;
            }
        }
    }

    #endregion

    [TabGroup("关键字")]
    [Button("关键词重复检测")]
    public void CheckKeyRepeat()
    {
        if (KeywordCommands == null || KeywordCommands.Count <= 0)
        {
            return;
        }

        // Compares every pair once: j starts at i and the i != j test skips the self-match. Keys
        // a, b, a log one error for indices 0 and 2, and three equal keys log three errors.
        for (int i = 0; i < KeywordCommands.Count; i++)
        {
            var src = KeywordCommands[i];
            for (int j = i; j < KeywordCommands.Count; j++)
            {
                var target = KeywordCommands[j];
                if (src.Key == target.Key)
                {
                    if (i != j)
                    {
                        Debug.LogError("出现关键字重复-关键字:" + src.Key + "下标:" + i + "重复下标:" + j);
                    }
                }
            }
        }
    }

    [Button("保存到文件")]
    public void SaveToFile()
    {
        // The save object receives these same list instances, not copies, so this asset and the
        // save data share them.
        var saveData = new TextParserSaveData
        {
            TextParsers = TextParsers,
            Commands = Commands,
            RangeCommands = RangeCommands,
            CheckCommands = CheckCommands,
            ParamCommands = ParamCommands,
            KeywordCommands = KeywordCommands
        };
        MODHelper.SaveTextParserConfig(saveData);
    }

    [Button("读取文件并覆盖")]
    public void LoadAndCoverData()
    {
        // Unlike Reload, this writes onto this object itself; a null result leaves every list as
        // it was.
        var loadData = MODHelper.LoadTextParserConfig();
        if (loadData != null)
        {
            TextParsers = loadData.TextParsers;
            Commands = loadData.Commands;
            RangeCommands = loadData.RangeCommands;
            CheckCommands = loadData.CheckCommands;
            ParamCommands = loadData.ParamCommands;
            KeywordCommands = loadData.KeywordCommands;
        }
    }

    [LabelText("命令绑定数据")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class CommandBindData : MOD_ES3Data
    {
        [LabelText("匹配类型")]
        public BaseCommandConversion MatchType;

        [LabelText("匹配类型名称")]
        [HideInInspector]
        public string MatchTypeName;
        
        /// <summary>
        /// Call before saving: the name is kept only when CheckDataCanSaveName accepts the runtime
        /// type. Otherwise it is cleared, as it is for a null MatchType.
        /// </summary>
        public void SaveFunc()
        {
            if (this.MatchType != null)
            {
                var valid = TextParserSaveData.CheckDataCanSaveName(MatchType.GetType());
                if (valid)
                {
                    this.MatchTypeName = this.MatchType.GetType().Name;
                }
                else
                {
                    this.MatchTypeName = string.Empty;
                }
            }
            else
            {
                this.MatchTypeName = string.Empty;
            }
        }

        /// <summary>
        /// Call after loading: a fresh instance of the named subclass of BaseCommandConversion
        /// replaces MatchType, so only the type comes back, not the field values of the old object.
        /// An empty name or an unknown type leaves MatchType unchanged.
        /// </summary>
        public void LoadFunc()
        {
            if (!string.IsNullOrEmpty(MatchTypeName))
            {
                var cmdObj = TextParserSaveData.GetChildTypeObj<BaseCommandConversion>(typeof(BaseCommandConversion), this.MatchTypeName);
                if (cmdObj != null)
                {
                    this.MatchType = cmdObj;
                }
            }
        }
        
        [LabelText("正则表达式列表")]
        public List<string> Patterns = new List<string>();
    }

    [TabGroup("命令行")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<CommandBindData> Commands = new List<CommandBindData>();

    [LabelText("检定命令绑定数据")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class CheckCommandBindData : MOD_ES3Data
    {
        [LabelText("匹配类型")]
        public BaseCheckCommandConversion MatchType;

        [LabelText("匹配类型名称")]
        [HideInInspector]
        public string MatchTypeName;
        
        public void SaveFunc()
        {
            if (this.MatchType != null)
            {
                var valid = TextParserSaveData.CheckDataCanSaveName(MatchType.GetType());
                if (valid)
                {
                    this.MatchTypeName = this.MatchType.GetType().Name;
                }
                else
                {
                    this.MatchTypeName = string.Empty;
                }
            }
            else
            {
                this.MatchTypeName = string.Empty;
            }
        }

        /// <summary>
        /// An empty name, or a name with no matching subclass, keeps the current MatchType.
        /// </summary>
        public void LoadFunc()
        {
            if (!string.IsNullOrEmpty(MatchTypeName))
            {
                var cmdObj = TextParserSaveData.GetChildTypeObj<BaseCheckCommandConversion>(typeof(BaseCheckCommandConversion), this.MatchTypeName);
                if (cmdObj != null)
                {
                    this.MatchType = cmdObj;
                }
            }
        }
        
        [LabelText("正则表达式列表")]
        public List<string> Patterns = new List<string>();
    }
    
    [TabGroup("检测")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<CheckCommandBindData> CheckCommands = new List<CheckCommandBindData>();

    #region 符号相关

    /// <summary>
    /// 参数命令行枚举
    /// </summary>
    [LabelText("参数命令")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class ParamCommandBindData : MOD_ES3Data
    {
        /// <summary>
        /// Explicit numbers keep each member's value fixed even if members are reordered or
        /// inserted; None is 0, the default for a new entry.
        /// </summary>
        public enum EType
        {
            None = 0,
            [LabelText("头像")]
            HeadIcon = 1,
            [LabelText("对话框类型")]
            DialogBox = 2,
            [LabelText("特写")]
            Closeup = 3,
            [LabelText("语音")]
            Voice = 4,
            [LabelText("持续时间")]
            Duration = 5,
            [LabelText("角色挂点")]
            HangingPoint = 6,
            [LabelText("角色动作")]
            RoleAnim = 7,
            [LabelText("背景音乐")]
            BGM = 8,
            [LabelText("背景图片")]
            Tex_BG = 9,
            [LabelText("检定标识")]
            CheckKey = 10,
            [LabelText("检定节点")]
            CheckNode = 11,
            [LabelText("暗骰基础信息")]
            DarkDiceInfo = 12,
            [LabelText("标题内容")]
            EventTitleInfo = 13,
            [LabelText("选项内容")]
            EventOptionInfo = 14,
            [LabelText("特质限制")]
            TraitLimitInfo = 15,
            [LabelText("特质奖励")]
            TraitRewardInfo = 16,
            [LabelText("阶段标识")]
            StageKey = 17,
            [LabelText("技能")]
            SkillCheck = 18,
            [LabelText("数值")]
            NumericalValue = 19,
            [LabelText("信赖触发")]
            TrustTrigger = 20,
            [LabelText("生命状态")]
            LifeState = 21,
            [LabelText("选项描述")]
            EventOptionDecInfo = 22,
            [LabelText("发音人")]
            Speaker = 23,
            [LabelText("事件选择模型")]
            EventPanelModel = 24,
            [LabelText("事件选择背景")]
            EventPanelBG = 25,
        }

        [LabelText("绑定类型")]
        public EType Type;

        [LabelText("正则表达式列表")]
        public List<string> Patterns = new List<string>();
    }

    [TabGroup("参数")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<ParamCommandBindData> ParamCommands = new List<ParamCommandBindData>();

    /// <summary>
    /// Carries an original string, its parameter string and the parameter kind from
    /// ParamCommandBindData.EType.
    /// </summary>
    public class ParamData
    {
        /// <summary>
        /// 原始字符串
        /// </summary>
        public string OrginContent;

        /// <summary>
        /// 参数字符串
        /// </summary>
        public string ParamContent;

        /// <summary>
        /// 类型
        /// </summary>
        public ParamCommandBindData.EType Type;
    }

    /// <summary>
    /// 关键词替换命令行
    /// </summary>
    [LabelText("关键字检索")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class KeywordCommandBindData : MOD_ES3Data
    {
        /// <summary>
        /// Key is expected to be unique across KeywordCommands; CheckKeyRepeat reports entries that
        /// share one.
        /// </summary>
        [LabelText("标识")]
        public string Key;

        [LabelText("检索列表")]
        public List<string> Searchs = new List<string>();
    }

    [TabGroup("关键字")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<KeywordCommandBindData> KeywordCommands = new List<KeywordCommandBindData>();

    /// <summary>
    /// 检定属性传入数据类型
    /// </summary>
    [LabelText("检定属性数据")]
    public class CheckParserAttrData
    {
        [LabelText("属性点检测")]
        public EHeroAttribute CheckAttr;

        [LabelText("技能检测")]
        public GamePlayEvent.EExploreSkill CheckSkillId;

        [LabelText("额外属性")]
        public ERoleExtraAttribute CheckExtraId;

        /// <summary>
        /// Valid only when exactly one of the three checks is set. CheckAttr alone counts 1 and
        /// gives true; CheckAttr plus CheckSkillId counts 2 and gives false; all None counts 0 and
        /// gives false.
        /// </summary>
        public bool CheckDataCanUse()
        {
            int checkCount = 0;
            if (CheckAttr != EHeroAttribute.None)
            {
                checkCount++;
            }

            if (CheckSkillId != GamePlayEvent.EExploreSkill.None)
            {
                checkCount++;
            }

            if (CheckExtraId != ERoleExtraAttribute.None)
            {
                checkCount++;
            }

            if (checkCount == 1)
            {
                return true;
            }

            return false;
        }
    }

    #endregion

    [TabGroup("文本识别")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<TextParserBindData> TextParsers = new List<TextParserBindData>();

    /// <summary>
    /// Same save and load scheme as CommandBindData, searching subclasses of BaseTextParser by
    /// name.
    /// </summary>
    [LabelText("文本解析绑定数据")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class TextParserBindData : MOD_ES3Data
    {
        [LabelText("匹配类型")]
        public BaseTextParser MatchType;

        [LabelText("匹配类型名称")]
        [HideInInspector]
        public string MatchTypeName;
        
        public void SaveFunc()
        {
            if (this.MatchType != null)
            {
                var valid = TextParserSaveData.CheckDataCanSaveName(MatchType.GetType());
                if (valid)
                {
                    this.MatchTypeName = this.MatchType.GetType().Name;
                }
                else
                {
                    this.MatchTypeName = string.Empty;
                }
            }
            else
            {
                this.MatchTypeName = string.Empty;
            }
        }

        public void LoadFunc()
        {
            if (!string.IsNullOrEmpty(MatchTypeName))
            {
                var cmdObj = TextParserSaveData.GetChildTypeObj<BaseTextParser>(typeof(BaseTextParser), this.MatchTypeName);
                if (cmdObj != null)
                {
                    this.MatchType = cmdObj;
                }
            }
        }

        [LabelText("正则表达式列表")]
        public List<string> Patterns = new List<string>();
    }
    
    [TabGroup("范围命令行")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<RangeCommandBindData> RangeCommands = new List<RangeCommandBindData>();

    /// <summary>
    /// Keys rather than regex patterns go with a RangeCommandLine target, and TargetLineTypeName
    /// plays the role MatchTypeName plays in the other bind types.
    /// </summary>
    [LabelText("范围命令绑定数据")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class RangeCommandBindData : MOD_ES3Data
    {
        public RangeCommandLine Target;

        [LabelText("匹配类型名称")]
        [HideInInspector]
        public string TargetLineTypeName;
        
        public void SaveFunc()
        {
            if (this.Target != null)
            {
                var valid = TextParserSaveData.CheckDataCanSaveName(Target.GetType());
                if (valid)
                {
                    this.TargetLineTypeName = this.Target.GetType().Name;
                }
                else
                {
                    this.TargetLineTypeName = string.Empty;
                }
            }
            else
            {
                this.TargetLineTypeName = string.Empty;
            }
        }

        public void LoadFunc()
        {
            if (!string.IsNullOrEmpty(TargetLineTypeName))
            {
                // If no subclass of RangeCommandLine has this simple name, Target keeps its
                // current value.
                var targetLineObj = TextParserSaveData.GetChildTypeObj<RangeCommandLine>(typeof(RangeCommandLine), this.TargetLineTypeName);
                if(targetLineObj!=null)
                {
                    this.Target = targetLineObj;
                }
            }
        }
        
        [LabelText("关键字")]
        public List<string> Keys = new List<string>();
    }
}
