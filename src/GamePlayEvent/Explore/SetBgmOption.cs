/*
 * Switches background music to Data with its fade time, or fades the music out when Data or its
 * audio reference is null. In both cases the module data's BGMReference is updated to match.
 */
using Sirenix.OdinInspector;
using System.Threading.Tasks;

namespace GamePlayEvent.Explore
{
    /// <summary>
    /// 播放背景音乐
    /// </summary>
    [LabelText("播放背景音乐")]
    [HelpLink(@"https://docs.example/guide/events#t0PQ1")]
    public class SetBgmOption : BaseOption
	{
        /// <summary>
        /// 背景音乐数据
        /// </summary>
        [LabelText("背景音乐(置空为关闭)")]
        public AudioClipData Data;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (Data == null || Data.AudioReference == null)
            {
                if (Data != null)
                {
                    PrefabSingleton<AudioManager>.Instance.SetBgmFadeOut(Data.FadeTime);
                }
                else
                {
                    // With no Data there is no fade time to read, so a fixed 1.2 second fade-out
                    // is used.
                    PrefabSingleton<AudioManager>.Instance.SetBgmFadeOut(1.2f);
                }
                if (BattleHelper.ModuleData != null)
                {
                    BattleHelper.ModuleData.BGMReference = null;
                }
                return;
            }
            PrefabSingleton<AudioManager>.Instance.SetBgmFadeInOut(Data, Data.FadeTime);
            // The reference is stored only when both World and ModuleData exist, while the
            // fade-out path above clears it whenever ModuleData alone exists.
            if (BattleHelper.World != null && BattleHelper.ModuleData != null)
            {
                BattleHelper.ModuleData.BGMReference = GameHelper.Clone<AudioResourceReference>(Data.AudioReference);
            }
        }
    }
}
