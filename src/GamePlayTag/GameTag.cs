/*
 * One map tag entry with a lookup title, a tag kind and its config; changing the kind in the
 * inspector builds a fresh default config of the matching type.
 */
using GamePlayEvent;
using Sirenix.OdinInspector;

namespace GamePlayTag;

public class GameTag : MOD_ES3Data
{
    [Sirenix.OdinInspector.LabelText("索引标识")]
    public string TipTitle;

    [Sirenix.OdinInspector.OnValueChanged("OnTagChangeFunc")]
    [Sirenix.OdinInspector.LabelText("标签")]
    public EMapTag Tag;

    [ShowIf("@Tag!=EMapTag.None&&Config!=null")]
    public BaseTagConfig Config;

    public string GetTagKey()
    {
        // An empty title falls back to a localized placeholder text.
        if (string.IsNullOrEmpty(TipTitle))
            return Singleton<LocalizationHandler>.Instance.GetValue("未命名");
        
        return TipTitle;
    }
    
    /// <summary>
    /// 处理标签从一开始的初始化
    /// </summary>
    public void OnTagChangeFunc()
    {
        // Kinds without a case, such as None, leave the previous Config in place; each listed kind
        // discards any earlier config.
        switch (Tag)
        {
            case EMapTag.Move:
                Config = new MoveTagConfig();
                break;
            case EMapTag.TouchTrigger:
                Config = new TouchTriggerConfig();
                break;
            case EMapTag.Storage:
                Config = new StorageConfig();
                break;
            case EMapTag.OnlyTrigger:
                Config = new OnlyTriggerConfig();
                break;
            case EMapTag.UseItem:
                Config = new ItemTagConfig();
                break;
            case EMapTag.LoopDialog:
                Config = new LoopDialogConfig();
                // Loop dialog configs start with IsCloseEnter on and a preset button label.
                Config.IsCloseEnter = true;
                Config.Localization_ButtonName.InputText = "对话";
                break;
        }
    }
}
