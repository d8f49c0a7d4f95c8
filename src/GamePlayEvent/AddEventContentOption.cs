/*
 * Shows one line of dialog on the event panel. The optional name key and content key are resolved
 * to text first. The name label is then shown or hidden, and the step awaits the panel's
 * ShowDialogContent, so the event waits for that call to finish.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using Cinemachine;
using TMPro;
using Game;

namespace GamePlayEvent
{
    [LabelText("增加全屏信息文本")]
    public class AddEventContentOption: BaseOption
    {
        [LabelText("名字")]
        public LocalizationKeyData Localization_Name = new LocalizationKeyData();
        [LabelText("内容")]
        public LocalizationKeyData localization_Str = new LocalizationKeyData();
        [LabelText("屏幕显示")] public bool IsScreenTip;
        
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            string namekey = string.Empty;
            string contentKey = string.Empty;
            // A key is resolved only when its InputText is non-empty; otherwise it stays empty. An
            // empty content key is still passed on to the panel.
            if (Localization_Name != null && !string.IsNullOrEmpty(Localization_Name.InputText))
            {
                namekey = Localization_Name.GetValue();
            }
            if (localization_Str != null && !string.IsNullOrEmpty(localization_Str.InputText))
            {
                contentKey = localization_Str.GetValue();
            }
            

            // With no name the label is hidden, so an earlier speaker's name does not stay shown.
            if (!string.IsNullOrEmpty(namekey))
            {
                Text nameText = PrefabSingleton<UIMapEventPanel>.Instance.Text_ContentName;
                nameText.gameObject.SetActive(string.IsNullOrEmpty(namekey) ? false : true);
                nameText.text = Localization_Name.GetValue();
            }
            else
            {
                PrefabSingleton<UIMapEventPanel>.Instance.Text_ContentName.gameObject.SetActive(false);
            }
            // IsScreenTip is forwarded unchanged, and the first argument is always null here.
            await PrefabSingleton<UIMapEventPanel>.Instance.ShowDialogContent(null, IsScreenTip, contentKey);
        }
    }
}
