/*
 * Timeline option that shows or hides the map hero: Run awaits BattleHelper.MapHero.SetActive with
 * the IsShow flag and does not use the element argument.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayEvent.TimeLine
{
    [HelpLink("https://docs.example/option-guide#j30Jk")]
    [LabelText("主人公开关")]
    public class ActiveHeroModelOption: BaseOption
    {
        [LabelText("激活")]
        public bool IsShow;
        #region ActionZone

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            await BattleHelper.MapHero.SetActive(IsShow);
        }

        #endregion
        
    }
}
