/*
 * Adds or removes one buff on a set of battle roles picked by target type, and does nothing
 * outside battle. Run first builds a role list from the battle helper's hero and from the fight
 * content's ally and enemy lists. It then applies the buff change to each role in list order,
 * awaiting each call before starting the next.
 */
using Game;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GamePlayEvent.Battle
{
    /// <summary>
    /// 战斗中角色修改BUFF
    /// </summary>
    [LabelText("战斗中角色修改BUFF")]
    [HelpLink(@"https://docs.example/guide/events#kZAax")]
    public class BuffChangeInBattle : BaseOption
	{
        /// <summary>
        /// Selects which branch of the switch in Run builds the role list; SpecificCharacter is the
        /// only value that reads SpecificCharacters.
        /// </summary>
        public enum ETargetType
        {
            [LabelText("玩家角色")]
            Hero = 0,
            [LabelText("除玩家角色外的友方")]
            AlliesExceptHero,
            [LabelText("我方全体")]
            AllAllies,
            [LabelText("敌方全体")]
            Enemies,
            [LabelText("所有角色")]
            All,
            [LabelText("指定角色")]
            SpecificCharacter
        }

        /// <summary>
        /// 目标类型
        /// </summary>
        [LabelText("目标类型")]
        public ETargetType TargetType;
        /// <summary>
        /// 指定角色的Id
        /// </summary>
        [LabelText("指定角色")]
        [ShowIf("@TargetType == ETargetType.SpecificCharacter")]
        [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
        public List<int> SpecificCharacters = new List<int>();

        /// <summary>
        /// 变化类型
        /// </summary>
        [LabelText("变化类型")]
        public MOD.EAddChangeMode ChangeType;
        /// <summary>
        /// BUFF的Id
        /// </summary>
        [LabelText("BUFF Id")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public int BuffId;

		public override async Task Run(MOD_Entity_BaseUnit element)
		{
            // Outside battle the whole method does nothing and no fight content is read.
            if (BattleHelper.IsInBattle)
            {
                List<BattleRole> lstRole = new List<BattleRole>();
                switch (TargetType)
                {
                    case ETargetType.Hero:
                        lstRole.Add(BattleHelper.SceneHeroInfo);
                        break;
                    // Keeps ally order and drops every role whose IsHero is true; with allies
                    // [hero, A, B] the list becomes [A, B].
                    case ETargetType.AlliesExceptHero:
                        for (int i = 0; i < BattleHelper.FightContent.AllAllies.Count; ++i)
                        {
                            BattleRole role = BattleHelper.FightContent.AllAllies[i];
                            if (role.IsHero == false)
                            {
                                lstRole.Add(role);
                            }
                        }
                        break;
                    case ETargetType.AllAllies:
                        lstRole.AddRange(BattleHelper.FightContent.AllAllies);
                        break;
                    case ETargetType.Enemies:
                        lstRole.AddRange(BattleHelper.FightContent.AllEnemies);
                        break;
                    // Allies are added before enemies, which sets the order the buff calls run in.
                    case ETargetType.All:
                        lstRole.AddRange(BattleHelper.FightContent.AllAllies);
                        lstRole.AddRange(BattleHelper.FightContent.AllEnemies);
                        break;
                    // Each configured id resolves to the first ally with that ConfigId, or, if
                    // there is none, the first enemy; ids matching no role are skipped. Example:
                    // ids [5, 9], where 5 is both an ally and an enemy and 9 matches nothing, adds
                    // only the ally with id 5. The id list is not deduplicated, so an id listed
                    // twice adds the same role twice and the change is applied to it twice.
                    case ETargetType.SpecificCharacter:
                        for (int i = 0; i < SpecificCharacters.Count; ++i)
                        {
                            BattleRole role = BattleHelper.FightContent.AllAllies.Find(o => o.Data.ConfigId == SpecificCharacters[i]);
                            if (role == null)
                            {
                                role = BattleHelper.FightContent.AllEnemies.Find(o => o.Data.ConfigId == SpecificCharacters[i]);
                            }
                            if (role != null)
                            {
                                lstRole.Add(role);
                            }
                        }
                        break;
                }
                // An empty list, for example when no configured id matched, leaves nothing to
                // apply.
                if (lstRole.Count > 0)
                {
                    for (int i = 0; i < lstRole.Count; ++i)
                    {
                        // Only the Add and Remove modes act; any other ChangeType value skips
                        // every role. The target role is passed as both of the first two arguments
                        // to AddBuff.
                        if (ChangeType == MOD.EAddChangeMode.Add)
                        {
                            await BuffHelper.AddBuff(lstRole[i], lstRole[i], BuffId);
                        }
                        else if (ChangeType == MOD.EAddChangeMode.Remove)
                        {
                            await BuffHelper.RemoveBuff(lstRole[i], BuffId);
                        }
                    }
                }
            }
        }
    }
}
