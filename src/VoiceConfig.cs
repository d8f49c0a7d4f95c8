/*
 * Holds voice-generation settings in two Odin-serialized ScriptableObject assets, each reached
 * through a static Instance property that lazily loads the asset from Resources and keeps a
 * runtime copy. Callers read VoiceConfig.Instance or VoicePackgeConfig.Instance; the first access,
 * or any access while the cached copy is still null, runs Reload. VoiceConfig carries credentials,
 * speaker and emotion lookup tables, and generation limits, with an inspector button that rebuilds
 * the lookup tables from built-in values. VoicePackgeConfig keeps a list of internal voice package
 * records, which Reload replaces with data returned by MODHelper when that call yields a non-null
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

using Sirenix.OdinInspector;

/// <summary>
/// Odin's SerializedScriptableObject base lets the dictionaries below be saved with the asset,
/// which Unity's own serializer does not do.
/// </summary>
[CreateAssetMenu(fileName = "VoiceConfig", menuName = "Create/VoiceConfig")]
public class VoiceConfig : SerializedScriptableObject
{
    /// <summary>
    /// Public static cache for the loaded copy; code that assigns it directly bypasses Reload, and
    /// setting it to null makes the next Instance access reload.
    /// </summary>
    public static VoiceConfig _instance;
    /// <summary>
    /// Returns null when the asset cannot be found, and in that case each later access tries
    /// loading again instead of caching the failure.
    /// </summary>
    public static VoiceConfig Instance
    {
        get
        {
            if (_instance == null)
            {
                Reload();
            }
            return _instance;
        }
    }
    public static void Reload()
    {
        // The path is relative to a Resources folder and omits the extension; a missing or
        // mistyped path leaves _instance untouched.
        var asset = Resources.Load<VoiceConfig>("Config/Voice/VoiceConfig");
        if (asset != null)
        {
            // Instantiate makes a runtime clone, so changes made through Instance do not write
            // back into the asset loaded from Resources.
            _instance = Instantiate(asset);
        }
    }

    [Button("刷新发音人数据")]
    public void FreshVoice()
    {
        // Replaces the whole dictionary rather than merging, so any entries added or edited in the
        // inspector are lost when the button runs.
        this.SpeakDict_XunFei = new Dictionary<int, string>()
        {
            { 2  ,"x2_chaoge"       },
            { 3  ,"x2_xiaofeng"     },
            { 4  ,"x2_qianxue2"     },
            { 6  ,"x2_xiaozhong"    },
            { 7  ,"x2_xiaoguo"      },
            { 8  ,"x2_yifei"        },
            { 9  ,"x2_qige"         },
            { 10 ,"x2_xiaoxi"       },
            { 12 ,"x2_chongchong"   },
            { 14 ,"x2_yezi"         },
            { 17 ,"x3_yeting"       },
            { 18 ,"x2_xiaowan"      },
            { 19 ,"x2_xiaoya"       },
            { 20 ,"x4_mingze"       },
            { 21 ,"x2_ningning"     },
        };
        // This second speaker table is keyed by integer voice id and, like the one above, is
        // rebuilt from scratch; a duplicate key in the initializer would throw ArgumentException
        // here, because the initializer calls Add.
        this.SpeakDict_Tencent = new()
        {
            { 10510000, "智逍遥"},
            { 1001, "智瑜-标准"},
            { 1002, "智聆-标准"},
            { 1003, "智美-标准"},
            { 1004, "智云-标准"},
            { 1005, "智莉-标准"},
            { 1007, "智娜-标准"},
            { 1008, "智琪-标准"},
            { 1009, "智芸-标准"},
            { 1010, "智华-标准"},
            { 1017, "智蓉-标准"},
            { 1018, "智靖-标准"},
            { 1050, "WeJack-标准"},
            { 1051, "WeRose-标准"},
            { 101001, "智瑜"},
            { 101002, "智聆"},
            { 101003, "智美"},
            { 101004, "智云"},
            { 101005, "智莉"},
            { 101006, "智言"},
            { 101007, "智娜"},
            { 101008, "智琪"},
            { 101009, "智芸"},
            { 101010, "智华"},
            { 101011, "智燕"},
            { 101012, "智丹"},
            { 101013, "智辉"},
            { 101014, "智宁"},
            { 101015, "智萌"},
            { 101016, "智甜"},
            { 101017, "智蓉"},
            { 101018, "智靖"},
            { 101019, "智彤"},
            { 101020, "智刚"},
            { 101021, "智瑞"},
            { 101022, "智虹"},
            { 101023, "智萱"},
            { 101024, "智皓"},
            { 101025, "智薇"},
            { 101026, "智希"},
            { 101027, "智梅"},
            { 101028, "智洁"},
            { 101029, "智凯"},
            { 101030, "智柯"},
            { 101031, "智奎"},
            { 101032, "智芳"},
            { 101033, "智蓓"},
            { 101034, "智莲"},
            { 101035, "智依"},
            { 101040, "智川"},
            { 101050, "WeJack"},
            { 101051, "WeRose"},
            { 101052, "智味"},
            { 101053, "智方"},
            { 101054, "智友"},
            { 101055, "智付"},
            { 101056, "智林"},
            { 101057, "智美子"},
            { 301000, "爱小广"},
            { 301001, "爱小栋"},
            { 301002, "爱小海"},
            { 301003, "爱小霞"},
            { 301004, "爱小玲"},
            { 301005, "爱小章"},
            { 301006, "爱小峰"},
            { 301007, "爱小亮"},
            { 301008, "爱小博"},
            { 301009, "爱小芸"},
            { 301010, "爱小秋"},
            { 301011, "爱小芳"},
            { 301012, "爱小琴"},
            { 301013, "爱小康"},
            { 301014, "爱小辉"},
            { 301015, "爱小璐"},
            { 301016, "爱小阳"},
            { 301017, "爱小泉"},
            { 301018, "爱小昆"},
            { 301019, "爱小诚"},
            { 301020, "爱小岚"},
            { 301021, "爱小茹"},
            { 301022, "爱小蓉"},
            { 301023, "爱小燕"},
            { 301024, "爱小莲"},
            { 301025, "爱小武"},
            { 301026, "爱小雪"},
            { 301027, "爱小媛"},
            { 301028, "爱小娴"},
            { 301029, "爱小涛"},
            { 301030, "爱小溪"},
            { 301031, "爱小树"},
            { 301032, "爱小荷"},
            { 301033, "爱小叶"},
            { 301034, "爱小杭"},
            { 301035, "爱小梅"},
            { 301036, "爱小柯"},
            { 301037, "爱小静"},
            { 301038, "爱小桃"},
            { 301039, "爱小萌"},
            { 301040, "爱小星"},
            { 301041, "爱小菲"},
        };
        this.EmotionCategory_Tencent = new()
        {
            { "neutral", "中性"},
            { "sad", "悲伤"},
            { "happy", "高兴"},
            { "angry", "生气"},
            { "fear", "恐惧"},
            { "news", "新闻"},
            { "story", "故事"},
            { "radio", "广播"},
            { "poetry", "诗歌"},
            { "call", "客服"},
            { "sajiao", "撒娇"},
            { "disgusted", "厌恶"},
            { "amaze", "震惊"},
            { "peaceful", "平静"},
            { "exciting", "兴奋"},
            { "aojiao", "傲娇"},
            { "jieshuo", "解说"},
        };
    }

    [LabelText("实时生成语音")]
    public bool IsRealGen = false;

    [LabelText("腾讯认证_SecretId")]
    public string Tencent_SecretId;
    [LabelText("腾讯认证_SecretKey")]
    public string Tencent_SecretKey;
    /// <summary>
    /// This dictionary and the next two have no initializer, so they stay null until FreshVoice
    /// runs or the asset supplies values.
    /// </summary>
    [LabelText("讯飞发音人字典")]
    public Dictionary<int, string> SpeakDict_XunFei;
    [LabelText("腾讯发音人字典")]
    public Dictionary<int, string> SpeakDict_Tencent;
    [LabelText("腾讯发音人情感字典")]
    public Dictionary<string, string> EmotionCategory_Tencent;


    /// <summary>
    /// 最多生成线路_腾讯
    /// </summary>
    [LabelText("最多生成线路_腾讯")]
    public int MaxLineCount_Tencent = 5;
    /// <summary>
    /// 最多生成线路_科大讯飞
    /// </summary>
    [LabelText("最多生成线路_科大讯飞")]
    public int MaxLineCount_XunFei = 5;
    /// <summary>
    /// 最多生成线路_科大讯飞_长文本
    /// </summary>
    [LabelText("最多生成线路_科大讯飞_长文本")]
    public int MaxLineCount_XunFeiLong = 5;
    /// <summary>
    /// 生成哪些MOD的语音
    /// </summary>
    [ValueDropdown("@MODHelper.Modules")]
    public List<string> GenModuleNames = new();
    /// <summary>
    /// 默认旁白
    /// </summary>
    [LabelText("默认旁白")]
    public string DefaultSpeakerRole = "守密人";
    /// <summary>
    /// 当前语音类型
    /// </summary>
    [LabelText("当前语音类型")]
    public string CurrentVoiceType = "AISpeaker";
    /// <summary>
    /// 讯飞认证信息
    /// </summary>
    [LabelText("讯飞认证")]
    public List<XunFeiCredential> Voice_XunFeis = new List<XunFeiCredential>();
    /// <summary>
    /// 发音校正表
    /// </summary>
    [LabelText("发音校正表")]
    public Dictionary<string, string> SpeechCorrection = new();
}

/// <summary>
/// Plain record for one internal voice package: its name, its internal paths and its file entries.
/// Both lists start empty, so a new record never holds null lists.
/// </summary>
public class VoicePackgeConfigData
{
    public string PackgeName;
    public List<string> InternalPaths = new();
    public List<VoicePackageData.FileData> AllFileDatas = new();
}

[CreateAssetMenu(fileName = "VoicePackgeConfig", menuName = "Create/VoicePackgeConfig")]
public class VoicePackgeConfig : SerializedScriptableObject
{
    public static VoicePackgeConfig _instance;
    public static VoicePackgeConfig Instance
    {
        get
        {
            if (_instance == null)
            {
                Reload();
            }
            return _instance;
        }
    }
    /// <summary>
    /// Loads and clones the asset as VoiceConfig.Reload does, then swaps in package data from
    /// MODHelper; nothing happens when the asset is missing.
    /// </summary>
    public static void Reload()
    {
        var asset = Resources.Load<VoicePackgeConfig>("Config/Voice/VoicePackgeConfig");
        if (asset != null)
        {
            _instance = Instantiate(asset);

            // When this returns null, the list serialized in the asset is kept, so the asset acts
            // as the fallback source of package data.
            var allPackgeData = MODHelper.LoadInternaleVoickPackgeData();
            if (allPackgeData != null)
            {
                _instance.AllInternalPackgeData = allPackgeData;
            }
        }
    }

    [Button("刷新所有内部语音包数据并保存到文件")]
    public void FreshAllPackgeData()
    {
    }

    /// <summary>
    /// 所有内部语音包数据
    /// </summary>
    public List<VoicePackgeConfigData> AllInternalPackgeData = new();
}
