/*
 * Checks the dice rules of BattleDiceHelper by calling it directly. A 1 to 100 roll against a
 * skill value falls into great success, success, fail or great fail, and a show type can drop the
 * great results. The tests also cover the floor and cap on the great thresholds, the hard-success
 * threshold and the range of a roll. Every roll check passes null as the first argument.
 */
using Xunit;

public class DiceCheckTests
{
    // Skill 50 with no borders: 1-5 great success, 6-50 success, 51-94 fail, 95-100 great fail.
    [Theory]
    [InlineData(5, EDiceResult.GreatSuccess)]
    [InlineData(6, EDiceResult.Success)]
    [InlineData(50, EDiceResult.Success)]
    [InlineData(51, EDiceResult.Fail)]
    [InlineData(94, EDiceResult.Fail)]
    [InlineData(95, EDiceResult.GreatFail)]
    public void A_roll_against_a_skill_falls_in_its_band(int roll, EDiceResult expected)
    {
        // The success band includes the skill itself, so 50 against skill 50 succeeds and 51
        // fails.
        Assert.Equal(expected, BattleDiceHelper.CalcNormalRoll(null, roll, 50));
    }

    [Theory]
    [InlineData(EDiceShowType.NotBigSuc, 3, EDiceResult.Success)]
    [InlineData(EDiceShowType.NotBigSuc, 97, EDiceResult.GreatFail)]
    [InlineData(EDiceShowType.NotBigFail, 3, EDiceResult.GreatSuccess)]
    [InlineData(EDiceShowType.NotBigFail, 97, EDiceResult.Fail)]
    [InlineData(EDiceShowType.DarkNotBigAll, 3, EDiceResult.Success)]
    [InlineData(EDiceShowType.DarkNotBigAll, 97, EDiceResult.Fail)]
    public void A_show_type_that_leaves_out_great_results_gives_the_plain_one(EDiceShowType showType, int roll, EDiceResult expected)
    {
        // At skill 50, roll 3 is a great success and 97 a great fail. NotBigSuc turns only the
        // first into its plain result, NotBigFail only the second, and DarkNotBigAll both.
        Assert.Equal(expected, BattleDiceHelper.CalcNormalRoll(null, roll, 50, showType));
    }

    [Fact]
    public void Low_and_high_skills_keep_the_great_success_floor_and_the_great_fail_cap()
    {
        // Skill 5 still leaves a great-success threshold of 1, and skill 120 gives a great-fail
        // threshold of 100.
        Assert.Equal(1, BattleDiceHelper.GetGreatSuccessValue(5));
        Assert.Equal(100, BattleDiceHelper.GetGreatFailureValue(120));
        Assert.Equal(EDiceResult.GreatSuccess, BattleDiceHelper.CalcNormalRoll(null, 1, 5));
        // A high skill of 90 does not stop a roll of 99 from being a great fail.
        Assert.Equal(EDiceResult.GreatFail, BattleDiceHelper.CalcNormalRoll(null, 99, 90));
    }

    [Fact]
    public void A_hard_success_needs_half_the_skill_never_more_than_the_skill()
    {
        // Skill 60 with 0 gives 30, half the skill; with 40 it gives 60, the skill itself and no
        // more.
        Assert.Equal(30, BattleDiceHelper.GetDifficultySuccessValue(60, 0));
        Assert.Equal(60, BattleDiceHelper.GetDifficultySuccessValue(60, 40));
        // Skill 1 gives 1, not the 0 that halving would round down to.
        Assert.Equal(1, BattleDiceHelper.GetDifficultySuccessValue(1, 0));
    }

    [Fact]
    public void A_roll_is_between_1_and_100()
    {
        // Seeding makes the 2000 draws the same on every run.
        UnityEngine.Random.InitState(7);
        for (int i = 0; i < 2000; i++)
        {
            int roll = BattleDiceHelper.GetRollVaule();
            Assert.InRange(roll, 1, 100);
        }
    }
}
