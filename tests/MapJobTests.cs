/*
 * Runs the Player from a chapter-9 save, where the map's timed searches are open. It checks what
 * the 树林 and 集市 searches print, cost and add to the pack, and the paid retry after a lost search
 * fight. The third Run argument is the seed passed to the Player.
 */
using Xunit;
using static PlayerRun;

/// <summary>The map's timed searches, once the story is over (chapter 9), with a hero who wins every fight.</summary>
public class MapJobTests {

    [Fact]
    public void TheWoodsGiveABranchHerbsAndAFightAndStopOnRequest() {
        string output = Run(SavedGame(9, Strong), "tap;tap;click 树林;wait 4.2;click 开始战斗;wait 1;click 目标1;wait 1.5;click 停止;wait 2;look;click 背包", 1);
        Assert.Contains("行动: [停止]", After(output, "click 树林"));
        Assert.Contains("行动: ShuZhi", output);
        Assert.Contains("行动: 摘得止血草", output);
        Assert.Contains("敌方: [狼]", After(output, "click 开始战斗"));
        Assert.Contains("敌方: 0/", After(output, "click 目标1"));
        Assert.DoesNotContain("行动:", After(output, "look"));
        Assert.Contains("出战背包: [ShuZhi]", After(output, "click 背包"));
    }

    [Fact]
    public void TheMarketHasItsBullyFeesSilverAndBranchBuyer() {
        // One market round answers each prompt it might show and then fights. Six rounds with seed
        // 14 bring up the bully, the fee, the silver and the branch buyer.
        string each = "wait 1;click 不管;click 给他;click 揍他;click 卖给他;click 不卖;click 开始战斗;wait 1.5;click 目标1;wait 1.5;click 目标1";
        string output = Run(SavedGame(9, team => { Strong(team); team.gold = 10; }), "tap;tap;click 集市;" + string.Join(";", new[] { each, each, each, each, each, each }), 14);
        Assert.Contains("提示: 1个脑满肠肥的小地主带着2个小弟，在强抢民女", output);
        Assert.Contains("提示: 1个小混混要你交30两保护费才让你走", output);
        Assert.Contains("提示: 银两不足", output);
        Assert.Contains("敌方: [小混混]", output);
        Assert.Contains("敌方: 0/35", output);
        Assert.Contains("提示: 树枝不足", output);
        Assert.Contains("行动: 捡到4两银子", output);
        Assert.Contains("银两: 14", output);
    }

    [Fact]
    public void ALostSearchFightCanBeFoughtAgainForSilver() {
        string dir = SavedGame(9, team => team.units[0].hp = team.units[0].maxHp = 1);
        string output = Run(dir, "tap;tap;click 树林;wait 4.2;click 开始战斗;wait 1.5;click 目标1;wait 3;click 20两再战", 1);
        Assert.Contains("提示: 还差得远！", output);
        string again = After(output, "click 20两再战");
        // The retry costs 20, so the saved 100 silver drops to 80 and the fighter choice reopens.
        Assert.Contains("银两: 80", again);
        Assert.Contains("出战选择: [开始战斗]", again);
    }
}
