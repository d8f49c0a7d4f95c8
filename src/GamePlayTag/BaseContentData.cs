/*
 * Interaction config pairing the option run on trigger with the localized button name; Opts
 * exposes the option field through its interface type.
 */
using GamePlayEvent;
using Sirenix.OdinInspector;

namespace GamePlayTag;

/// <summary>
/// 交互配置 
/// </summary>
[LabelText("查看配置")]
[Sirenix.OdinInspector.OnStateUpdate("@$property.State.Expanded = true")]
public class BaseContentData : MOD_ES3Data
{
    [ObsoleteRead]
    public IOptionFunction Opts
    {
        get => ConfigOpts;
        set
        {
            if (value != null)
            {
                // A value that is not a BaseOption turns into null through the as cast.
                ConfigOpts = value as BaseOption;
            }
            else
            {
                ConfigOpts = null;
            }
        }
    }
    
    [Sirenix.OdinInspector.LabelText("触发效果")]
    public BaseOption ConfigOpts;
    
    [Sirenix.OdinInspector.LabelText("选项名")]
    public LocalizationKeyData Localization_ButtonName =new LocalizationKeyData();
}
