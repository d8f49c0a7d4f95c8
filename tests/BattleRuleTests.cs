using System;
using System.Threading.Tasks;
using Game;
using MOD;
using Xunit;
using static HubTests;

// The battle's rules tried on the roles the program made for the ghoul's fight in Room1, entered from the start
// through the player's typed commands.
public class BattleRuleTests : IDisposable
{
    const string ToGhoul = StoryTests.CreateRole + StoryTests.ChooseStory + StoryTests.Start + "key MoveLeft 270\nkey Enter Unit\n"
        + "click UIRoleChangeInfoTipPanel Button_Confirm\nclick UIRoleChangeInfoTipPanel Button_Confirm\n";
    const string Skill = "click UIBattlePanel Button_Skill\nclick UIBattlePanel Pool_BattleSkillSelectElement/Content/Element(Clone)#1/Button_Click\nclick UIBattlePanel Button_NextPhase\nwait 10\n";
    const string Magic = "click UIBattlePanel Button_Magic\nclick UIMagicInfoPanel Pool_MagicButtonElement/Content/Element(Clone)/LimitedButton_Click\n"
        + "click UIMagicInfoPanel Button_ConfirmUse\nclick UIBattlePanel Button_NextPhase\nwait 10\n";

    public void Dispose() => Stop();

    static BattleFightContent Fight => Singleton<GameWorld>.Instance.FightContent;
    static BattleRole Hero => Fight.Hero;
    static BattleNpcRole Enemy => Fight.CurWaveEnemies[0];

    /// <summary>Runs the frame loop until the game's task is done, as a session's frames would.</summary>
    static void Run(Func<Task> work)
    {
        Task task = null;
        UnityEngine.EngineLoop.RunUntil(() => (task ??= work()).IsCompleted, 600);
        Assert.True(task.IsCompletedSuccessfully, task.Exception?.ToString());
    }

    [Fact]
    public void A_last_turn_magic_id_check_passes_on_the_magic_and_not_on_a_skill_that_shares_its_id()
    {
        // 猛击 (battle skill 1801) and 电击术 (magic 1801) share the id.
        var usedMagic = new BattleSkillEvent.CheckBattleActionOption { CheckLastUseRecord = true, CheckId = true, CheckMagicSkill = true, SkillId = 1801 };
        Play(Enter + ToGhoul + Skill);
        Assert.Equal(1801, Hero.LastSkillRecord.BattleSkillData.Id);
        Assert.False(usedMagic.IsReach(Hero));
        Then(Magic);
        Assert.True(usedMagic.IsReach(Hero));
    }

    [Fact]
    public void An_any_reach_check_list_fails_when_it_is_empty_or_no_check_passes_and_passes_on_one_passing_check()
    {
        Play(Enter + ToGhoul);
        var list = new BattleSkillEvent.CheckListOption { AnyReach = true };
        Assert.False(list.IsReach(Hero));
        list.Checks.Add(new BattleSkillEvent.CheckBattleActionOption { CheckLastUseRecord = true, CheckHaveLastRecord = true });
        Assert.False(list.IsReach(Hero));
        list.Checks.Add(new BattleSkillEvent.CheckBattleActionOption { CheckLastUseRecord = true, CheckHaveLastRecord = true, Not = true });
        Assert.True(list.IsReach(Hero));
    }

    [Fact]
    public void The_lion_rage_buff_takes_back_its_damage_and_attack_dice_when_it_is_removed()
    {
        Play(Enter + ToGhoul);
        var rage = new Buff_LionViolentBuff { AddDamage = "2", AddAttackPunishDice = 1 };
        var buff = Enemy.Data.BuffList[0];
        int damage = Hero.Data.DamageBonus.GetValue(true), dice = Hero.Data.AttackExtraDice.ExDiceCount;
        Run(() => rage.OnAction(buff, Hero));
        Assert.Equal((damage + 2, dice + 1), (Hero.Data.DamageBonus.GetValue(true), Hero.Data.AttackExtraDice.ExDiceCount));
        Run(() => rage.OnRemove(buff, Hero));
        Assert.Equal((damage, dice), (Hero.Data.DamageBonus.GetValue(true), Hero.Data.AttackExtraDice.ExDiceCount));
    }
}
