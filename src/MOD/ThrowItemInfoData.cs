/*
 * Configures throwable items on top of ItemInfoData, adding a zero-charge throw option, throw
 * animation names and dice-check settings. The constructor presets use tag Use, a battle-only
 * limit and the Motion skill.
 */
using UnityEngine;
using LitJson;
using ES3Types;
using Sirenix.OdinInspector;
using UnityWeld.Binding;

namespace MOD {
    //投掷道具类
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class ThrowItemInfoData : ItemInfoData {
        [TabGroup("额外配置", false, 0)]
        [LabelText("充能为0时能否投掷")]
        public bool CanThrowOnNoCharge;
        
        [TabGroup("额外配置", false, 0)]
        [LabelText("投掷时是否播放动画")]
        public bool PlayThrowAnim;
        
        [TabGroup("额外配置", false, 0)]
        [ShowIf("@PlayThrowAnim == true")]
        [LabelText("动画控制器动画")]
        public string ThrowAnimtorName;
        
        [TabGroup("额外配置", false, 0)]
        [ShowIf("@PlayThrowAnim == true")]
        [LabelText("序列帧动画")]
        public string ThrowSpriteAnimName;
        
        /// <summary>
        /// Hidden when ExploreSkill is None; the constructor sets Motion, so both dice fields show
        /// by default.
        /// </summary>
        [TabGroup("额外配置", false, 0)]
        [ShowIf("@ExploreSkill != EExploreSkill.None")]
        [LabelText("战斗投点检测类型")]
        public EDiceCheckType DiceCheckType = EDiceCheckType.OneByOne;

        [TabGroup("额外配置", false, 0)]
        [ShowIf("@ExploreSkill != EExploreSkill.None")]
        [LabelText("战斗投点结果类型")]
        public EDiceResultCheckType ResultCheckType = EDiceResultCheckType.Any;

        public ThrowItemInfoData() : base() {

            UseTag = EItemUseTag.Use;
            LimitType = EUseLimit.Battle;
            ExploreSkill = GamePlayEvent.EExploreSkill.Motion;
        }
    }
}
