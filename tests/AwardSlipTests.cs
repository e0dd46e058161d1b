/*
 * Drives the built Player from chapter 4 and chapter 8 saves. It checks that award rows print
 * their item and its description, and that picking a row adds only what it names to the battle
 * pack.
 */
using Xunit;
using static PlayerRun;

/// <summary>The award rows of chapter 4's duel and chapter 8's first fight give what they say.</summary>
public class AwardSlipTests {
    /// <summary>
    /// Shared fight: start the battle, then three attacks on 目标1 with two-second waits between
    /// them.
    /// </summary>
    private const string Fight = "click 开始战斗;wait 1;click 目标1;wait 2;click 目标1;wait 2;click 目标1;wait 2";

    [Fact]
    public void TheDuelsPoisonNeedleRowShowsItsDescription() {
        string dir = SavedGame(4, team => {
            Strong(team);
            Unit second = UnitManager.GetInstance().GetUnit("贾道扬");
            second.isSelect = true;
            team.AddUnit(second);
        });
        string output = Run(dir, Taps(60) + ";toggle 剑×2;toggle 护腕×2;" + Taps(40) + ";click 开始战斗;tap;click 队伍 2;" + Fight + ";click 毒袖针×2");
        Assert.Contains("提示: 单挑只能1人出战", output);
        Assert.Contains("奖励: [毒袖针×2]", output);
        Assert.Contains("提示: 使敌人中毒，每回合减少8%生命，持续4回合", After(output, "click 毒袖针×2"));
    }

    [Fact]
    public void OneKnifeRowGivesOneKnife() {
        string output = Run(SavedGame(8, Strong), Taps(10) + ";" + Fight + ";toggle 刀×1;toggle 剑×2;click 背包");
        Assert.Contains("出战背包: [刀]\n出战背包: 1\n", After(output, "click 背包"));
    }
}
