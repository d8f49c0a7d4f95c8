/*
 * Changes the scene hero's gold by the configured amount each time the option runs, through one
 * change-attribute call on the scene hero data.
 */
namespace GamePlayEvent.Drop
{
    using Sirenix.Serialization;
    using Sirenix.OdinInspector;
    using Game;
    using System.Threading.Tasks;
    using UnityEngine;

    [LabelText("主人公增减资金选项"), HelpLink("https://docs.example/mod-options#V1CJt")]
    public class AddGoldOption : BaseOption
    {
        [LabelText("资金变化值")]
        public float Gold;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // The float is sent as its string form, so a Gold of -25.5 is passed as "-25.5".
            await BattleHelper.SceneHeroData.ChangeAttr(true, new MOD.ChangeAttrData(ERoleExtraAttribute.Gold, Gold.ToString()));
        }
    }
}
