using Sirenix.OdinInspector;

namespace TTS
{
    public enum ESpeaker
    {
        /// <summary>
        /// Voices are listed grouped by gender but numbered with gaps and out of order. The number,
        /// not the position in the list, identifies each voice, so existing numbers must stay
        /// fixed.
        /// </summary>
        None = 0,
        /// <summary>
        /// 超哥—成年男声
        /// </summary>
        [LabelText("超哥-成年男声")]
        x4_chaoge = 2,
        /// <summary>
        /// 小峰—成年男
        /// </summary>
        [LabelText("小峰-成年男声-x2")]
        x2_xiaofeng = 3,
        /// <summary>
        /// 小忠—成年男
        /// </summary>
        [LabelText("小忠-成年男声")]
        x4_xiaozhong = 6,
        /// <summary>
        /// 小希—成年男
        /// </summary>
        [LabelText("小希-成年男声-x2")]
        x2_xiaoxi = 10,
        /// <summary>
        /// 明泽—成年男
        /// </summary>
        [LabelText("明泽-成年男声")]
        x4_mingge = 20,
        /// <summary>
        /// 聆伯松—老年男
        /// </summary>
        [LabelText("聆伯松-老年男声")]
        x4_lingbosong = 22,
        /// <summary>
        /// 豆豆—童年男
        /// </summary>
        [LabelText("豆豆-童年男声")]
        x4_doudou = 24,
        /// <summary>
        /// 千雪—成年女
        /// </summary>
        [LabelText("千雪-成年女声")]
        x4_qianxue = 4,
        /// <summary>
        /// 小果—成年女
        /// </summary>
        [LabelText("小果-成年女声")]
        x4_xiaoguo = 7,
        /// <summary>
        /// 一菲—成年女
        /// </summary>
        [LabelText("一菲-成年女声-x2")]
        x2_yifei = 8,
        /// <summary>
        /// 希涵—成年女
        /// </summary>
        [LabelText("希涵-成年女声")]
        x4_yeting = 17,
        /// <summary>
        /// 秀英—老年女
        /// </summary>
        [LabelText("秀英-老年女")]
        x4_xiuying = 23,
    }
}
