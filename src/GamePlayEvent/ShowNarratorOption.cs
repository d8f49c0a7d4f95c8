/*
 * Shows a narrator line. In AVG mode, when the map view is not open, the option is handed entirely
 * to the text-mode presenter. Otherwise it is still sent to text mode with true, and then the
 * localized text and close-up sprite are loaded and the narrator panel is awaited.
 */
using Game;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine;

namespace GamePlayEvent
{
    /// <summary>
    /// 旁白条
    /// </summary>
    [LabelText("显示旁白内容")]
    [HelpLink("https://docs.example/mod-guide#O220s")]
    public class ShowNarratorOption : BaseOption
    {
  
        /// <summary>
        /// 描述文本
        /// </summary>
        [LabelText("旁白内容")]
        [TabGroup("基础")]
        public LocalizationKeyData Localization_Des = new LocalizationKeyData();

        [LabelText("关闭语音播放")]
        [TabGroup("基础")]
        public bool IsCloseVoice;

        [LabelText("重载语音")]
        [ShowIf("@IsCloseVoice==false")]
        [TabGroup("基础")]
        [ValueDropdown("@MODHelper.AllSpeakers")]
        public string IsOverrideSpeeker;

        /// <summary>
        /// 特写配置
        /// </summary>
        [LabelText("特写显示")]
        [TabGroup("特写")]
        public TextureResourceReference ShowReference = new TextureResourceReference { ReferenceType = ETextureReferenceType.CloseUp };

        [ShowIf("@false")]
        public Sprite ShowSprite;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Both conditions must hold. With the map view open, the panel path below runs even in
            // AVG mode.
            if (AvgPresenterHelper.IsAvgMode && !PrefabSingleton<UIMapViewPanel>.Instance.IsOpen)
            {
                await AvgPresenterHelper.ShowNarratorToTextMode(this, false);
                return;
            }
   
           
            await AvgPresenterHelper.ShowNarratorToTextMode(this, true);
            string des = string.Empty;
            // A null key leaves the text empty instead of failing.
            if (Localization_Des != null)
            {
                des = Localization_Des.GetValue();
            }
            Sprite loadSpr =null;
            // If loading yields nothing, loadSpr stays null and the panel opens without an image.
            await ResourceLibraryHelper.GetResLoad(ShowReference, (o) =>
            {
                loadSpr = o;
            });
            // IsOverrideSpeeker is passed as the speaker name, together with IsCloseVoice, both
            // unchanged.
            await PrefabSingleton<UINarratorPanel>.Instance.Open(des, loadSpr, IsOverrideSpeeker,IsCloseVoice);
    

        }

    }
}
