/*
 * Configures immunity to buffs. Every option besides IsOpen is shown only while IsOpen is set.
 */
using System.Collections.Generic;
using Game;
using Sirenix.OdinInspector;
using LitJson;
namespace MOD
{
    [LabelText("免疫Buff")]
    public class ImmunBuffData : MOD_ES3Data
    {
        [LabelText("添加免疫效果")]
        public bool IsOpen;
        [ShowIf("@IsOpen == true")]
        [LabelText("免疫buff类型")]
        public EBuffType BuffType;
        [ShowIf("@IsOpen == true")]
        [LabelText("免疫buff正负效果")]
        public EBuffEffectType BuffEffectType;
        /// <summary>
        /// The explicit list of buff ids is offered only when neither a buff type nor an effect
        /// type is chosen, both being None.
        /// </summary>
        [ShowIf("@IsOpen == true && BuffType == EBuffType.None && BuffEffectType == EBuffEffectType.None")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [LabelText("免疫Buff列表")]
        public List<int> BuffList = new List<int>();
    }
}
