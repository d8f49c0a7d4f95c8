/*
 * Holds a scene template's id, identifying name, preview image reference and localized display
 * name, and gives the sheet system its folder and config name.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using Sirenix.Serialization;
using UnityEngine.Events;

/** 场景模板数据 */
public class SceneTemplateData : BaseSheetData
{
    [HideInInspector]
    /** id */
    public int TemplateId;

    /** 模板名称 */
    [LabelText("场景标识")]
    public string TemplateName;

    [HideInInspector]
    /** 场景预览图 */
    public TextureResourceReference ScenePreviewImg;

    public override string GetFolderName()
    {
        return "Game/SceneTemplate";
    }

    public override string GetConfigName()
    {
        return TemplateName;
    }

    /// <summary>
    /// Prefers the localized value when a key is set, then the raw input text, and falls back to
    /// TemplateName when both are empty.
    /// </summary>
    public string GetShowConfigName()
    {
        string name = string.Empty;
        if (SceneTemName != null && !string.IsNullOrEmpty(SceneTemName.TargetKey))
        {
            name = SceneTemName.GetValue();
        }
        if (SceneTemName != null && string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(SceneTemName.InputText))
        {
            name = SceneTemName.InputText;
        }

        if (!string.IsNullOrEmpty(name))
        {
            return name;
        }

        return TemplateName;
    }

    /// <summary>
    /// Used by ShowIf to hide the localized name field until a TemplateName has been entered.
    /// </summary>
    public bool CheckIsShowSceneTemName()
    {
        return !string.IsNullOrEmpty(TemplateName);
    }

    #region 本地化数据
    [LabelText("场景素材名称")]
    [ShowIf("CheckIsShowSceneTemName")]
    public LocalizationSceneTemplateKeyData SceneTemName = new LocalizationSceneTemplateKeyData();
    #endregion
}
