/*
 * Plays a list of visual clips as one timed effect and can hold its completion until hit callbacks
 * finish. Play starts every clip through ShowClip without awaiting it, waits Duration seconds,
 * then waits frame by frame while _isWaitCount is above zero; ShowClip raises and lowers that
 * counter around the hit callback of each PlayHitData clip.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class EffectShowData : MOD_ES3Data
    {
		/// <summary>
		/// 表现方式
		/// </summary>
        [LabelText("表现效果")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<EffectShowBaseData> EffectShows = new List<EffectShowBaseData>();
        
        /// <summary>
        /// 整体效果时长
        /// </summary>
        [LabelText("整体时间")]
        public float Duration = 0;
        
        /// <summary>
        /// 表现所执行的行为，是否需要等特效播放结束。0表示没有
        /// </summary>
        private int _isWaitCount = 0;
        
        /// <summary>
        /// 播放
        /// </summary>
        /// <param name="self"></param>
        /// <param name="targets"></param>
        public async Task Play(BattleRole self, List<BattleRole> targets, EventModifier hitCallback = null)
        {
            if (EffectShows != null)
            {
                if (BattleHelper.IsInBattle)
                {
                    // In battle the time scale follows the settings panel's battle animation
                    // speed, or 1 when that panel has no instance, and it is set back to 1 once
                    // the effect ends.
                    if (PrefabSingleton<UIGameSetPanel>.HasInstance)//修复u3d崩溃4246
                        Time.timeScale = PrefabSingleton<UIGameSetPanel>.Instance.BattleAnimSpeed;
                    else Time.timeScale = 1;
                }

                _isWaitCount = 0;
                for (int i = 0; i < EffectShows.Count; i++)
                    ShowClip(EffectShows[i], self, targets, hitCallback);

                // Clips run concurrently after their own DelayTime; the counter only covers hit
                // callbacks already started when Duration ends, so a hit clip with a longer delay
                // is not waited for.
                await new WaitForSeconds(Duration);

                //修复修复3897 飞行道具命中时显示伤害，在等待的过程中隐藏锚点，导致异常报错。
                while (_isWaitCount > 0)
                    await new WaitForEndOfFrame();

                if (BattleHelper.IsInBattle)
                    Time.timeScale = 1;
            }
        }

        /// <summary>
        /// 播放一个片段
        /// </summary>
        /// <param name="clip"></param>
        /// <param name="self"></param>
        /// <param name="targets"></param>
        public async void ShowClip(EffectShowBaseData clip, BattleRole self, List<BattleRole> targets, EventModifier hitCallback = null)
        {

            await new WaitForSeconds(clip.DelayTime);
          
            clip.Play(self, targets);

            // 表现中有命中表现类型，存在命中效果
            if (hitCallback != null && clip is PlayHitData)
            {
                // With two hit clips the counter goes 1, 2, then back to 0, and Play continues
                // only after that.
                _isWaitCount += 1;
                
                await hitCallback();
                
                _isWaitCount -= 1;
            }
        }
    }
}
