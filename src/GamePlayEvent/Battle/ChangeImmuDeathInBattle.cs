/*
 * Grants or removes death immunity on one battle character found by config id. The character is
 * looked up in Allies first and then in CurWaveEnemies. Depending on ChangeType,
 * FightContent.AddImmuDeathData is called with Count, or RemoveImmuDeathData is called. Nothing
 * happens outside battle, when FightContent is null, or when no role matches.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

namespace GamePlayEvent.Battle
{
    [LabelText("战斗角色免疫死亡")]
    [HelpLink("https://mod-guide.example/events#mKn4q")]
    public class ChangeImmuDeathInBattle : BaseOption
    {
        [LabelText("角色标识")]
        [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
        public int CharacterId;
        [LabelText("变化方式")]
        public MOD.EAddChangeMode ChangeType;
        [LabelText("免疫次数")]
        [ShowIf("@ChangeType == EAddChangeMode.Add")]
        public int Count;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (BattleHelper.IsInBattle == false || BattleHelper.FightContent == null)
            {
                return;
            }
            Game.BattleRole battle = null;
            // Allies are searched first, so if an ally and a current-wave enemy share CharacterId,
            // the ally is chosen. Find returns the first match only.
            battle = BattleHelper.FightContent.Allies.Find((Game.BattleRole o) => 
            {
                return o.Data.ConfigId == CharacterId;
            });
            if (battle == null)
            {
                // The BattleNpcRole result is stored in a BattleRole variable, so enemies and
                // allies go through the same calls below.
                battle = BattleHelper.FightContent.CurWaveEnemies.Find((Game.BattleNpcRole o) => 
                {
                    return o.Data.ConfigId == CharacterId;
                });
            }
            if (battle == null)
            {
                return;
            }
            // Count is used only by Add; Remove clears the data without a count. Any other
            // ChangeType value does nothing.
            switch (ChangeType)
            {
                case MOD.EAddChangeMode.Add:
                    BattleHelper.FightContent.AddImmuDeathData(battle,Count);
                    break;
                case MOD.EAddChangeMode.Remove:
                    BattleHelper.FightContent.RemoveImmuDeathData(battle);
                    break;
            }

        }
    }
}
