/*
 * Runs the Player through story screens and checks the printed lines. It covers the first
 * chapter's opening, branches and paid choices, the day clock, the exit prompt, award rows, the
 * shop and the ad reward. After finds the "> command" echo to read only what follows a command.
 */
using Xunit;
using static PlayerRun;

/// <summary>The story's jobs, run in the Player as a user types them.</summary>
public class StoryJobTests {

    [Fact]
    public void NewGameShowsTheFirstChapterAndReadsItLineByLine() {
        // Three taps leave the 四周除了树木 line unshown.
        string output = Run("tap;tap;tap");
        Assert.Contains("提示: 第一回", output);
        Assert.Contains("银两: 100", output);
        Assert.Contains("食物: 0", output);
        Assert.Contains("对话: 清晨，树林里阳光透过淡淡的雾气，温柔地洒在绿地", output);
        Assert.Contains("对话: 嘶～头好痛，这里是哪里？我怎么什么都想不起了？", After(output, "tap"));
        Assert.DoesNotContain("对话: 四周除了树木", output);
    }

    [Fact]
    public void ChoicesGoOnWithTheirBranchAndPaidOnesNeedSilver() {
        // The empty change keeps the saved 100 silver, so 付250两 is refused.
        string output = Run(SavedGame(5, team => { }), Taps(12) + ";click 付250两;tap;click 算了;" + Taps(4) + ";click 继续前进");
        Assert.Contains("提示: 银两不足", After(output, "click 付250两"));
        Assert.Contains("对话: 算了，我们再想想办法", After(output, "click 算了"));
        Assert.Contains("对话: [买些东西]", output);
        Assert.Contains("对话: 告别堇严，几人策马奔往洛山", After(output, "click 继续前进"));
    }

    [Fact]
    public void TheClockRunsOnceNoDialogueHoldsTheScreen() {
        // The clock stays at 0天0时辰 while dialogue is on screen. It reaches 0天2时辰 only after the
        // taps and the 11-second wait.
        string output = Run(NewDir("{\"CurrentChapter\": 9}"), "wait 6;look;tap;tap;wait 11;look");
        Assert.Contains("时间: 0天0时辰", After(output, "wait 6"));
        Assert.Contains("时间: 0天2时辰", After(output, "wait 11"));
    }

    [Fact]
    public void ExitAsksFirstAndYesEndsTheProgram() {
        string output = Run("tap;click 退出;click 否;click 退出;click 是;look");
        Assert.Contains("提示: 是否退出游戏？", output);
        Assert.Contains("> click 是", output);
        // No "> look" echo shows that input stops being read once 是 ends the program.
        Assert.DoesNotContain("> look", output);
        Assert.Contains("> click 退出", After(output, "click 否"));
    }

    [Fact]
    public void AwardsHandOutWhatTheRowsSay() {
        string output = Run(SavedGame(2, team => { }), Taps(30) + ";click 装没看到;" + Taps(12)
            + ";click 陆辰风;click 关闭;toggle 贾道扬;" + Taps(3) + ";click 剑×3;tap;toggle 银两+200;toggle 剑×3;click 背包");
        Assert.Contains("奖励: [陆辰风]", output);
        Assert.Contains("人物: 体力 70", After(output, "click 陆辰风"));
        Assert.Contains("提示: 贾道扬加入队伍", After(output, "toggle 贾道扬"));
        Assert.Contains("提示: 用剑攻击，有50%几率暴击", After(output, "click 剑×3"));
        // 银两+200 raises the 100 silver to 300.
        Assert.Contains("银两: 300", After(output, "toggle 剑×3"));
        string pack = After(output, "click 背包");
        Assert.Contains("出战背包: [剑]", pack);
        Assert.Contains("出战背包: 3", pack);
    }

    [Fact]
    public void TheShopSellsForSilverIntoThePack() {
        string output = Run(Taps(8) + ";click 去找堇严;" + Taps(3) + ";toggle 护腕×3;toggle 闪避镜×1;" + Taps(3) + ";click 无视他;" + Taps(3)
            + ";click 向小贩买东西;click 手套;tap;click 银两100;tap;click 银两100;tap;tap;click 背包");
        Assert.Contains("商店: [银两100]", After(output, "click 向小贩买东西"));
        Assert.Contains("提示: 用掌攻击，并附加75%吸血", After(output, "click 手套"));
        Assert.Contains("提示: 获得 手套", output);
        Assert.Contains("银两: 0", output);
        // Silver is 0 by the last 银两100 click, whose output shows 银两不足.
        Assert.Contains("提示: 银两不足", After(output, "click 银两100"));
        Assert.Contains("出战背包: [手套]", After(output, "click 背包"));
    }

    [Fact]
    public void AnAdGivesSilverOnceAndStartsTheCountdown() {
        string output = Run("tap;click 福利;click 银两;tap;click 属性点;wait 2;look");
        Assert.Contains("福利: 距离下次抽奖还剩 00:00", output);
        string given = After(output, "click 银两");
        // Reads the granted amount from the hint, expects 40 to 90, and checks the total equals
        // 100 plus it.
        int gold = int.Parse(System.Text.RegularExpressions.Regex.Match(given, "提示: 银两\\+(\\d+)").Groups[1].Value);
        Assert.InRange(gold, 40, 90);
        Assert.Contains("银两: " + (100 + gold), given);
        // Two seconds in, the countdown reads 01:5 and a digit, and the 属性点 click shows no hint.
        Assert.Contains("福利: 距离下次抽奖还剩 01:5", After(output, "wait 2"));
        Assert.DoesNotContain("提示:", After(output, "click 属性点"));
    }
}
