/*
 * Stores three link strings and a list of help buttons, each with captioned images, for the
 * in-game help manual. Instance loads and clones the asset at Config/HelpConfig on first access
 * and returns null if that asset cannot be loaded.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 帮助手册配置表
/// </summary>
[CreateAssetMenu(fileName = "HelpConfig", menuName = "Config/NewHelpConfig")]
public class GameHelpConfig : SerializedScriptableObject
{
    [LabelText("Bug反馈链接")]
    public string BugLink;

    [LabelText("QQ群链接")]
    public string QQLink;

    [LabelText("Discord链接")]
    public string DiscordLink;

    //实例
    public static GameHelpConfig _instance;

    public static GameHelpConfig Instance
    {
        get
        {
            if (_instance == null)
                Reload();
            return _instance;
        }
    }

    public static void Reload()
    {
        GameHelpConfig tempConfig = Resources.Load<GameHelpConfig>("Config/HelpConfig");
        if (tempConfig != null)
        {
            _instance = Instantiate(tempConfig);
        }
    }
    /// <summary>
    /// Each button holds its display name and an ordered list of captions, each caption being a
    /// description plus an image.
    /// </summary>
    public List<HelpButtonData> HelpButtonDatas = new List<HelpButtonData>();
}

public class HelpButtonData
{
    public string ButtonName;
    public List<HelpCaptionData> Captions = new List<HelpCaptionData>();
}

public class HelpCaptionData
{
    public string Des;
    public Sprite Caption;
}
