/*
 * Gives the scene hero a configured trait when the option runs, with the change shown to the
 * player.
 */
namespace GamePlayEvent.Drop
{
    using Sirenix.Serialization;
    using Sirenix.OdinInspector;
    using Game;
    using System.Threading.Tasks;
    using UnityEngine;

    [LabelText("主人公增加特质"), HelpLink("https://docs.example/mod-options#Qf4EV")]
    public class AddTraitOption : BaseOption
    {
        /// <summary>
        /// The editor fills Id from the trait id list exposed by MODHelper, so it should match an
        /// existing trait.
        /// </summary>
        [LabelText("特质"), ValueDropdown("@MODHelper.EditorTraitIdList")]
        public int Id;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            await TraitHelper.AddTrait(BattleHelper.SceneHeroInfo, Id, showChangeInfo: true);
        }
    }
}
