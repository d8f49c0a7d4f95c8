/*
 * Clue entry for a module: a stage key picked from the rule-module stage keys, a clue key, a
 * localized name and description, and a flag marking the clue as an achievement.
 */
using Sirenix.OdinInspector;
using UnityEngine.Serialization;

/// <summary>
/// 线索配置
/// </summary>
[LabelText("模组线索数据")]
[OnStateUpdate("@$property.State.Expanded = true")]
public class TrackClueConfig : MOD_ES3Data
{  
    [LabelText("线索分类名"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.RuleModuleStageKeys")]
    public string StageKey;
    [LabelText("线索标识")]
    public string ClueKey;
    [ LabelText("线索名称")]
    public LocalizationKeyData Localization_Name = new LocalizationKeyData();

    [LabelText("线索描述")]
    public LocalizationKeyData Localization_Des = new LocalizationKeyData();

    [LabelText("是否为成就")]
    public bool IsAchievement;
}
