/*
 * Static utility class of extension and helper methods for the game: Resources loading and pooled
 * instantiation, transform and UI Text helpers, localization setup, building selectable options
 * for event skills, rich-text and Chinese-text processing (full-width conversion, pinyin, voice
 * text), Easy Save (ES3) file reads and writes, folder copying, hashing, and rebuilding the game
 * world. Apart from the singletons it calls, its only shared state is the static TextGenerator and
 * settings used by the width and height measurers, and the punctuation map filled by the static
 * constructor and read by ToEnSymb. The skill overload of GetOption fills each option's
 * description through GetOptionSkillDes. ToVoiceStr chains tag stripping, ToEnSymb and configured
 * speech corrections, in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using DG.Tweening;
using Game;
using MOD;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;
using Microsoft.International.Converters.PinYinConverter;
using Debug = UnityEngine.Debug;

public static class GameHelper
{
    /// <summary>
    /// The static constructor runs before any member of the class is first used, so punctuationMap
    /// is filled before ToEnSymb or ToVoiceStr read it. Each full-width Chinese punctuation key
    /// maps to its ASCII counterpart.
    /// </summary>
    static GameHelper()
    {
        punctuationMap = new Dictionary<char, char>
        {
            { '，', ',' },
            { '。', '.' },
            { '！', '!' },
            { '？', '?' },
            { '：', ':' },
            { '；', ';' },
            { '【', '[' },
            { '】', ']' },
        };
    }
    #region 性能测试相关
    /// <summary>
    /// One TextGenerator shared by GetStringWidth and GetStringHeight, reused for every measurement
    /// instead of creating one per call.
    /// </summary>
    private static TextGenerator _textGenerator = new TextGenerator();
    /// <summary>
    /// Settings struct rewritten field by field on each measurement; fields the measurers never
    /// assign keep their default values across calls.
    /// </summary>
    private static TextGenerationSettings _setting;
    #endregion

    /// <summary>
    /// Loads the prefab synchronously from Resources, instantiates it and returns either the new
    /// GameObject or its component of type T. The instance is renamed to the prefab's name, which
    /// drops the "(Clone)" suffix Unity adds on Instantiate. Unlike the async overload, this path
    /// does not go through GamePoolManager.
    /// </summary>
    public static T Alloc<T>(string path)
        where T : UnityEngine.Object
    {
        GameObject prefab = Resources.Load<GameObject>(path);

        GameObject go = null;
        if (prefab != null)
        {
            go = UnityEngine.Object.Instantiate<GameObject>(prefab);
            go.name = prefab.name;
        }
        if (typeof(T) == typeof(GameObject))
        {
            // Requesting GameObject itself returns the instance; any other T is looked up with
            // GetComponent on the instance's root object, which yields null if that component is
            // absent.
            return go.gameObject as T;
        }
        return go.GetComponent<T>();
    }
    /// <summary>
    /// 比较两个类，对比两个类的名字相同字段，加入新的类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="U"></typeparam>
    /// <param name="t"></param>
    /// <param name="u"></param>
    /// <returns></returns>
    public static U ClassCompareAndChange<T, U>(this T t, U u) where U : new()
    {
        // Copies values from t into a fresh U for every public field of U that has the same name
        // and the same field type as a public field of T; u is only used for its runtime type and
        // is never written. When t and u share a runtime type the loop is skipped and a
        // default-constructed U is returned. Example: T has int Hp = 5 and string Name, U has int
        // Hp and float Name → result.Hp is 5 and Name keeps its default.
        FieldInfo[] tfs = t.GetType().GetFields();
        FieldInfo[] ufs = u.GetType().GetFields();
        U result = new U();
        if (t.GetType() != u.GetType())
        {
            for (int i = 0; i < tfs.Length; i++)
            {
                FieldInfo tField = tfs[i];
                for (int e = 0; e < ufs.Length; e++)
                {
                    FieldInfo uField = ufs[e];
                    if (uField.FieldType == tField.FieldType && uField.Name == tField.Name)
                    {
                        object v = tField.GetValue(t);
                        uField.SetValue(result, v);
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Asynchronous pooled allocation: creates the GamePoolManager singleton on first use, then
    /// awaits its Alloc with the same path and callback.
    /// </summary>
    public static async Task Alloc<T>(string path, UnityAction<T> callback)
             where T : UnityEngine.Object
    {
        if (!GamePoolManager.HasInstance)
        {
            GamePoolManager.CreateInstance();
        }
        await GamePoolManager.Instance.Alloc(path, callback);
    }

    public static T LoadRes<T>(string path)
        where T : UnityEngine.Object
    {
        return Resources.Load<T>(path);
    }

    /// <summary>
    /// Loads every asset of type T under the Resources folder path and returns the first whose name
    /// equals key exactly, or null when none matches. Each call runs LoadAll over the whole folder
    /// again.
    /// </summary>
    public static T LoadResAll<T>(string key, string path)
        where T : UnityEngine.Object
    {
        T[] objs = Resources.LoadAll<T>(path);
        if (objs == null)
        {
            return null;
        }
        for (int i = 0; i < objs.Length; i++)
        {
            if (objs[i].name == key)
            {
                return objs[i];
            }
        }
        return null;
    }

    public static void Recycle(this Transform o, bool isclear = false)
    {
        // Hands the transform back to GamePoolManager; isclear is passed through unchanged.
        GamePoolManager.Instance.Recycle(o, isclear);
    }

    /// <summary>
    /// Optionally reparents with worldPositionStays false, so the local values set afterwards are
    /// relative to the new parent, then zeroes local position and rotation and sets unit scale.
    /// With a null parent only the local reset happens.
    /// </summary>
    public static void RestTransform(this Transform trans, Transform parent = null)
    {
        if (parent != null)
        {
            trans.SetParent(parent, false);
        }
        trans.localPosition = Vector3.zero;
        trans.localEulerAngles = Vector3.zero;
        trans.localScale = Vector3.one;
    }

    /// <summary>
    /// 子节点改变layer层
    /// </summary>
    /// <param name="trans"></param>
    public static void SetLayer(this Transform trans, string layerName)
    {
        // GetComponentsInChildren<Transform>() returns the transform itself plus its active
        // descendants; with its default arguments inactive children are skipped and keep their old
        // layer. The layer index is looked up by name once per visited object.
        trans.GetComponentsInChildren<Transform>().ForEach(o =>
        {
            o.gameObject.layer = LayerMask.NameToLayer(layerName);
        });
    }

    /// <summary>
    /// 自动挂载Localization并修改关键字
    /// </summary>
    /// <param name="text"></param>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public static void SetLocalization(this Text text, LocalizationKeyData keyData, params object[] value)
    {
        // Reuses the UILocalization already on the text's object or adds one, then calls Reset
        // before FreshKey with the key data and format arguments. The two overloads below follow
        // the same sequence, one with a string key and one with a key plus a characteristic key.
        UILocalization localization = text.GetComponent<UILocalization>();
        if (localization == null)
        {
            localization = text.gameObject.AddComponent<UILocalization>();
        }
        localization.Reset();
        localization.FreshKey(keyData, value);
    }

    /// <summary>
    /// Same steps as the overload above, with a plain string key passed to FreshKey.
    /// </summary>
    public static void SetLocalization(this Text text, string key, params object[] value)
    {
        UILocalization localization = text.GetComponent<UILocalization>();
        if (localization == null)
        {
            localization = text.gameObject.AddComponent<UILocalization>();
        }
        localization.Reset();
        localization.FreshKey(key, value);
    }

    /// <summary>
    /// Same steps again; CharacteristicKey is passed to FreshKey between the key and the format
    /// arguments.
    /// </summary>
    public static void SetLocalizationByCharacteristic(this Text text, string key, string CharacteristicKey, params object[] value)
    {
        UILocalization localization = text.GetComponent<UILocalization>();
        if (localization == null)
        {
            localization = text.gameObject.AddComponent<UILocalization>();
        }
        localization.Reset();
        localization.FreshKey(key, CharacteristicKey, value);
    }

    /// <summary>
    /// Applies the sprite's native size first and calls AdjustImage only when either dimension is
    /// above 390. Example: native 800x400 with adjustSize (300,300) is scaled to 300x150, while
    /// native 300x200 stays at its native size.
    /// </summary>
    public static void SetNativeSizeMax(this Image targetImage, Vector2 adjustSize)
    {
        targetImage.SetNativeSize();
        if (targetImage.rectTransform.sizeDelta.x > 390|| targetImage.rectTransform.sizeDelta.y > 390)
        {
            AdjustImage(targetImage, adjustSize);
        }
    }

    /// <summary>
    /// Resets to native size, then scales uniformly so the longer side fits its bound, keeping the
    /// aspect ratio. Only the longer side is compared: when width exceeds height only adjustSize.x
    /// is checked, otherwise (squares included) only adjustSize.y. Images already inside the bound
    /// stay at native size; the method never enlarges.
    /// </summary>
    public static void AdjustImage(this Image targetImage, Vector2 adjustSize)
    {
        targetImage.SetNativeSize();
        if (targetImage.rectTransform.sizeDelta.x > targetImage.rectTransform.sizeDelta.y)
        {
            if (targetImage.rectTransform.sizeDelta.x > adjustSize.x)
            {
                // Scale factor from the width bound: native 800x400 with adjustSize.x 300 gives b
                // = 0.375 and a final size of 300x150.
                float b = adjustSize.x / targetImage.rectTransform.sizeDelta.x;
                targetImage.rectTransform.sizeDelta = new Vector2(adjustSize.x, targetImage.rectTransform.sizeDelta.y * b);
            }
        }
        else
        {
            if (targetImage.rectTransform.sizeDelta.y > adjustSize.y)
            {
                // Same for the height bound: native 200x600 with adjustSize.y 300 gives b = 0.5
                // and a final size of 100x300.
                float b = adjustSize.y / targetImage.rectTransform.sizeDelta.y;
                targetImage.rectTransform.sizeDelta = new Vector2(targetImage.rectTransform.sizeDelta.x * b, adjustSize.y);
            }
        }
    }
    /// <summary>
    /// 用json库实现类克隆
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static T Clone<T>(this T obj)
            where T : class
    {
        // Null input returns null without reaching ES3.
        if (obj == null)
        {
            return null;
        }
        // Empty lists are rebuilt directly rather than round-tripped through ES3. An empty array
        // comes back as a new zero-length array of the same element type, and other empty lists
        // become a new List<> of the same generic arguments.
        if (obj is IList list && list.Count == 0)
        {
            if (obj is Array)
            {
                return (T)(object)Array.CreateInstance(obj.GetType().GetElementType(), 0);
            }
            else
            {
                Type type = obj.GetType();
                // Builds List<> over the same generic arguments, so an empty List<int> source
                // yields a new empty List<int>.
                return (T)Activator.CreateInstance(typeof(List<>).MakeGenericType(type.GetGenericArguments()));
            }
        }
        // Non-empty objects are serialized by ES3 and deserialized as T, producing a new object
        // graph; only what ES3 serializes for T is carried into the copy.
        return ES3.Deserialize<T>(ES3.Serialize(obj));
    }

    /// <summary>
    /// 整数列表转字符串优化使用
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static List<int> ToList(this string str)
    {
        // Parses the format written by ToSaveString: integers separated by '|', with a leading
        // separator. Null or empty input gives a new empty list.
        if (string.IsNullOrEmpty(str))
        {
            return new List<int>();
        }
        // Splitting "|3|5" yields "", "3" and "5"; the empty pieces are filtered out before
        // int.Parse, giving [3, 5]. A non-numeric piece makes int.Parse throw.
        return str.Split('|').Where(o => { return !string.IsNullOrEmpty(o); }).Select(o => { return int.Parse(o); }).ToList();
    }

    /// <summary>
    /// Prefixes every value with '|', so [3, 5] becomes "|3|5" and an empty list becomes ""; ToList
    /// reads this back. Each element concatenates into a new string.
    /// </summary>
    public static string ToSaveString(this List<int> list)
    {
        string str = "";
        for (int i = 0; i < list.Count; i++)
        {
            str += "|" + list[i];
        }
        return str;
    }

    /// <summary>
    /// 获取所有可行动选项
    /// </summary>
    /// <param name="skills"></param>
    /// <param name="element"></param>
    /// <returns></returns>
    public static void GetOption(this List<GamePlayEvent.SkillContent> skills, MOD_Entity_BaseUnit element, List<OperationViewData.OptionViewData> opts)
    {
        // Appends one OptionViewData to opts for each non-null skill that passes CheckCondition
        // and whose CheckEnter returns false; a skill whose CheckEnter is true is skipped. A null
        // element returns before anything is added, and a null skills list adds nothing. opts is
        // caller-owned and only appended to, never cleared.
        if (element == null)
        {
            return;
        }
        if (skills != null)
        {
            for (int i = 0; i < skills.Count; i++)
            {
                GamePlayEvent.SkillContent skill = skills[i];
                if (skill != null && skill.CheckCondition(element))
                {
                    if (skill.CheckEnter(element))
                    {
                        continue;
                    }
                    OperationViewData.OptionViewData tempOption = new OperationViewData.OptionViewData();
                    tempOption.OptionDes = new OptionDetailedDes();
                    // Name resolution: a default key is built from TrackData.Des and replaced by
                    // Localization_Des when that is set. If the chosen key has text it becomes the
                    // option name; otherwise the name falls back to the shared check-hint key,
                    // parameterised with the checked skill or attribute.
                    if (skill.TrackData != null)
                    {
                        GamePlayEvent.TrackInfoData data = skill.TrackData;
                        LocalizationKeyData tempKeyData = new LocalizationGlobalKeyData()
                        {
                            InputText = data.Des
                        };
                        if(data.Localization_Des != null)
                        {
                            tempKeyData = data.Localization_Des;
                        }
                        if (!string.IsNullOrEmpty(tempKeyData.InputText))
                        {
                            tempOption.OptionNameKey = new TextParamPlotViewData();
                            tempOption.OptionNameKey.KeyData = tempKeyData;
                        }
                        else
                        {
                            if (skill.TrackData.CheckSkill != GamePlayEvent.EExploreSkill.None)
                            {
                                tempOption.OptionNameKey = new TextParamPlotViewData
                                {
                                    KeyData = new LocalizationGlobalKeyData()
                                    {
                                        InputText = "检定提示"
                                    },
                                    Params = new List<object>()
                                    {
                                        BattleHelper.GetLocalizationKeyData(skill.TrackData.CheckSkill)
                                    }
                                };
                            }
                            // When both CheckSkill and CheckAttr are set, this block runs second,
                            // so the attribute parameter replaces the skill parameter in the
                            // option name.
                            if (skill.TrackData.CheckAttr != EHeroAttribute.None)
                            {
                                tempOption.OptionNameKey = new TextParamPlotViewData
                                {
                                    KeyData = new LocalizationGlobalKeyData()
                                    {
                                        InputText = "检定提示"
                                    },
                                    Params = new List<object>()
                                    {
                                        BattleHelper.GetLocalizationKeyData(skill.TrackData.CheckAttr, true)
                                    }
                                };
                            }
                        }
                    }
                    // Every option built here is flagged RollSkill; DoubleAction is OR-ed in below
                    // for IsDouble skills.
                    tempOption.ActionType |= EOperationActionType.RollSkill;
                    // skill is declared inside the loop body, so each lambda captures its own
                    // skill, while element is shared by all. Choosing the option awaits that
                    // skill's Action for element.
                    tempOption.Callback = async () =>
                    {
                        await skill.Action(element);
                    };
                    if (skill.IsDouble)
                    {
                        tempOption.ActionType |= EOperationActionType.DoubleAction;
                    }
                    // When TrackData is set, this replaces the empty OptionDes assigned above.
                    if (skill.TrackData != null)
                    {
                        // GetOptionSkillDes reads TrackData without a null check, which is why it
                        // is called only inside this test.
                        tempOption.OptionDes = GetOptionSkillDes(skill);
                    }
                    opts.Add(tempOption);
                }
            }
        }
    }

    /// <summary>
    /// Builds the detail text for a skill check. CheckDes joins five localized parts with commas in
    /// fixed order: the check hint for the skill or attribute, the difficulty line, the no-cost
    /// line, the single-or-multiple check line and the luck line. OtherDes comes from
    /// Localization_TipDes when set, else from the raw OtherDes string. tarSkill.TrackData must not
    /// be null.
    /// </summary>
    public static OptionDetailedDes GetOptionSkillDes(GamePlayEvent.SkillContent tarSkill)
    {
        OptionDetailedDes optionDetailedDes = new OptionDetailedDes();

        GamePlayEvent.TrackInfoData trackData = tarSkill.TrackData;
        string checkOption = "";
        // Here CheckSkill wins over CheckAttr: the attribute is used only when CheckSkill is None.
        // The attribute lookup passes false as its second argument, whereas the option name in
        // GetOption passes true.
        if (tarSkill.TrackData.CheckSkill != GamePlayEvent.EExploreSkill.None)
        {
            checkOption = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("检定提示", ""), BattleHelper.GetLocalizationKeyData(tarSkill.TrackData.CheckSkill).GetValue());
        }
        else
        {
            checkOption = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("检定提示", ""), BattleHelper.GetLocalizationKeyData(tarSkill.TrackData.CheckAttr, false).GetValue());
        }

        string result = "";
        // Each listed difficulty formats the difficulty-hint template with the localized result
        // name wrapped in an orange rich-text color tag; None uses a separate no-requirement
        // string. A value not listed here leaves result empty, so CheckDes then has two adjacent
        // commas.
        switch (trackData.CheckDifficulty)
        {
            case EDiceResult.None:
                result = Singleton<LocalizationHandler>.Instance.GetGlobalValue("无检定难度要求", "");
                break;
            case EDiceResult.DiffSuc:
                result = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("检定难度提示", ""), "<color=#FFA500>" + Singleton<LocalizationHandler>.Instance.GetGlobalValue("困难成功", "") + "</color>");
                break;
            case EDiceResult.Fail:
                result = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("检定难度提示", ""), "<color=#FFA500>" + Singleton<LocalizationHandler>.Instance.GetGlobalValue("失败", "") + "</color>");
                break;
            case EDiceResult.GreatFail:
                result = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("检定难度提示", ""), "<color=#FFA500>" + Singleton<LocalizationHandler>.Instance.GetGlobalValue("大失败", "") + "</color>");
                break;
            case EDiceResult.GreatSuccess:
                result = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("检定难度提示", ""), "<color=#FFA500>" + Singleton<LocalizationHandler>.Instance.GetGlobalValue("大成功", "") + "</color>");
                break;
            case EDiceResult.Success:
                result = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("检定难度提示", ""), "<color=#FFA500>" + Singleton<LocalizationHandler>.Instance.GetGlobalValue("成功", "") + "</color>");
                break;
        }
        string doubleStr = "";
        if (tarSkill.IsDouble)
        {
            doubleStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("可以进行多次检定", "");
        }
        else
        {
            doubleStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("仅能进行一次检定", "");
        }
        string luckStr = "";
        if (tarSkill.CanUseLuck)
        {
            luckStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("失败后可消耗幸运进行孤注一掷", "");
        }
        else
        {
            luckStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("失败后不可消耗幸运进行孤注一掷", "");
        }
        string freeStr = Singleton<LocalizationHandler>.Instance.GetGlobalValue("该检定无需任何消耗", "");
        // With parts A to E the output is "A,B,C,D,E"; the order is the same whichever branches
        // were taken.
        optionDetailedDes.CheckDes = checkOption + "," + result + "," + freeStr + "," + doubleStr + "," + luckStr;

        string otherDes = tarSkill.OtherDes;
        if(tarSkill.Localization_TipDes != null)
        {
            otherDes = tarSkill.Localization_TipDes.GetValue();
        }
        optionDetailedDes.OtherDes = otherDes;
        return optionDetailedDes;
    }
    /// <summary>
    /// 获取标准数值变化文本
    /// </summary>
    /// <param name="typeName"></param>
    /// <param name="changeVaule"></param>
    /// <param name="diceStr"></param>
    /// <returns></returns>
    public static string GetTitleStr(string typeName, int changeVaule, string diceStr)
    {
        // Picks the increase template for a positive change and the decrease template for zero or
        // negative, formats it with typeName and appends the value part. A dice expression
        // (containing D or d) loses a leading minus and is shown with the absolute change: diceStr
        // "-1D6" with change -4 gives "[1D6]=4". Any other diceStr, such as "5", is appended
        // unchanged.
        string str = "";
        if (changeVaule > 0)
        {
            str = Singleton<LocalizationHandler>.Instance.GetGlobalValue("提升提示", "");
        }
        else
        {
            str = Singleton<LocalizationHandler>.Instance.GetGlobalValue("降低提示", "");
        }
        string staticValue = "";
        if (diceStr.Contains("D") || diceStr.Contains("d"))
        {
            // diceStr[0] is read only after Contains has found a D, so the string is non-empty
            // here.
            if (diceStr[0] == '-')
            {
                diceStr = diceStr.Substring(1, diceStr.Length - 1);
            }
            staticValue = "[" + diceStr + "]=" + Mathf.Abs(changeVaule);
        }
        else
        {
            staticValue = diceStr;
        }
        return string.Format(str, typeName) + staticValue;
    }

    /// <summary>
    /// 获取选项
    /// </summary>
    /// <param name="skills"></param>
    /// <param name="element"></param>
    /// <returns></returns>
    public static void GetOption(this GamePlayEvent.OptionData[] baseOpts, GamePlayEvent.BranchContent branch, GamePlayEvent.ShowContent content,MOD_Entity_BaseUnit element, List<OperationViewData.OptionViewData> opts)
    {
        // Appends an option for each non-null OptionData whose Checks pass MapEventHelper.IsReach
        // for element. Each entry keeps the OptionData, shows its option description as CheckDes
        // and its localized description key as the name, and copies the icon key only when one is
        // set.
        if (baseOpts != null)
        {
            for (int i = 0; i < baseOpts.Length; i++)
            {
                GamePlayEvent.OptionData opt = baseOpts[i];
                if (opt != null && GamePlayEvent.MapEventHelper.IsReach(opt.Checks, element))
                {
                    OperationViewData.OptionViewData tempOption = new OperationViewData.OptionViewData();
                    tempOption.OptData = opt;
                    tempOption.OptionDes = new OptionDetailedDes
                    {
                        CheckDes = opt.GetOptionDes().GetValue()
                    };
                    tempOption.OptionNameKey = new TextParamPlotViewData();
                    tempOption.OptionNameKey.KeyData = opt.Localization_Description;
                    if (opt.Button_IconTip != null && !string.IsNullOrEmpty(opt.Button_IconTip.Key))
                    {
                        tempOption.OptionIcon.Key = opt.Button_IconTip.Key;
                    }
                    // The callback awaits each ConfigFuncs entry's Enter in list order, so a
                    // function starts only after the previous one has finished. opt is declared
                    // per iteration, so each callback runs its own option's functions.
                    tempOption.Callback = async () =>
                    {
                        for (int j = 0; j < opt.ConfigFuncs.Count; j++)
                        {
                            await opt.ConfigFuncs[j].Enter(element,true);
                        }
                    };
                    opts.Add(tempOption);
                }
            }
        }
    }

    /// <summary>
    /// Returns true when at least one option's CheckEnter returns true for element. The loop counts
    /// rather than stopping at the first hit, so CheckEnter is called on every option. An empty
    /// list returns false.
    /// </summary>
    public static bool CheckOptionsEnter(this List<GamePlayEvent.BaseOption> baseOpts, MOD_Entity_BaseUnit element)
    {
        int enterCount = 0;
        for (int i = 0; i < baseOpts.Count; i++)
        {
            if (baseOpts[i].CheckEnter(element))
            {
                enterCount++;
            }
        }
        if (enterCount <= 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 获取四舍五入后的int
    /// </summary>
    /// <param name="originValue"></param>
    /// <returns></returns>
    public static int GetRoundInt(float originValue)
    {
        // Rounds halves upward by shifting and flooring: 2.5 → 3, 2.4 → 2, -2.5 → -2, -2.6 → -3.
        // Mathf.RoundToInt instead rounds halves to the even number.
        return Mathf.FloorToInt(originValue + 0.5f);
    }

    /// <summary>
    /// Builds an effect placeholder token; the doubled braces in the interpolated string emit
    /// literal braces, so id 12 gives "{$SKILL:12}". GetAttrNameEffect below builds "{$ATTR:12}"
    /// the same way.
    /// </summary>
    public static string GetSKillNameEffect(int id)
    {
        return $"{{$SKILL:{id}}}";
    }
    public static string GetAttrNameEffect(int id)
    {
        return $"{{$ATTR:{id}}}";
    }
    #region 日志
    /// <summary>
    /// 游戏功能日志
    /// </summary>
    /// <param name="message"></param>
    public static void MyDebug(string logStr, int colorMode = 0)
    {
        // Wraps the message in a rich-text color tag chosen by colorMode 0 to 5; any other value
        // falls back to the same color as mode 0. The tag is the format template and logStr is
        // inserted as an argument, so braces inside logStr do not break formatting.
        string color = "";
        switch (colorMode)
        {
            case 0:
                color = "<color=#00ffffff>{0}</color>";
                break;
            case 1:
                color = "<color=#17FF00>{0}</color>";
                break;
            case 2:
                color = "<color=#F2FF00>{0}</color>";
                break;
            case 3:
                color = "<color=#00F1E5>{0}</color>";
                break;
            case 4:
                color = "<color=#FF64E3>{0}</color>";
                break;
            case 5://红
                color = "<color=#FF0000>{0}</color>";
                break;
            default:
                color = "<color=#00ffffff>{0}</color>";
                break;
        }
        Debug.Log(string.Format(color,logStr));
    }

    /// <summary>
    /// Logs the message as an error when the condition does not hold.
    /// </summary>
    public static void Assert(bool condition, string message)
    {
        if (!condition)
        {
            Debug.LogError(message);
        }
    }
    #endregion

    #region 性能测试(原生Text)
    /// <summary>
    /// Measures the preferred width of str with the text's font, size, line spacing and overflow
    /// modes at scale factor 1. The static generator and settings are overwritten on every call,
    /// and fields not copied here, such as rich text, alignment and extents, stay at their struct
    /// defaults.
    /// </summary>
    public static float GetStringWidth(this Text text, string str)
    {
        _setting.font = text.font; //字体
        _setting.fontSize = text.fontSize; //字体大小
        _setting.lineSpacing = text.lineSpacing; //行高
        _setting.scaleFactor = 1f; //最小文本大小
        _setting.verticalOverflow = text.verticalOverflow; //是否自动换行
        _setting.horizontalOverflow = text.horizontalOverflow;
        return _textGenerator.GetPreferredWidth(str, _setting);
    }

    /// <summary>
    /// Same settings as GetStringWidth, returning the preferred height instead.
    /// </summary>
    public static float GetStringHeight(this Text text, string str)
    {
        _setting.font = text.font; //字体
        _setting.fontSize = text.fontSize; //字体大小
        _setting.lineSpacing = text.lineSpacing; //行高
        _setting.scaleFactor = 1f; //最小文本大小
        _setting.verticalOverflow = text.verticalOverflow; //是否自动换行
        _setting.horizontalOverflow = text.horizontalOverflow;
        return _textGenerator.GetPreferredHeight(str, _setting);
    }

    /// <summary>
    /// 清除颜色富文本
    /// </summary>
    /// <returns></returns>
    public static string RemoveColor(this string str)
    {
        // Each pass removes the span from the first '<' to the first '>' and repeats while a
        // closing color tag remains, whatever the first tag is. Example: "<color=red>ab</color>" →
        // "ab</color>" → "ab". Text with no closing color tag is returned unchanged, even if it
        // holds other tags.
        while (str.Contains("</color>") || str.Contains("</Color>"))
        {
            int tagStart = str.IndexOf("<");
            int tagEnd = str.IndexOf(">");
            str = str.Remove(tagStart, tagEnd - tagStart + 1);
        }
        return str;
    }

    /// <summary>
    /// 匹配自身需要大小自动换行
    /// </summary>
    /// <param name="str"></param>
    /// <param name="adjustWidth"></param>
    /// <returns></returns>
    public static string AdjustStringWidth(this string str, Text text, float adjustWidth)
    {
        // Inserts line breaks so that each line's measured width stays near adjustWidth. param is
        // the text with color tags removed; a character is measured only if it also occurs
        // somewhere in param, so characters found only inside tags are copied without adding
        // width. When the running width reaches adjustWidth, a newline is written before the
        // current character and the count restarts at zero, so that character's width is not
        // carried into the new line.
        float totalWidth = 0;
        string result = "";
        string param = str.RemoveColor();
        for (int i = 0; i < str.Length; i++)
        {
            if (param.Contains(str[i]))
            {
                totalWidth += GetStringWidth(text, str[i].ToString());
                if (totalWidth >= adjustWidth)
                {
                    totalWidth = 0;
                    result += "\n" + str[i];
                }
                else
                {
                    result += str[i];
                }
            }
            else
            {
                result += str[i];
            }
        }
        return result;
    }
    #endregion

    /// <summary>
    /// 全角转半角后按句号分段换行
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static string ChatSection(this string text)
    {
        // Converts full-width ASCII forms to half-width, then turns every period into a newline.
        // The Chinese full stop lies outside the converted range and is replaced directly, while a
        // full-width period first becomes '.' and is then replaced. Example: "你好。Ok．" →
        // "你好\nOk\n".
        string itemString = text.SBCToDBC();
        return itemString.Replace("。", "\n").Replace(".", "\n");
    }

    /// <summary>
    /// 全角转半角,TMP特定,亲测
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string SBCToDBC(this string str)
    {
        char[] c;
        c = str.ToCharArray();
        //16进制里	
        //0x3000	- 全角空格
        //0xFF00-0xFFEF	- 全角字符区
        //0x0020-0x007E	- 半角字符区
        //全角半角相差0xFEE0,亦可用10进制来算.
        for (int i = 0; i < c.Length; i++)
        {
            // The full-width space U+3000 becomes an ASCII space.
            if (c[i] == 12288)
            {
                c[i] = (char)32;
                continue;
            }
            // The exclusive bounds cover U+FF01 to U+FF5E, the full-width forms of '!' through
            // '~'; subtracting 0xFEE0 maps them to 0x21 to 0x7E, so 'Ａ' (U+FF21) becomes 'A'.
            // Characters outside this range are left as they are.
            if (c[i] > 65280 && c[i] < 65375)
            {
                c[i] = (char)(c[i] - 65248);
            }
        }
        return new string(c);
    }
    /// <summary>
    /// Returns the preferred height, or the preferred width when isHeight is false, and forces 0
    /// when the Text's string is exactly empty.
    /// </summary>
    public static float CalculateTextSize(this Text text, bool isHeight = true)
    {
        if (!isHeight)
        {
            float width = text.preferredWidth;
            if (text.text == "")
            {
                width = 0f;
            }
            return width;
        }
        float height = text.preferredHeight;
        if (text.text == "")
        {
            height = 0f;
        }
        return height;
    }

    /// <summary>
    /// 圆形
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="size"></param>
    /// <param name="color"></param>
    public static void OnDraw(Transform trans, float size, Color color)
    {
        //圆边框颜色
        Gizmos.color = color;
        // Setting Gizmos.matrix makes the points below local to trans, so size is a radius in its
        // local units and the circle lies in its local XY plane. Gizmos draw only when called from
        // gizmo-drawing callbacks such as OnDrawGizmos.
        Gizmos.matrix = trans.localToWorldMatrix;
        //获取起始点
        Vector3 startPoint = trans.transform.position;
        // Steps the angle by 0.1 radians, about 63 samples around the circle. The first sample
        // only seeds startPoint, so the world position assigned above is never used as a line end;
        // every later sample is joined to the one before.
        for (float index = 0; index < Mathf.PI * 2; index += 0.1f)
        {
            float x = size * Mathf.Cos(index);
            float y = size * Mathf.Sin(index);
            Vector3 caculatePos = new Vector3(x, y, 0);
            if (index != 0)
            {
                Gizmos.DrawLine(startPoint, caculatePos);
            }

            startPoint = caculatePos;
        }
    }

    /// <summary>
    /// 按键绑定字典
    /// </summary>
    /// <param name="dict"></param>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public static void SetValue(this Dictionary<string, string> dict, string key, string value)
    {
        // Inserts the pair when key is absent, otherwise overwrites the existing value.
        if (!dict.ContainsKey(key))
        {
            dict.Add(key, value);
            return;
        }
        dict[key] = value;
    }

    /// <summary>
    /// 获取字典中的值，不存在则添加
    /// </summary>
    /// <param name="dict"></param>
    /// <param name="key"></param>
    /// <param name="defaultValue"></param>
    /// <returns></returns>
    public static string GetValue(this Dictionary<string, string> dict, string key, string defaultValue)
    {
        // Reading has a side effect: a missing key is stored with defaultValue, so later reads
        // return it even when a different default is passed.
        if (!dict.ContainsKey(key))
        {
            dict.Add(key, defaultValue);
            return defaultValue;
        }
        return dict[key];
    }

    public static SpeakRoleParames GetSpeakerParames(this List<SpeakerConfigData> loadConfigs, string roleSpeakerName)
    {
        // Returns the Parames of the first config whose RoleName equals roleSpeakerName exactly,
        // or null for a null or empty list or when nothing matches.
        if (loadConfigs == null || loadConfigs.Count == 0)
        {
            return null;
        }
        for (int i = 0; i < loadConfigs.Count; i++)
        {
            SpeakerConfigData configData = loadConfigs[i];
            if (configData.RoleName == roleSpeakerName)
            {
                return configData.Parames;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取不分包数据目录
    /// </summary>
    /// <returns></returns>
    public static string GetSteamingAssetsPath()
    {
        return Application.streamingAssetsPath;
    }

    /// <summary>
    /// 获取可读写的数据目录
    /// </summary>
    /// <returns></returns>
    public static string GetPersistentDataPath()
    {
        // The path is round-tripped through UTF-8 by ToUTF_8 before being returned.
        return Application.persistentDataPath.ToUTF_8();
    }

    /// <summary>
    /// 获取技能类型
    /// </summary>
    /// <param name="eIdBelong"></param>
    /// <returns></returns>
    public static string GetSkillTypeName(this EIdBelongsTo eIdBelong)
    {
        // Maps the three listed EIdBelongsTo values to their Chinese display names; any other
        // value yields an empty string.
        string result = "";
        switch (eIdBelong)
        {
            case EIdBelongsTo.Battle:
                result = "战斗";
                break;
            case EIdBelongsTo.Explorer:
                result = "探索";
                break;
            case EIdBelongsTo.Technology:
                result = "技艺";
                break;
        }
        return result;
    }

    /// <summary>
    /// 获取情境类型
    /// </summary>
    /// <param name="traitType"></param>
    /// <returns></returns>
    public static string GetTraitTypeName(this ETraitType traitType)
    {
        // Maps the five listed ETraitType values to their Chinese display names; any other value
        // yields an empty string.
        string result = "";
        switch (traitType)
        {
            case ETraitType.Concept:
                result = "信念";
                break;
            case ETraitType.Encounter:
                result = "遭遇";
                break;
            case ETraitType.Experience:
                result = "经历";
                break;
            case ETraitType.Personality:
                result = "人格";
                break;
            case ETraitType.Opportunity:
                result = "机遇";
                break;
        }
        return result;
    }
    /// <summary>
    /// 获取当前节点路径
    /// </summary>
    /// <returns></returns>
    public static string GetRootPath(this Transform target, Transform root, string path = "")
    {
        // Climbs recursively from target towards root, prepending each name, and returns the path
        // from root's direct child down to target, with root excluded. Example: root R with child
        // A, grandchild B and target C under B → "A/B/C". If target's parent is root the result is
        // just target's name; if the climb reaches the top of the hierarchy without meeting root,
        // the result is "".
        if (target.parent != root)
        {
            if (target.parent == null)
            {
                return "";
            }
            if (string.IsNullOrEmpty(path))
            {
                return target.parent.GetRootPath(root, target.name);
            }
            return target.parent.GetRootPath(root, target.name + "/" + path);
        }
        if (string.IsNullOrEmpty(path))
        {
            return target.name;
        }
        return target.name + "/" + path;
    }

    /// <summary>
    /// 获取包含拼音
    /// </summary>
    /// <param name="inputTxt"></param>
    /// <returns></returns>
    public static string ToPinYin(this string inputTxt)
    {
        // Input with no character in U+4E00 to U+9FBB is returned untouched and untrimmed;
        // otherwise the trimmed text is converted.
        if (!CheckStrExitCN(inputTxt))
        {
            return inputTxt;
        }
        string strResult = "";
        string strValue = inputTxt.Trim();
        for (int i = 0; i < strValue.Length; i++)
        {
            // char.Parse on a one-character substring simply yields that character.
            char ch = char.Parse(strValue.Substring(i, 1));
            if ((ch >= 0x4e00) && (ch <= 0x9fbb))//判断是否为汉字
            {
                ChineseChar chineseChar = new ChineseChar(ch);//创建汉字对象
                // Uses only the first reading of each Chinese character, drops its last character
                // (the tone digit in the converter's readings) and uppercases it; other characters
                // are copied as they are. Example: a character read "ZHONG1" contributes "ZHONG".
                strResult += chineseChar.Pinyins[0].Substring(0, chineseChar.Pinyins[0].Length - 1).ToUpper();
            }
            else
            {
                strResult += ch.ToString();
            }
        }
        return strResult;
    }
    public static string ToFirstStrPinYin(this string inputTxt)
    {
        if (!CheckStrExitCN(inputTxt))
        {
            return inputTxt;
        }
        string strResult = "";
        string strValue = inputTxt.Trim();
        for (int i = 0; i < strValue.Length; i++)
        {
            char ch = char.Parse(strValue.Substring(i, 1));
            if ((ch >= 0x4e00) && (ch <= 0x9fbb))//判断是否为汉字
            {
                ChineseChar chineseChar = new ChineseChar(ch);//创建汉字对象
                string str = chineseChar.Pinyins[0].Substring(0, chineseChar.Pinyins[0].Length - 1).ToUpper();
                // Same steps as ToPinYin, keeping only the first letter of each reading, so each
                // Chinese character contributes one uppercase letter.
                strResult += str[0].ToString();
            }
            else
            {
                strResult += ch.ToString();
            }
        }
        return strResult;
    }
    public static string ToShortPinYin(this string inputTxt)
    {
        if (!CheckStrExitCN(inputTxt))
        {
            return inputTxt;
        }
        string strResult = "";
        string strValue = inputTxt.Trim();

        for (int i = 0; i < strValue.Length; i++)
        {
            char ch = char.Parse(strValue.Substring(i, 1));

            // Unlike the two methods above, this one asks the converter whether the character is
            // supported instead of testing a fixed range, uppercases ASCII letters and writes '?'
            // for every other character, digits and spaces included. Example: "中a1 " is trimmed to
            // "中a1" and gives "ZA?".
            if (ChineseChar.IsValidChar(ch))
            {
                ChineseChar chineseChar = new ChineseChar(ch);

                // get first character
                strResult += chineseChar.Pinyins[0].Substring(0, 1).ToUpper();
            }
            else
            {
                if (Regex.IsMatch(ch.ToString(), @"^[a-zA-Z]$"))
                {
                    strResult += ch.ToString().ToUpper();
                }
                else
                {
                    strResult += "?";
                }
            }
        }

        return strResult;
    }

    /// <summary>
    /// 检测是否有中文字符
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static bool CheckStrExitCN(string str)
    {
        // Returns true at the first character in U+4E00 to U+9FBB; null or empty input gives
        // false. CheckCanSynth and CheckStrChinese use the narrower range U+4E00 to U+9FA5.
        if (string.IsNullOrEmpty(str))
        {
            return false;
        }
        char[] chars = str.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            if (chars[i] >= 0x4e00 && chars[i] <= 0x9fbb)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 检测是否允许显示关键字
    /// </summary>
    /// <returns></returns>
    public static bool CheckCanShowKeyTip()
    {
        // Always returns true.
        return true;
    }


    /// <summary>
    /// 获取子类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static List<T> GetSubClass<T>() where T : class
    {
        // Scans only T's own assembly and keeps types whose direct base type is T, so deeper
        // descendants are not included. Each match is created through its public parameterless
        // constructor, in the order Assembly.GetTypes returns them.
        List<T> classList = new List<T>();
        Type tempType = typeof(T);
        foreach (Type type in tempType.Assembly.GetTypes())
        {
            if (type != tempType && type.BaseType == tempType)
            {
                T instance = Activator.CreateInstance(type) as T;
                classList.Add(instance);
            }
        }
        return classList;
    }

    /// <summary>
    /// 将文件从源头拷贝到目标地址
    /// </summary>
    /// <param name="srcPath">源地址</param>
    /// <param name="tarPath">目标地址</param>
    public static void CopyFolder(string srcPath, string tarPath)
    {
        // A missing source folder only logs and returns. Otherwise the target folder is created if
        // needed, files are copied with overwrite, and each subfolder is copied by a recursive
        // call into a same-named subfolder of tarPath.
        bool exists = Directory.Exists(srcPath);
        if (!exists)
        {
            Debug.Log("CopyFolder is finish.");
            return;
        }
        if (!Directory.Exists(tarPath))
        {
            Directory.CreateDirectory(tarPath);
        }
        List<string> files = new List<string>(Directory.GetFiles(srcPath));
        files.ForEach(f =>
        {
            string destFile = Path.Combine(tarPath, Path.GetFileName(f));
            File.Copy(f, destFile, true);
        });
        List<string> nextFolds = new List<string>(Directory.GetDirectories(srcPath));
        nextFolds.ForEach(f =>
        {
            string destFolds = Path.Combine(tarPath, Path.GetFileName(f));
            CopyFolder(f, destFolds);
        });
    }
    #region ES读写
    /// <summary>
    /// 读取后更换文件名
    /// </summary>
    /// <param name="oldPath"></param>
    /// <param name="targetPath"></param>
    public static void SetFileName(string oldPath, string targetPath)
    {
        // Moves oldPath to targetPath when ES3 reports that the file exists; any exception, for
        // example from an already existing target, is swallowed and the file stays in place.
        try
        {
            if (ES3.FileExists(oldPath))
            {
                File.Move(oldPath, targetPath);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// ES3写入
    /// </summary>
    public static void SaveFile(string key, object data, string path)
    {
        // Write failures are logged as errors, not thrown, so callers such as SaveHallWorld still
        // restore their data after the save.
        try
        {
            ES3.Save(key, data, path);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// 删除文件
    /// </summary>
    /// <param name="path"></param>
    public static void DeleteFile(string path)
    {
        // Deletes through ES3 only when it reports that the file exists; failures are swallowed
        // silently.
        try
        {
            if (ES3.FileExists(path))
            {
                ES3.DeleteFile(path);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// 按UTF-8重新编码字符串
    /// </summary>
    /// <param name="srcStr"></param>
    /// <returns></returns>
    public static string ToUTF_8(this string srcStr)
    {
        // Encoding to UTF-8 and back returns an equal string for well-formed text; a lone
        // surrogate is replaced with U+FFFD by the default UTF-8 encoder.
        byte[] bytes = Encoding.UTF8.GetBytes(srcStr);
        return Encoding.UTF8.GetString(bytes);
    }

    /// <summary>
    /// 检测路径是否有效
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static bool ESCheckValid(this string path, string key)
    {
        // True only when the file exists and the value under key loads as non-null; a missing
        // file, a null value or any exception (logged) gives false.
        bool result = true;
        try
        {
            if (ES3.FileExists(path))
            {
                if (ES3.Load(key, path) == null)
                {
                    result = false;

                }
            }
            else
            {
                result = false;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            result = false;
        }
        return result;
    }
    /// <summary>
    /// Nothing is awaited: the synchronous ESLoad runs and the callback, when given, is invoked
    /// before the returned task completes.
    /// </summary>
    public static async Task ESLoad<T>(string key, string path, UnityAction<T> callback)
        where T : class
    {
        T result = ESLoad<T>(key, path);
        callback?.Invoke(result);
    }
    /// <summary>
    /// 调用之前，需要检测文件存不存在
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="key"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static T ESLoad<T>(string key, string path)
        where T : class
    {
        // The loaded value is cast with as, so a missing key, a load exception or a stored value
        // of another type all return null. Missing keys are logged as information, exceptions as
        // errors.
        T result = null;
        try
        {
            if (ES3.KeyExists(key, path))
            {
                result = ES3.Load(key, path) as T;
            }
            else
            {
                Debug.Log("无效文件:" + path + ",或文件中不存在数据：" + key);
            }
        }
        catch (Exception e)
        {
            Debug.LogError($"文件读取错误{path}\n{e.ToString()}");
            return result;
        }
        return result;
    }
    public static async Task ESLoad<T>(string key, string path, UnityAction<T, bool> callback)
            where T : class
    {
        // The bool passed to the callback reports failure: an exception gives (default, true)
        // after being logged, while a missing file or key gives (null, false), so callers must
        // check the value as well as the flag.
        T result = null;
        var backUpFile = false;
        try
        {
            if (ES3.FileExists(path) && ES3.KeyExists(key, path))
            {
                result = ES3.Load(key, path) as T;
            }

        }
        catch (Exception e)
        {
            callback.Invoke(default, true);
            Debug.LogError($"{path},{e.Message}\n{e.StackTrace}");
            return;
        }
        if (backUpFile)
        {
            await ESLoad<T>(key, path, callback);
        }
        else
        {
            callback?.Invoke(result, false);
        }
    }
    #endregion
    /// <summary>
    /// 预制体中加载Resources中资源
    /// </summary>
    /// <param name="path"></param>
    /// <param name="mode"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public static async Task LoadPrefab(string path, ECreatorMode mode, UnityAction<GameObject, bool> callback)
    {
        // For BuiltIn and All, the asset path becomes a Resources key by removing the project's
        // Assets/Resources prefix and the .prefab extension and converting backslashes:
        // "<dataPath>/Resources/UI/Panel.prefab" → "UI/Panel". None and External load nothing and
        // call back with (null, false); an exception calls back with (null, true).
        GameObject prefab = null;
        try
        {
            switch (mode)
            {
                case ECreatorMode.BuiltIn:
                case ECreatorMode.All:
                    prefab = Resources.Load<GameObject>(path.Replace(Application.dataPath + "/Resources/", "")
                                                         .Replace(".prefab", "").Replace('\\', '/'));
                    break;
                case ECreatorMode.None:
                case ECreatorMode.External:
                    break;
            }
        }
        catch (Exception e)
        {
            callback.Invoke(null, true);
            Debug.LogError($"{path},{e.Message}");
            return;
        }
        callback?.Invoke(prefab, false);

    }

    /// <summary>
    /// 根据web地址下载图片
    /// </summary>
    /// <returns></returns>
    public static async Task DownloadImage(this string uri, UnityAction<Sprite> callback)
    {
        // Null or empty uri calls back with null at once. Otherwise the texture is downloaded and
        // wrapped in a Sprite covering the whole texture with its pivot at the bottom-left corner,
        // unused assets are unloaded after the callback, and any exception is logged without
        // invoking the callback.
        if (string.IsNullOrEmpty(uri))
        {
            callback?.Invoke(null);
            return;
        }
        try
        {
            UnityWebRequest www = UnityWebRequestTexture.GetTexture(uri);
            DownloadHandlerTexture texDl = new DownloadHandlerTexture(true);
            www.downloadHandler = texDl;
            await www.SendWebRequest();
            Texture2D mTexture = texDl.texture;
            Rect rect = new Rect(0, 0, mTexture.width, mTexture.height);
            Vector2 pivot = new Vector2(0, 0);
            callback?.Invoke(Sprite.Create(mTexture, rect, pivot));
            await Resources.UnloadUnusedAssets();
            texDl = null;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }

    /// <summary>
    /// 将中文类型转换为英文类型
    /// </summary>
    /// <returns></returns>
    public static string FinalLanguageKey(this string key)
    {
        // Maps the two listed Chinese names for English to "English" and the listed Chinese name
        // to "Chinese"; any other key is returned unchanged.
        switch (key)
        {
            case "英文":
            case "英语":
                return "English";
            case "中文":
                return "Chinese";
            default:
                return key;
        }
    }

    /// <summary>
    /// 修正内容为语音
    /// </summary>
    /// <returns></returns>
    public static string ToVoiceStr(this string content)
    {
        //去除所有富文本代码
        content = new Regex("<.*?>", RegexOptions.Singleline).Replace(content, string.Empty);

        //将中文符换为英文符
        content = ToEnSymb(content);

        //将换行符换位句号
        content = Regex.Replace(content, @"\r\n|\r|\n|,", "。");

        // The steps above run in a fixed order: tags are stripped, then ToEnSymb turns full-width
        // punctuation into ASCII, including the Chinese full stop into '.', so a full-width comma
        // becomes ',' and is then caught by the line-break and comma replacement. Example:
        // "<b>你好，</b>\n再见" → "你好，\n再见" → "你好,\n再见" → "你好。。再见". Correction pairs are then applied
        // in enumeration order, so a later pair can match an earlier one's output.
        foreach (var item in VoiceConfig.Instance.SpeechCorrection)
        {
            content = content.Replace(item.Key, item.Value);
        }
        //修正异常读音
        return content;
    }

    //中文标点符号到英文标点符号的映射字典
    private static Dictionary<char, char> punctuationMap;

    /// <summary>
    /// 将中文符号替換為英文符號
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToEnSymb(this string str)
    {
        // Replaces each mapped full-width character with its ASCII counterpart, one pair at a
        // time: "你好，世界！" → "你好,世界!".
        foreach (var item in punctuationMap)
        {
            str = str.Replace(item.Key, item.Value);
        }
        return str;
    }

    /// <summary>
    /// 将原字符串中包含的语言代码替换为程序语言类型
    /// </summary>
    /// <param name="originalString"></param>
    /// <param name="newCode"></param>
    /// <returns></returns>
    public static string ReplaceLocalizationCode(this string originalString, string newCode)
    {
        // Splits on '_' and replaces the first segment equal to a known language code, trying
        // codes in LanguageCodeTypes order, with newCode; at most one segment changes. Example:
        // codes [zh, en], "Hero_en_01" with newCode "fr" → "Hero_fr_01". A string without a code
        // segment is rebuilt unchanged.
        List<string> languageCodes = Singleton<LocalizationHandler>.Instance.LanguageCodeTypes;
        // 将字符串转换为单词列表
        List<string> words = originalString.Split(new char[] { '_' }).ToList();

        // 检查并替换代码
        for (int i = 0; i < languageCodes.Count; i++)
        {
            // The lambda captures i, but Find runs immediately within this iteration, so it sees
            // the current code.
            var resultCode = words.Find(o => { return languageCodes[i] == o; });
            if (resultCode != null)
            {
                words[words.IndexOf(resultCode)] = newCode;
                break;
            }
        }

        // 重新组合列表为字符串
        string modifiedString = "";
        for (int i = 0; i < words.Count; i++)
        {
            modifiedString += words[i];
            if (i != words.Count - 1)
            {
                modifiedString += "_";
            }
        }
        return modifiedString;
    }
    /// <summary>
    /// 修正i2语言中的特殊字符
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string GetI2Key(this string key)
    {
        // Returns key unchanged.
        return key;
    }

    /// <summary>
    /// 是否可以拼接音频
    /// </summary>
    /// <param name="roleName"></param>
    /// <param name="text"></param>
    /// <returns></returns>
    public static bool CheckCanLoadAudio(string roleName, string text)
    {
        // Requires non-empty text and roleName and at least one Chinese character or ASCII letter
        // (CheckCanSynth), then weighs the text: each character in U+4E00 to U+9FBB counts 3, each
        // printable ASCII character except space counts 1, and anything else counts 0. Exceeding
        // 500 logs and returns false: 166 Chinese characters weigh 498 and pass, 167 weigh 501 and
        // fail.
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        if (string.IsNullOrEmpty(roleName))
        {
            return false;
        }
        if (!CheckCanSynth(text))
        {
            return false;
        }
        int wordLength = 0;
        int maxLength = 500;
        for (int i = 0; i < text.Length; i++)
        {
            char word = text[i];
            // 检测中文字符  
            if (Regex.IsMatch(word.ToString(), @"[\u4e00-\u9fbb]+"))
            {
                wordLength += 3;
            }
            // 检测A-Z  
            else if (word >= 'A' && word <= 'Z' || word >= 'a' && word <= 'z' || Regex.IsMatch(word.ToString(), @"[!-~]"))
            {
                // Reached for any printable ASCII character except space, since [!-~] already
                // includes the letters; spaces and other non-ASCII characters add nothing.
                wordLength++;
            }
            if (wordLength > maxLength)
            {
                Debug.Log("超过字符：" + text);
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 检测是否能合成
    /// </summary>
    /// <returns></returns>
    public static bool CheckCanSynth(string tarStr)
    {
        // True as soon as one character is a Chinese character in U+4E00 to U+9FA5 or an ASCII
        // letter; text of only digits, spaces and punctuation gives false.
        if (string.IsNullOrEmpty(tarStr))
        {
            return false;
        }
        for (int i = 0; i < tarStr.Length; i++)
        {
            // 检测中文字符  
            if (Regex.IsMatch(tarStr[i].ToString(), @"[\u4e00-\u9fa5]+"))
            {
                return true;
            }
            // 检测A-Z  
            if (tarStr[i] >= 'A' && tarStr[i] <= 'Z')
            {
                return true;
            }
            // 检测a-z
            if (tarStr[i] >= 'a' && tarStr[i] <= 'z')
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 仅检测中文，固定ID
    /// </summary>
    /// <param name="tarStr"></param>
    /// <returns></returns>
    public static bool CheckStrChinese(string tarStr)
    {
        // Same scan as CheckCanSynth restricted to Chinese characters; CheckTextIsAddEndSymbol
        // calls it on a single last character.
        if (string.IsNullOrEmpty(tarStr))
        {
            return false;
        }
        for (int i = 0; i < tarStr.Length; i++)
        {
            // 检测中文字符  
            if (Regex.IsMatch(tarStr[i].ToString(), @"[\u4e00-\u9fa5]+"))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 冻结旋转，通过修改脚本实现
    /// </summary>
    /// <param name="trans"></param>
    public static void FrozeRotation(this Transform trans)
    {
        // A null transform is ignored; otherwise an existing UIFrozenRotation is reused or one is
        // added, and its flag is switched on.
        if (trans == null)
        {
            return;
        }
        UIFrozenRotation frozenRotation = trans.gameObject.GetComponent<UIFrozenRotation>();
        if (frozenRotation == null)
        {
            frozenRotation = trans.gameObject.AddComponent<UIFrozenRotation>();
        }
        frozenRotation.IsFrozenRotation = true;
    }

    /// <summary>
    /// 退出游戏返回编辑器
    /// </summary>
    public static void BackToEditor()
    {
        // Delegates to CreatorProjectManager's QuitGameWorld.
        MonoSingleton<CreatorProjectManager>.Instance.QuitGameWorld();
    }

    /// <summary>
    /// 加载测试世界逻辑
    /// </summary>
    public static async Task StartGame(string bornRoom = "")
    {
        // Rebuilds the game world. The hall's teammate list is copied into a new list before the
        // hall is uninstalled, and the current module is taken and cleared. When a world is
        // running, its module record supplies teammates and module data when set, the player role
        // comes from the creator project's test config or from the running world, and only then is
        // that world uninstalled. After a 0.2 second wait a new GameWorld is created and installed
        // with the collected data and bornRoom.
        UIHelper.CloseAllUI(false);
        List<MOD.EnterModuleTeammateData> targetDatas = new List<MOD.EnterModuleTeammateData>();
        targetDatas.AddRange(HallWorld.Instance.EnterModuleTeammateDatas);
        StoryModuleData tarModuleData = BattleHelper.CurModule;
        tarModuleData?.Clear();
        if (HallWorld.HasInstance)
        {
            HallWorld.Instance.UnInstall();
        }
        //角色配置
        Game.BattlePlayerRole role = new Game.BattlePlayerRole();
        var record = new ModuleRecordData();
        if (GameWorld.HasInstance)
        {
            record = BattleHelper.ModuleRecord;
            if (record.Teammates != null && record.Teammates.Count != 0)
            {
                // A record with teammates replaces the hall's list entirely rather than merging
                // with it.
                targetDatas.Clear();
                targetDatas.AddRange(record.Teammates);
            }
            if (record.ModuleData != null)
            {
                tarModuleData = record.ModuleData;
            }

            //存在创作工程时，使用测试配置中的角色数据
            if (MonoSingleton<CreatorProjectManager>.HasInstance)
            {
                RTE_TestConfig tarTestConfig = await MonoSingleton<CreatorProjectManager>.Instance.GetTestConfig();
                // Only the first character of the test config is used to build the custom hero
                // role.
                MOD.CharacterData characterData = tarTestConfig.Charators[0];

                HeroRoleData heroData = new HeroRoleData();
                heroData.IsCustomRole = true;
                heroData.LoadConfigData(characterData.CharacterId, true, characterData);

                Game.BattlePlayerRole playerRole = new Game.BattlePlayerRole();
                playerRole.Data = heroData;
                playerRole.Install(true);
                role = playerRole;
            }
            else
            {
                role = BattleHelper.World.World.GetInitPlayer();
            }
            // The old world is uninstalled after the record and initial-player reads, which both
            // come from it.
            await Singleton<GameWorld>.Instance.UnInstall(false);
        }

        await new WaitForSeconds(0.2f);

        GameWorld.CreateInstance();
        // tarModuleData is read for Key here, so a module must exist either from
        // BattleHelper.CurModule or from the record.
        await Singleton<GameWorld>.Instance.Install(new GameWorldCreateInfo()
        {
            ModuleKey = tarModuleData.Key,
            Teammates = targetDatas,
            CurModuleData = tarModuleData,
            PlayerRole = role,
            BornRoom = bornRoom
        });
        // The hall's pending teammate list is emptied after installation; the new world received
        // its own list in targetDatas.
        Singleton<HallWorld>.Instance.EnterModuleTeammateDatas.Clear();
    }

    /// <summary>
    /// 密钥操作
    /// </summary>
    /// <param name="vaule"></param>
    /// <returns></returns>
    public static string GetHashKey(this string vaule)
    {
        // Chain: UTF-8 bytes → Base64 text → MD5 of that text's UTF-8 bytes → 32 lowercase hex
        // characters. The same input always yields the same key.
        return _GetMd5Str(_GetBaseStrText(vaule));
    }

    /// <summary>
    /// 处理字符串为64位密钥
    /// </summary>
    /// <param name="encodStr"></param>
    /// <returns></returns>
    static string _GetBaseStrText(string encodStr)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(encodStr));
    }

    /// <summary>
    /// MD5加密逻辑
    /// </summary>
    /// <param name="tarStr"></param>
    /// <returns></returns>
    static string _GetMd5Str(string tarStr)
    {
        // "x2" renders each of the 16 hash bytes as two lowercase hex digits, so the result is
        // always 32 characters long.
        var md5 = new MD5CryptoServiceProvider();
        byte[] bytes = Encoding.UTF8.GetBytes(tarStr);
        var result = md5.ComputeHash(bytes);
        md5.Clear();
        string str = "";
        for (var i = 0; i < result.Length; i++)
        {
            str += result[i].ToString("x2");
        }
        return str;
    }

    /// <summary>
    /// Refills the caller's list in place: creates it when null, clears it, then adds every element
    /// of tarList; a null tarList leaves it empty.
    /// </summary>
    public static void BranchCheckToList(ref List<IBranchCheck> cachList, List<BaseBranchCheck> tarList)
    {
        if (cachList == null)
        {
            cachList = new List<IBranchCheck>();
        }
        cachList.Clear();
        if (tarList != null)
        {
            cachList.AddRange(tarList);
        }
    }
    public static List<BaseBranchCheck> BranchCheckAddList(List<BaseBranchCheck> tarList, List<IBranchCheck> valueList)
    {
        // Converts only when tarList is null or empty: a new list is then built from the valueList
        // items that are BaseBranchCheck, dropping nulls and other types. A non-empty tarList is
        // returned as it is without merging valueList, and a null or empty valueList returns
        // tarList unchanged, possibly null.
        if (valueList == null || valueList.Count <= 0)
        {
            return tarList;
        }
        if (tarList == null || tarList.Count <= 0)
        {
            tarList = new List<BaseBranchCheck>();
            for (int i = 0; i < valueList.Count; i++)
            {
                IBranchCheck value = valueList[i];
                if (value != null)
                {
                    BaseBranchCheck branchCheck = value as BaseBranchCheck;
                    if (branchCheck != null)
                    {
                        tarList.Add(branchCheck);
                    }
                }
            }
        }
        return tarList;
    }

    /// <summary>
    /// Same in-place refill as BranchCheckToList, for option functions.
    /// </summary>
    public static void BaseOptionToList(ref List<GamePlayEvent.IOptionFunction> cachList, List<GamePlayEvent.BaseOption> tarList)
    {
        if (cachList == null)
        {
            cachList = new List<GamePlayEvent.IOptionFunction>();
        }
        cachList.Clear();
        if (tarList != null)
        {
            cachList.AddRange(tarList);
        }
    }
    /// <summary>
    /// Same rules as BranchCheckAddList: only a null or empty tarList is rebuilt, keeping the
    /// valueList items that are BaseOption.
    /// </summary>
    public static List<GamePlayEvent.BaseOption> BaseOptionAddList(List<GamePlayEvent.BaseOption> tarList, List<GamePlayEvent.IOptionFunction> valueList)
    {
        if (valueList == null || valueList.Count <= 0)
        {
            return tarList;
        }
        if (tarList == null || tarList.Count <= 0)
        {
            tarList = new List<GamePlayEvent.BaseOption>();
            for (int i = 0; i < valueList.Count; i++)
            {
                GamePlayEvent.IOptionFunction value = valueList[i];
                if (value != null)
                {
                    GamePlayEvent.BaseOption option = value as GamePlayEvent.BaseOption;
                    if (option != null)
                    {
                        tarList.Add(option);
                    }
                }
            }
        }
        return tarList;
    }

    /// <summary>
    /// 转换检定目标数据为字典
    /// </summary>
    /// <param name="tarData"></param>
    /// <returns></returns>
    public static void AddEDiceReultToDict(ResultFuncData tarData, Dictionary<EDiceResult, List<GamePlayEvent.IOptionFunction>> tarDict)
    {
        // Adds one entry per non-empty result list, in great success, success, fail and great fail
        // order; null or empty lists add no key. Dictionary.Add throws if a key is already
        // present, so tarDict must not already hold these results.
        AddResultConfigToDice(tarDict, tarData.GreatSuccessOpts, EDiceResult.GreatSuccess);
        AddResultConfigToDice(tarDict, tarData.SuccessOpts, EDiceResult.Success);
        AddResultConfigToDice(tarDict, tarData.FailOpts, EDiceResult.Fail);
        AddResultConfigToDice(tarDict, tarData.GreatFailOpts, EDiceResult.GreatFail);
    }
    private static void AddResultConfigToDice(Dictionary<EDiceResult, List<GamePlayEvent.IOptionFunction>> tarDict, List<GamePlayEvent.BaseOption> tarList, EDiceResult tarResult)
    {
        if (tarList != null && tarList.Count > 0)
        {
            // Each entry gets a new list, so changing the dictionary's list does not alter the
            // ResultFuncData list, though both reference the same option objects.
            List<GamePlayEvent.IOptionFunction> tarValue = new List<GamePlayEvent.IOptionFunction>();
            tarValue.AddRange(tarList);
            tarDict.Add(tarResult, tarValue);
        }
    }

    /// <summary>
    /// Inverse of AddEDiceReultToDict: each of the four result keys fills the matching list of a
    /// new ResultFuncData with its BaseOption items. Other keys, null or empty lists, items that
    /// are not BaseOption, and keys whose list on the new ResultFuncData is null are skipped.
    /// </summary>
    public static ResultFuncData DictToReusltData(Dictionary<EDiceResult, List<GamePlayEvent.IOptionFunction>> tarDict)
    {
        ResultFuncData resultFuncData = new ResultFuncData();
        var tempEnumertor = tarDict.GetEnumerator();
        while (tempEnumertor.MoveNext())
        {
            List<GamePlayEvent.IOptionFunction> funcList = tempEnumertor.Current.Value;
            if (funcList != null && funcList.Count > 0)
            {
                List<GamePlayEvent.BaseOption> tarOptionList = null;
                switch (tempEnumertor.Current.Key)
                {
                    case EDiceResult.GreatSuccess:
                        tarOptionList = resultFuncData.GreatSuccessOpts;
                        break;
                    case EDiceResult.Success:
                        tarOptionList = resultFuncData.SuccessOpts;
                        break;
                    case EDiceResult.Fail:
                        tarOptionList = resultFuncData.FailOpts;
                        break;
                    case EDiceResult.GreatFail:
                        tarOptionList = resultFuncData.GreatFailOpts;
                        break;
                }
                if (tarOptionList != null)
                {
                    for (int i = 0; i < funcList.Count; i++)
                    {
                        GamePlayEvent.BaseOption tempOpt = funcList[i] as GamePlayEvent.BaseOption;
                        if (tempOpt != null)
                        {
                            tarOptionList.Add(tempOpt);
                        }
                    }
                }
            }
        }
        return resultFuncData;
    }

    /// <summary>
    /// Copies every file below sourceDirectory, keeping relative paths and creating folders as
    /// needed; an existing target file is skipped unless isOverwrite is true. Each copied file is
    /// then imported with CreatorHelper.ImportAsset, awaited one after another. Folders that
    /// contain no files are not recreated.
    /// </summary>
    public static async Task CopyDirectory(string sourceDirectory, string targetDirectory, bool isOverwrite)
    {
        //创建不存在目录
        if (!Directory.Exists(targetDirectory))
        {
            Directory.CreateDirectory(targetDirectory);
        }

        if (!Directory.Exists(targetDirectory))
        {
            Directory.CreateDirectory(targetDirectory);
        }
        var files = Directory.GetFiles(sourceDirectory, "*", SearchOption.AllDirectories);
        foreach (var sourceFilePath in files)
        {
            var relativePath = Path.GetRelativePath(sourceDirectory, sourceFilePath);
            var targetFilePath = Path.Combine(targetDirectory, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(targetFilePath));
            if (!File.Exists(targetFilePath) || isOverwrite == true)
            {
                File.Copy(sourceFilePath, targetFilePath, true);
                //资源导入
                await CreatorHelper.ImportAsset(targetFilePath);
            }
        }
    }
    #region 拼音匹配
    /// <summary>  
    /// 是否包含字母  
    /// </summary>  
    /// <param name="text"></param>  
    /// <returns></returns>  
    public static bool ContainsAlphabets(this string text)
    {
        // Matches ASCII letters only; letters from other scripts do not count.
        return Regex.IsMatch(text, "[a-zA-Z]");
    }
    /// <summary>  
    /// 动态文字最大可视化  
    /// </summary>  
    /// <param name="text"></param>  
    /// <param name="visibleChars"></param>  
    /// <returns></returns>  
    public static string AddAlphaTags(this string text, int visibleChars)
    {
        // Characters after index visibleChars are wrapped one by one in a fully transparent color
        // tag, so they keep their place in the layout but are invisible; indices 0 through
        // visibleChars stay plain, which is visibleChars + 1 visible characters. Example: "abcd"
        // with 1 → "ab" plain, then "c" and "d" each wrapped.
        string returnText = "";
        for (int i = 0; i < text.Length; i++)
        {
            if (i > visibleChars)
            {
                returnText += string.Format("<color=#ffffff00>{0}</color>", text[i]);
            }
            else
            {
                returnText += text[i].ToString();
            }
        }
        return returnText;
    }
    /// <summary>
    /// 匹配父路径
    /// </summary>
    /// <param name="currentObject"></param>
    /// <param name="matchStr"></param>
    /// <returns></returns>
    public static string GetPathToMatchParentString(this Transform currentObject, string matchStr)
    {
        // Walks from currentObject up through its parents, prepending names, and stops at the
        // first node, currentObject included, whose name starts with matchStr; the result runs
        // from that node down to currentObject. Example: Canvas/PanelMain/List/Item with matchStr
        // "Panel" → "PanelMain/List/Item". Without a match the path reaches the top of the
        // hierarchy.
        StringBuilder stringBuilder = new StringBuilder();
        var node = currentObject;
        while (node != null)
        {
            if (node.name.StartsWith(matchStr))
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Insert(0, node.name + "/");
                }
                else
                {
                    stringBuilder.Append(node.name);
                }
                return stringBuilder.ToString();
            }
            if (stringBuilder.Length > 0)
            {
                stringBuilder.Insert(0, node.name + "/");
            }
            else
            {
                stringBuilder.Append(node.name);
            }
            node = node.parent;
        }
        return stringBuilder.ToString();
    }
    #endregion
    #region 相似度对比
    /// <summary>
    /// 词集合相似度（共有词数/词并集数）
    /// </summary>
    /// <param name="text1"></param>
    /// <param name="text2"></param>
    /// <returns></returns>
    public static double CalculateSimilarity(this string text1, string text2)
    {
        // Frequencies are counted but only distinct words are compared: the score is shared
        // distinct words divided by all distinct words of both texts, between 0 and 1. Example:
        // "the cat sat" and "The dog sat." share {the, sat} out of {the, cat, sat, dog} → 0.5. Two
        // texts with no words give 0/0, which is NaN for doubles.
        List<string> words1 = SplitTextIntoWords(text1);
        List<string> words2 = SplitTextIntoWords(text2);

        Dictionary<string, int> wordFrequency1 = CountWordFrequency(words1);
        Dictionary<string, int> wordFrequency2 = CountWordFrequency(words2);

        double dotProduct = 0;
        foreach (var word in wordFrequency1.Keys)
        {
            if (wordFrequency2.ContainsKey(word))
            {
                dotProduct += 1;
            }
        }
        double similarity = dotProduct / (double)(wordFrequency1.Keys.Union(wordFrequency2.Keys).Count());

        return similarity;
    }

    private static List<string> SplitTextIntoWords(string text)
    {
        // \W+ splits on runs of non-word characters and pieces are lowercased; .NET treats Chinese
        // characters as word characters, so an unspaced Chinese sentence becomes a single word.
        return Regex.Split(text, @"\W+").Where(w => !string.IsNullOrWhiteSpace(w)).Select(w => w.ToLower()).ToList();
    }

    private static Dictionary<string, int> CountWordFrequency(List<string> words)
    {
        // Counts occurrences per word; "a b a" gives {a: 2, b: 1}.
        Dictionary<string, int> wordFrequency = new Dictionary<string, int>();
        foreach (var word in words)
        {
            if (wordFrequency.ContainsKey(word))
            {
                wordFrequency[word]++;
            }
            else
            {
                wordFrequency[word] = 1;
            }
        }
        return wordFrequency;
    }
    public static LocalizationSheet GetTarSheet(string characteristic, List<LocalizationSheet> tarList)
    {
        // Returns the first sheet whose Characteristic matches; null and empty count as equal, so
        // a sheet with no characteristic matches a null or empty request. A null list or no match
        // returns null.
        LocalizationSheet target = null;
        if (tarList != null)
        {
            for (int i = 0; i < tarList.Count; i++)
            {
                LocalizationSheet sheet = tarList[i];
                if (string.IsNullOrEmpty(sheet.Characteristic) && string.IsNullOrEmpty(characteristic))
                {
                    target = sheet;
                    break;
                }
                else if (sheet.Characteristic == characteristic)
                {
                    target = sheet;
                    break;
                }
            }
        }
        return target;
    }
    #endregion

    /// <summary>
    /// 剔除文本中特殊符号与空格
    /// </summary>
    /// <param name="text"></param>  
    /// <returns></returns> 
    public static string CleanedText(this string text)
    {
        // Lowercases, then removes all Unicode punctuation, symbols and whitespace: "Hello, World!
        // 1+1" → "helloworld11".
        return Regex.Replace(text.ToLower(), @"[\p{P}\p{S}\s]", "");
    }

    /// <summary>
    /// 检测文本是否需要补标点
    /// </summary>
    /// <param name="endStr"></param>
    /// <returns></returns>
    public static bool CheckTextIsAddEndSymbol(string endStr)
    {
        // True only when a LocalizationHandler exists, the current language is "Chinese" and the
        // last character of endStr is a Chinese character; text ending in punctuation, a digit or
        // a Latin letter gives false.
        if (!Singleton<LocalizationHandler>.HasInstance || Singleton<LocalizationHandler>.Instance.CurrentLanguage != "Chinese")
        {
            return false;
        }
        if (string.IsNullOrEmpty(endStr))
        {
            return false;
        }
        if (CheckStrChinese(endStr[endStr.Length - 1].ToString()))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 移除字符串中的特殊字符，如填表时候的换行符
    /// </summary>
    /// <param name="cellValue"></param>
    /// <returns></returns>
    public static string CleanCellLines(string cellValue)
    {
        // Splits on CR and LF with empty pieces dropped, trims each line, strips control
        // characters and joins with "\n": "a \r\n\r\n b\t" → "a\nb". A line of only spaces
        // survives the split, becomes empty after trimming and stays as a blank line, so "a\n
        // \nb" → "a\n\nb".
        if (string.IsNullOrEmpty(cellValue))
        {
            return cellValue;
        }
        var tempLines = cellValue.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < tempLines.Length; i++)
        {
            tempLines[i] = CleanSpecialCharacters(tempLines[i].Trim());
        }
        return string.Join("\n", tempLines);
    }

    /// <summary>
    /// 去除单元中的控制字符
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static string CleanSpecialCharacters(string input)
    {
        // Keeps every character for which char.IsControl is false, removing tabs and other control
        // characters; null or empty input is returned as it is.
        if (string.IsNullOrEmpty(input))
        {
            return input;
        }
        //移除控制字符
        input = new string(Array.FindAll(input.ToCharArray(), c => !char.IsControl(c)));
        return input;
    }

    /// <summary>
    /// 语音长度
    /// </summary>
    /// <param name="content"></param>
    /// <returns></returns>
    public static float GetVoiceLenth(this string content)
    {
        // Estimated duration is character count times AutoWaitTextSpeed, so rich-text tags count
        // as characters too.
        return content.Length * BattleConfig.Instance.AutoWaitTextSpeed;
    }

    /// <summary>
    /// 转换int
    /// </summary>
    /// <param name="uniqueKey"></param>
    /// <returns></returns>
    public static int UniqueKeyToInt(string uniqueKey)
    {
        // Hashes the Base64 of the key's UTF-8 bytes with MD5 and reads the first 4 hash bytes as
        // an int in the platform's byte order. The result is fixed for a given key and may be
        // negative; different keys can produce the same int.
        int result = 0;
        // 如果 uniqueKey 不可能超过 int.MaxValue 的情况下
        string safeUniqueKey = Convert.ToBase64String(Encoding.UTF8.GetBytes(uniqueKey));

        using (var md5 = MD5.Create())
        {
            // 计算 uniqueKey 的 MD5 哈希值
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(safeUniqueKey));
            // 将前 4 个字节转换为 int
            result = BitConverter.ToInt32(hash, 0);
        }
        return result;
    }

    /// <summary>
    /// 获取创意工坊名称
    /// </summary>
    /// <param name="loadPath"></param>
    /// <returns></returns>
    public static string GetUGCDataSourceName(string loadPath)
    {
        // Returns "" unless the Steam runtime manager exists with at least one UGC item, loadPath
        // is non-empty and it contains the workshop id string. The item is found by its Id text
        // appearing anywhere in loadPath's directory, and the first such item in the list supplies
        // the name.
        string workshopAppId = "YOUR_STEAM_APP_ID";
        string itemName = string.Empty;
        if (!MonoSingleton<SteamRuntimeManager>.HasInstance
            || MonoSingleton<SteamRuntimeManager>.Instance.SteamUGC_AllItems == null
            || MonoSingleton<SteamRuntimeManager>.Instance.SteamUGC_AllItems.Count <= 0
            || string.IsNullOrEmpty(loadPath)
            || !loadPath.Contains(workshopAppId))
        {
            return itemName;
        }
        var tempItems = MonoSingleton<SteamRuntimeManager>.Instance.SteamUGC_AllItems;
        var itemFolder = Path.GetDirectoryName(loadPath);
        if (string.IsNullOrEmpty(itemFolder))
        {
            return itemName;
        }
        UGCItemData foundItem = null;
        for (int i = 0; i < tempItems.Count; i++)
        {
            if (itemFolder.Contains(tempItems[i].Id.ToString()))
            {
                foundItem = tempItems[i];
                break;
            }
        }
        if (foundItem != null)
        {
            itemName = foundItem.Name;
        }
        return itemName;
    }
}
