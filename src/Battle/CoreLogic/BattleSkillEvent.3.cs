/*
 * Pushes a play-audio skill event built from the option's audio data, with guards against a wrong
 * option type and an invalid resource.
 */
using System;
using Sirenix.Utilities;

namespace Battle.CoreLogic
{
    public partial class BattleSkillEvent
    {
        [Serializable]
        public class PlayAudioOption : BattleSkillBaseOption
        {
            //音频数据
            public AudioClipData AudioData;
        }

        /// <summary>
        /// 播放音效
        /// </summary>
        private void PlayAudioEvent(BattleSkillBaseOption optionBase)
        {
            var option = optionBase as PlayAudioOption;

            // Nothing is pushed when optionBase is not a PlayAudioOption or its audio resource is
            // invalid.
            if (option == null || option.AudioData.Resource.IsInvalid()) return;

            _context.Proxy.PushSkillEvent(new Proto.MessagePlayAudioSkillEvent
            {
                AudioContent = option.AudioData.ToSocketCommand()
            });
        }
    }
}
