/*
 * Describes one localizable text entry that an author types as InputText. A lookup key is derived
 * from that text and cached in TarKey, and GetValue resolves the key through LocalizationHandler,
 * falling back to the key or the raw text. Subclasses change only which sheet the entry belongs to
 * (GetSheetKey) and, for the interlude variants, the folder mode. GetSheetPath combines the sheet
 * key and folder mode through LocalizationHelper. Editing InputText in the inspector clears the
 * cached key, so the next read derives it again.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

[Serializable]
[OnStateUpdate("@$property.State.Expanded = true")]
public class LocalizationKeyData : MOD_ES3Data
{
    /// <summary>
    /// Cached key derived from InputText; it stays serialized but is hidden in the inspector by the
    /// always-false ShowIf.
    /// </summary>
    [ShowIf("@false")] public string TarKey = "";
    [ShowIf("@false")] public string SheetKey = "";

    [LabelText("输入文本")]
    [TextArea(4, 18)]
    [OnValueChanged("ClearTargetKey")]
    public string InputText;

    [LabelText("特征值")]
    [ValueDropdown("CharacteristicBindFunc")]
    [ShowIf("EnableCharacteristic", true)]
    public string Characteristic;

    public string TargetKey
    {
        // Reading goes through GetTarKey, so the cache is filled lazily; writing stores the value
        // directly, and it is used until InputText is edited again.
        get { return GetTarKey(); }
        set { TarKey = value; }
    }

    public void ClearTargetKey()
    {
        TarKey = "";
    }

    /// <summary>
    /// With a handler that knows the key, the translation is returned, unless it comes back equal
    /// to the key itself while a CreatorProjectManager exists and InputText is set, in which case
    /// the raw text is used. Without a handler or key, it returns InputText, or the key when
    /// InputText is empty.
    /// </summary>
    public virtual string GetValue()
    {
        var key = GetTarKey();
        if (Singleton<LocalizationHandler>.HasInstance && Singleton<LocalizationHandler>.Instance.HasKey(key))
        {
            var o = Singleton<LocalizationHandler>.Instance.GetValue(key, Characteristic);
            if (o == key && MonoSingleton<CreatorProjectManager>.HasInstance && !string.IsNullOrEmpty(InputText))
            {
                o = InputText;
            }

            return o;
        }

        if (string.IsNullOrEmpty(InputText)) //如果要使用直接赋值，请先保证原来没有
        {
            return key;
        }

        return InputText;
    }

    public virtual string GetTarKey()
    {
        // An already cached key is returned even if InputText is now empty; with both empty the
        // result is "" and nothing is cached.
        if (string.IsNullOrEmpty(TarKey)) //不能用了就是先重新获取
        {
            if (string.IsNullOrEmpty(InputText))
            {
                return "";
            }

            // Stored so later calls skip hashing until ClearTargetKey or the setter replaces it.
            TarKey = GameHelper.GetHashKey(InputText);
        }


        return TarKey;
    }

    public string GetSheetPath()
    {
        var key = GetSheetKey();
        // For the base and module types the sheet key is the SheetKey field, which defaults to "",
        // so they reach this error path unless SheetKey is assigned.
        if (string.IsNullOrEmpty(key))
        {
            Debug.LogError(InputText + "未设置表类型");
            return "";
        }

        var folder = GetFolderModel();
        return LocalizationHelper.GetSheetPath(key, folder);
    }
    
    public virtual string GetSheetKey()
    {
        return SheetKey;
    }
    
    public virtual EModFolderMode GetFolderModel()
    {
        return EModFolderMode.GameModule;
    }
    
    /// <summary>
    /// Supplies the inspector dropdown choices for Characteristic.
    /// </summary>
    public List<string>  CharacteristicBindFunc()
    {
        return ConfigureFactory.Instance.CharacteristicList;
    }

    public void RestCharacteristic()
    {
        Characteristic = null;
    }

    /// <summary>
    /// Returns false, so the ShowIf on Characteristic keeps that field hidden.
    /// </summary>
    public bool EnableCharacteristic()
    {
        return false;
    }
}

/// <summary>
/// Adds nothing: it uses the SheetKey field and the GameModule folder of the base type.
/// </summary>
[Serializable]
public class LocalizationModuleKeyData : LocalizationKeyData { }

/// <summary>
/// Like most subclasses below, it pins the sheet key to the name of one ELocalizationKeyType member
/// and keeps the GameModule folder.
/// </summary>
[Serializable]
public class LocalizationCharacterKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.CharacterDataKey.ToString();
    }
}

[Serializable]
public class LocalizationCareerKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.CareerDataKey.ToString();
    }
}

[Serializable]
public class LocalizationBuffKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.BuffDataKey.ToString();
    }
}

[Serializable]
public class LocalizationBaseRuleDataKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.BaseRuleDataKey.ToString();
    }
}

[Serializable]
public class LocalizationBattleSkillKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.BattleSkill.ToString();
    }
}

[Serializable]
public class LocalizationMagicKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.Magic.ToString();
    }
}

[Serializable]
public class LocalizationItemKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.ItemKey.ToString();
    }
}

[Serializable]
public class LocalizationHelpSystemKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.HelpSystemKey.ToString();
    }
}

[Serializable]
public class LocalizationGlobalKeyData : LocalizationKeyData
{
    /// <summary>
    /// Global entries use InputText verbatim as the key: nothing is hashed and TarKey is ignored,
    /// so the TargetKey setter has no effect on lookups. Empty text logs an error and yields "".
    /// </summary>
    public override string GetTarKey()
    {
        if (string.IsNullOrEmpty(InputText))
        {
            Debug.LogError("没有设置:" + InputText);
            return "";
        }

        return InputText;
    }

    public override string GetSheetKey()
    {
        return ELocalizationKeyType.Global.ToString();
    }
}

[Serializable]
public class LocalizationInterludeKeyData : LocalizationKeyData
{
    /// <summary>
    /// The sheet key follows the module currently open in the module editor, passed through
    /// ToPinYin, so the same entry resolves to a different sheet under another module.
    /// </summary>
    public override string GetSheetKey()
    {
        return GameHelper.ToPinYin(CreatorHelper.ModuleEditorInfo.ModuleKey);
    }

    public override EModFolderMode GetFolderModel()
    {
        return EModFolderMode.Interlude;
    }
}

[Serializable]
public class LocalizationTraitKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.TraitKey.ToString();
    }
}

[Serializable]
public class LocalizationHallKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.ZHUSHENKONGJIAN.ToString();
    }
}

[Serializable]
public class LocalizationAchievementKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.AchievementKey.ToString();
    }
}

[Serializable]
public class LocalizationMythicalItemKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.MythicalItemKey.ToString();
    }
}

[Serializable]
public class LocalizationBattleRandomEventKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.BattleRandomEventKey.ToString();
    }
}

/// <summary>
/// Uses a fixed sheet key but stores it under the Interlude folder, unlike the other fixed-key
/// types.
/// </summary>
[Serializable]
public class LocalizationInterludeExtraKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.InterludeExtraKey.ToString();
    }

    public override EModFolderMode GetFolderModel()
    {
        return EModFolderMode.Interlude;
    }
}

[Serializable]
public class LocalizationRealtionSKillKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.RelationSkillKey.ToString();
    }
}

[Serializable]
public class LocalizationExploreInitiativeSkillKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.ExploreInitiativeKey.ToString();
    }
}

[Serializable]
public class LocalizationGameAchievementKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.GameAchievementKey.ToString();
    }
}


[Serializable]
public class LocalizationTutorialKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.TutorialKey.ToString();
    }
}

[Serializable]
public class LocalizationRTEDataKeyKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.RTEDataKey.ToString();
    }
}

public class LocalizationCharacterTemplateKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.Template.ToString();
    }
}

public class LocalizationTransferMapKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.TransferMap.ToString();
    }
}

public class LocalizationBattleEnhanceKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.BattleEnhanceKey.ToString();
    }
}

public class LocalizationSceneTemplateKeyData : LocalizationKeyData
{
    public override string GetSheetKey()
    {
        return ELocalizationKeyType.SceneTemplateKey.ToString();
    }
}
