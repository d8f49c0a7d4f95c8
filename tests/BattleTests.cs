/*
 * Plays the story's opening fights through the player's typed commands and also calls the battle
 * rules directly. Each test starts a fresh session with HubTests.Play, walks a new role to the
 * Room1 ghoul, and then either types more commands with Then or calls battle code through Run,
 * which pumps the engine loop until the returned task ends. Fight, Hero, Ghoul and Hp read the
 * live fight from the GameWorld singleton, so Hero and Ghoul need a fight still open: Fight reads
 * null once the fight has closed. Dispose stops the session so no objects or singletons reach the
 * next test.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Game;
using MOD;
using Xunit;
using static HubTests;

// A battle in the story module: the ghoul in Room1 fought from the start through the player's typed commands, and the
// rules the battle rests on, tried on the roles the program made for it.
public class BattleTests : IDisposable
{
    // A role 林 made at the hub leads the story; in Room1 the hero walks to the ghoul, uses it, and takes the knife and
    // the magic it hands over before the fight (two tips to confirm).
    const string ToGhoul = StoryTests.CreateRole + StoryTests.ChooseStory + StoryTests.Start + "key MoveLeft 270\nkey Enter Unit\n"
        + "click UIRoleChangeInfoTipPanel Button_Confirm\nclick UIRoleChangeInfoTipPanel Button_Confirm\n";
    /// <summary>
    /// One round with the first element of the skill pool: pick it, end the phase, then wait so the
    /// round, including the ghoul's strike back, is finished before hit points are read.
    /// </summary>
    const string Attack = "click UIBattlePanel Button_Attack\nclick UIBattlePanel Pool_BattleSkillSelectElement/Content/Element(Clone)/Button_Click\nclick UIBattlePanel Button_NextPhase\nwait 10\n";
    /// <summary>
    /// Same round shape with the element suffixed #1; the shared-id test later reads its record as
    /// battle skill 1801.
    /// </summary>
    const string Skill = "click UIBattlePanel Button_Skill\nclick UIBattlePanel Pool_BattleSkillSelectElement/Content/Element(Clone)#1/Button_Click\nclick UIBattlePanel Button_NextPhase\nwait 10\n";
    /// <summary>
    /// Opens the magic panel, takes the first magic button, confirms its use, then ends the phase
    /// and waits like the other rounds.
    /// </summary>
    const string Magic = "click UIBattlePanel Button_Magic\nclick UIMagicInfoPanel Pool_MagicButtonElement/Content/Element(Clone)/LimitedButton_Click\n"
        + "click UIMagicInfoPanel Button_ConfirmUse\nclick UIBattlePanel Button_NextPhase\nwait 10\n";
    /// <summary>
    /// Picks the item element suffixed #1 in the item panel and the first sub-menu entry for it;
    /// unlike the other rounds there is no trailing wait, and the first test reads the ghoul's
    /// death right after it.
    /// </summary>
    const string Item = "click UIBattlePanel Button_ReorganizeItem\nclick UIItemManagementPanel Anim_Root/Trans_ItemInfo/Trans_ItemElementRoot/Element(Clone)#1\n"
        + "click UISubMenuPanel Element(Clone)\nclick UIBattlePanel Button_NextPhase\n";

    /// <summary>
    /// Tears down the session even when an assert fails mid-test, so the next test never sees this
    /// fight.
    /// </summary>
    public void Dispose() => Stop();

    /// <summary>
    /// Null once the fight has ended; the first test asserts this after the loot panel closes.
    /// </summary>
    static BattleFightContent Fight => Singleton<GameWorld>.Instance.FightContent;
    static BattleRole Hero => Fight.Hero;
    /// <summary>
    /// The Room1 fight has a single enemy in its current wave, so index 0 is the ghoul.
    /// </summary>
    static BattleNpcRole Ghoul => Fight.CurWaveEnemies[0];
    /// <summary>
    /// Current hit points come from the extra-attribute table, not from a field on the role.
    /// </summary>
    static int Hp(BattleRole role) => role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);

    /// <summary>Runs the frame loop until the game's task is done, as a session's frames would.</summary>
    internal static void Run(Func<Task> work)
    {
        // The task is created inside the predicate, so work() first runs inside a loop frame; ??=
        // keeps it to one call however many frames pass.
        Task task = null;
        UnityEngine.EngineLoop.RunUntil(() => (task ??= work()).IsCompleted, 600);
        // Fails both when the loop stops before the task completes and when the task faulted, and
        // prints the exception in the second case.
        Assert.True(task.IsCompletedSuccessfully, task.Exception?.ToString());
    }

    [Fact]
    public void The_ghoul_falls_to_an_attack_a_skill_a_magic_and_an_item_while_it_strikes_back_each_round()
    {
        // Trace of the ghoul's hit points: 15, then 12 after the attack (3), 8 after the skill
        // (4), 2 after the magic (6), and dead after the item; the hero loses 1, then 2 more, then
        // 1 more, one strike per round.
        Play(Enter + ToGhoul);
        int hero = Hp(Hero);
        Assert.Equal(15, Hp(Ghoul));
        Then(Attack);
        Assert.Equal((12, hero - 1), (Hp(Ghoul), Hp(Hero)));
        Then(Skill);
        Assert.Equal((8, hero - 3), (Hp(Ghoul), Hp(Hero)));
        // The skill leaves buff 1802 on the ghoul, which the buff-duration test later shows
        // lasting two rounds.
        Assert.True(BuffHelper.HaveBuff(Ghoul, 1802));
        Then(Magic);
        Assert.Equal((2, hero - 4), (Hp(Ghoul), Hp(Hero)));
        Then(Item);
        Assert.True(Ghoul.IsDeath);
        Assert.True(PrefabSingleton<UIBattleOverPanel>.Instance.IsOpen);
        // Taking the loot closes the fight: the hero is back on the Room1 map, the result stays
        // HeroWin, and item 1802 is in the hero's scene bag.
        Then("click UIBattleOverPanel Button_GetItems\n");
        Assert.Null(Fight);
        Assert.Equal(EFightResult.HeroWin, Singleton<GameWorld>.Instance.FightResult);
        Assert.Equal("Room1", BattleHelper.MapHero.Room.Data.DataKey);
        Assert.Contains(BattleHelper.SceneHeroData.BagItems, o => o.Id == 1802);
    }

    [Fact]
    public void The_item_using_skill_opens_the_item_choice_and_the_chosen_knife_hits_the_ghoul_and_is_used_up()
    {
        // The skill suffixed #2 uses an item, so instead of waiting for the phase end it opens the
        // item choice panel.
        Play(Enter + ToGhoul + "click UIBattlePanel Button_Skill\nclick UIBattlePanel Pool_BattleSkillSelectElement/Content/Element(Clone)#2/Button_Click\n");
        Assert.True(PrefabSingleton<UIItemUsagePanel>.Instance.IsOpen);
        // The first listed item is chosen and confirmed, which closes the choice panel; the hit
        // lands only after the phase ends.
        Then("click UIItemUsagePanel Trans_ItemSelectRoot/Element(Clone)#1\nclick UIItemUsagePanel Trans_SelectBottomButton/Element(Clone)\n");
        Assert.False(PrefabSingleton<UIItemUsagePanel>.Instance.IsOpen);
        Then("click UIBattlePanel Button_NextPhase\nwait 10\n");
        // 15 down to 12, and item 1801 is gone from the hero's bag, so using it consumed it.
        Assert.Equal(12, Hp(Ghoul));
        Assert.DoesNotContain(Hero.Data.BagItems, o => o.Id == 1801);
    }

    [Fact]
    public void A_new_role_falls_to_the_ghoul_king_and_gives_itself_up_from_the_death_panel()
    {
        // A new role sent to Room2 meets the ghoul king and loses in one attack round; the king
        // still has 47 hit points.
        Play(Enter + StoryTests.CreateRole + StoryTests.ChooseStory + StoryTests.Start + StoryTests.ToRoom2 + "key MoveLeft 150\nkey Enter Unit\n" + Attack);
        Assert.Equal(47, Hp(Ghoul));
        Assert.Equal(EFightResult.EnemeyWin, Fight.CurrentResult);
        Assert.True(PrefabSingleton<UIDeathPanel>.Instance.IsOpen);
        // The third death-panel option, confirmed with Y, gives the run up and returns the hero to
        // the hub room.
        Then("click UIDeathPanel Pool_Btn/Content/Element(Clone)#3/Button_Click\nclick UIMsgConfirmPanel LimitedButton_Y\nwait 2\n");
        Assert.Equal("穷极之门", BattleHelper.MapHero.Room.Data.DataKey);
    }

    [Fact]
    public void An_electric_hit_hurts_a_wet_target_more_a_buff_ends_after_its_rounds_and_the_faster_role_acts_first()
    {
        Play(Enter + ToGhoul);
        var electric = new DamageAttrInteractionInfoElement { InteractionType = EInteractionType.DamageAttr, DamageAttr = EDamageAttr.Electric };
        // With buff 1801 on the ghoul, an electric hit takes 2 (15 to 13); after the buff is
        // removed the same hit takes nothing and it stays 13.
        Run(() => BattleHelper.TriggerDamageAttrInteractionEffect(Hero, Ghoul, electric));
        Assert.Equal(13, Hp(Ghoul));
        Run(() => BuffHelper.RemoveBuff(Ghoul, 1801));
        Run(() => BattleHelper.TriggerDamageAttrInteractionEffect(Hero, Ghoul, electric));
        Assert.Equal(13, Hp(Ghoul));

        // Buff 1802 survives one RoundStart and RoundEnd pair and is gone after the second, so it
        // lasts exactly two rounds.
        Run(() => BuffHelper.AddBuff(Ghoul, Hero, 1802));
        Run(async () => { await Ghoul.TriggerBuffs(EBuffTriggerType.RoundStart); await Ghoul.TriggerBuffs(EBuffTriggerType.RoundEnd); });
        Assert.True(BuffHelper.HaveBuff(Ghoul, 1802));
        Run(async () => { await Ghoul.TriggerBuffs(EBuffTriggerType.RoundStart); await Ghoul.TriggerBuffs(EBuffTriggerType.RoundEnd); });
        Assert.False(BuffHelper.HaveBuff(Ghoul, 1802));

        // The hero acts first at first; adding the hero's whole speed to the ghoul's extra speed
        // puts the ghoul ahead in the rebuilt sequence.
        Run(Fight.CheckActionSequence);
        Assert.Equal(new BattleRole[] { Hero, Ghoul }, Fight.SequenceList);
        Ghoul.Data.ExtraSpeed.Add(Hero.Data.Speed);
        Run(Fight.CheckActionSequence);
        Assert.Equal(new BattleRole[] { Ghoul, Hero }, Fight.SequenceList);
    }

    [Fact]
    public void A_temporary_strength_boost_used_twice_is_all_taken_back_when_it_clears()
    {
        Play(Enter + ToGhoul);
        int strength = Hero.Data.GetAttributeValue(EHeroAttribute.STR);
        // A temporary 10% strength change on the hero himself, built by hand and run twice against
        // the same use data.
        var boost = new BattleSkillEvent.ChangeValueOption { Attribute = EHeroAttribute.STR, TargetType = BattleSkillEvent.ETargetType.Self, IsTemp = true, ChangeByRatio = true, ChangeRatio = 0.1f };
        var use = new BattleActiveBehaviorData { Self = Hero };
        Run(() => boost.Run(use, null));
        Run(() => boost.Run(use, null));
        Assert.True(Hero.Data.GetAttributeValue(EHeroAttribute.STR) > strength);
        // One OnClear on that use data takes back both stacked boosts, restoring the exact
        // starting strength, not just the last one.
        Run(() => boost.OnClear(use));
        Assert.Equal(strength, Hero.Data.GetAttributeValue(EHeroAttribute.STR));
    }

    /// <summary>
    /// Escape is listed as HeroWin, the same result as the enemies' death; only the hero's death
    /// gives EnemeyWin.
    /// </summary>
    [Theory]
    [InlineData("win", EFightResult.HeroWin)]
    [InlineData("loss", EFightResult.EnemeyWin)]
    [InlineData("escape", EFightResult.HeroWin)]
    public void The_over_check_ends_the_fight_on_the_enemies_death_the_heros_death_or_the_heros_escape(string end, EFightResult result)
    {
        Play(Enter + ToGhoul);
        var fight = Fight;
        // The first check, made before any end condition, must leave the fight running, so the
        // later result comes from the change made in between.
        Run(() => fight.CheckFightOver());
        Assert.False(fight.IsFightOver);
        Run(() => end == "win" ? Ghoul.SetLiftState(ELifeState.Death) : end == "loss" ? Hero.SetLiftState(ELifeState.Death) : fight.EscapeBattle(Hero, true));
        Run(() => fight.CheckFightOver());
        Assert.True(fight.IsFightOver);
        Assert.Equal(result, fight.CurrentResult);
    }

    [Fact]
    public void Each_flushed_skill_or_buff_log_record_is_listed_once_in_the_current_log()
    {
        // After one attack round the log holds entries and no entry appears twice.
        Play(Enter + ToGhoul + Attack);
        var log = Fight.LogRecorder;
        Assert.NotEmpty(log.CurLogList);
        Assert.Equal(log.CurLogList.Distinct().Count(), log.CurLogList.Count);
        int count = log.CurLogList.Count;
        // Each of these two calls adds exactly one new record, so the count rises by 2.
        log.GetBattleSkillLog();
        log.GetBuffLog(true);
        Assert.Equal(count + 2, log.CurLogList.Count);
    }

    [Fact]
    public void A_dodge_check_with_a_luck_bonus_counts_the_base_dodge_once()
    {
        Play(Enter + ToGhoul);
        // A Result2 luck outcome adds 20 to a dodge check for either side; an empty additional
        // data adds nothing, so the base dodge counts once and is never doubled.
        var luck = new CheckDetailAdditionalData { LuckAtkType = ELuckAtkResultType.Result2 };
        Assert.Equal(Hero.Data.Dodge + 20, BattleHelper.GetFinalCheckValue(Hero, EDiceValueType.ExtraAttr, (int)ERoleExtraAttribute.Dodge, luck));
        Assert.Equal(Ghoul.Data.Dodge + 20, BattleHelper.GetFinalCheckValue(Ghoul, EDiceValueType.ExtraAttr, (int)ERoleExtraAttribute.Dodge, luck));
        Assert.Equal(Hero.Data.Dodge, BattleHelper.GetFinalCheckValue(Hero, EDiceValueType.ExtraAttr, (int)ERoleExtraAttribute.Dodge, new CheckDetailAdditionalData()));
    }

    [Fact]
    public void A_last_turn_magic_id_check_passes_on_the_magic_and_not_on_a_skill_that_shares_its_id()
    {
        // 猛击 (battle skill 1801) and 电击术 (magic 1801) share the id.
        var usedMagic = new BattleSkillEvent.CheckBattleActionOption { CheckLastUseRecord = true, CheckId = true, CheckMagicSkill = true, SkillId = 1801 };
        // After the skill round the last record is battle skill 1801, which fails a check that
        // asks for a magic with id 1801.
        Play(Enter + ToGhoul + Skill);
        Assert.Equal(1801, Hero.LastSkillRecord.BattleSkillData.Id);
        Assert.False(usedMagic.IsReach(Hero));
        Then(Magic);
        // After the magic round the last record is the magic 1801, and the same check passes.
        Assert.True(usedMagic.IsReach(Hero));
    }

    [Fact]
    public void An_any_reach_check_list_fails_when_it_is_empty_or_no_check_passes_and_passes_on_one_passing_check()
    {
        Play(Enter + ToGhoul);
        // With AnyReach and no checks the list fails, so an empty list never passes by default.
        var list = new BattleSkillEvent.CheckListOption { AnyReach = true };
        Assert.False(list.IsReach(Hero));
        // No action has been taken yet, so a check that wants a last record fails; its Not twin
        // passes, and one passing check is enough.
        list.Checks.Add(new BattleSkillEvent.CheckBattleActionOption { CheckLastUseRecord = true, CheckHaveLastRecord = true });
        Assert.False(list.IsReach(Hero));
        list.Checks.Add(new BattleSkillEvent.CheckBattleActionOption { CheckLastUseRecord = true, CheckHaveLastRecord = true, Not = true });
        Assert.True(list.IsReach(Hero));
    }

    [Fact]
    public void The_lion_rage_buff_takes_back_its_damage_and_attack_dice_when_it_is_removed()
    {
        Play(Enter + ToGhoul);
        // The rage values are set by hand; the ghoul's first buff is only passed as the carrying
        // buff.
        var rage = new Buff_LionViolentBuff { AddDamage = "2", AddAttackPunishDice = 1 };
        var buff = Ghoul.Data.BuffList[0];
        int damage = Hero.Data.DamageBonus.GetValue(true), dice = Hero.Data.AttackExtraDice.ExDiceCount;
        // OnAction adds 2 to the hero's damage bonus and 1 extra attack die; OnRemove takes back
        // exactly those, leaving the starting values.
        Run(() => rage.OnAction(buff, Hero));
        Assert.Equal((damage + 2, dice + 1), (Hero.Data.DamageBonus.GetValue(true), Hero.Data.AttackExtraDice.ExDiceCount));
        Run(() => rage.OnRemove(buff, Hero));
        Assert.Equal((damage, dice), (Hero.Data.DamageBonus.GetValue(true), Hero.Data.AttackExtraDice.ExDiceCount));
    }

    [Fact]
    public void A_reloaded_wheelchair_buff_applies_its_stable_effects_once_whatever_its_events()
    {
        Play(Enter + ToGhoul);
        var stable = new BuffEventData { EBuffTrigger = EBuffTriggerType.Stable };
        stable.Funcs.Add(new Buff_RoleAttrOption { Datas = { new ChangeAttrData(EHeroAttribute.STR, "5", true) } });
        // Registers a wheelchair buff table whose Stable event adds 5 strength and whose
        // RoundStart event does nothing, so only the Stable event can change strength.
        ResManager.Instance.BuffFactory.BuildIn.Add(new BuffTableData { Id = GameConstants.WHEELCHAIR_BUFF_ID, Events = { stable, new BuffEventData { EBuffTrigger = EBuffTriggerType.RoundStart } } });
        Run(() => BuffHelper.AddBuff(Hero, Hero, GameConstants.WHEELCHAIR_BUFF_ID));
        int strength = Hero.Data.GetAttributeValue(EHeroAttribute.STR);
        // Reloading the buff, as after a save is loaded, must not apply the Stable +5 a second
        // time.
        Run(() => BuffHelper.GetBuff(Hero, GameConstants.WHEELCHAIR_BUFF_ID).Reload(Hero)); // as a loaded save does
        Assert.Equal(strength, Hero.Data.GetAttributeValue(EHeroAttribute.STR));
    }
}
