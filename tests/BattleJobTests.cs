/*
 * Plays chapter 1 in the Player up to its assassin battle. It checks food healing, the
 * one-to-three fighter limit, a player turn with armour and sword cards, the award after a win and
 * the choices after a loss. Each test saves a team with SavedGame, sends commands with Run and
 * reads output past a command with After.
 */
using Xunit;
using static PlayerRun;

/// <summary>Before and in a battle: chapter 1's assassin, reached by 算了.</summary>
public class BattleJobTests {
    /// <summary>
    /// Taps through the opening lines and takes the 算了 branch, which the asserts expect to lead to
    /// the fighter setup.
    /// </summary>
    private const string ToBattle = "tap;tap;tap;tap;tap;tap;tap;tap;click 算了;tap;tap;tap;tap";

    [Fact]
    public void FightersAreChosenAndHealedBeforeTheBattle() {
        string dir = SavedGame(1, team => {
            team.units[0].hp = 30;
            team.food = 3;
            foreach (string name in new[] { "贾道扬", "陆辰风", "林如絮" }) {
                team.AddUnit(UnitManager.GetInstance().GetUnit(name));
            }
            // The leader drops to 30 hp and the second unit loses 20, so there is healing to spend
            // the 3 food on: 2 food, then 1 food, then none left.
            team.units[1].hp -= 20;
        });
        // The three 出战 and three 队伍 clicks hit the three-fighter cap and the one-fighter minimum
        // before 出战 3 sets the line-up that the battle shows.
        string output = Run(dir, ToBattle + ";look;click 恢复;tap;look;click 恢复 2;tap;click 恢复 2;tap;click 出战;click 出战;click 出战;tap;click 队伍;click 队伍;click 队伍;click 开始战斗;tap;click 出战 3;click 开始战斗");
        Assert.Contains("出战: ---", output);
        Assert.Contains("队伍: 林如絮", output);
        Assert.Contains("出战: HP 0.6/1", output);
        Assert.Contains("提示: 总共消耗了2食物 (1食物恢复10体力)", output);
        Assert.Contains("出战: HP 1/1", After(output, "look"));
        Assert.Contains("提示: 总共消耗了1食物 (1食物恢复10体力)", output);
        Assert.Contains("食物: 0", output);
        Assert.Contains("提示: 没有食物了", output);
        Assert.Contains("提示: 最多3人出战", output);
        Assert.Contains("提示: 至少1人出战", output);
        Assert.Contains("我方: [贾道扬]", After(output, "click 开始战斗"));
        Assert.Contains("敌方: [刺客]", After(output, "click 开始战斗"));
    }

    [Fact]
    public void APlayerTurnPlaysCardsAndAWinGoesOnWithTheChapter() {
        string dir = SavedGame(1, team => {
            Strong(team);
            team.GetPack().AddItems("剑", 2);
            team.GetPack().AddItems("闪避镜", 1);
        });
        // The waits sample the speed bar at 4 and then 44 of 100. The first 闪避镜 click only selects
        // the armour and the second equips it; the sword then empties 目标1.
        string output = Run(dir, ToBattle + ";click 开始战斗;look;wait 0.2;look;wait 0.4;click 闪避镜;click 闪避镜;wait 1.6;click 剑;click 目标1;wait 2;toggle 属性点+2;click 否;tap");
        Assert.Contains("我方: Progress_SPD 4/100", After(output, "click 开始战斗"));
        Assert.Contains("我方: Progress_SPD 44/100", After(output, "wait 0.2"));
        Assert.Contains("战斗: 再点一下装上", After(output, "wait 0.4"));
        Assert.Contains("我方: 防具：闪避镜", output);
        Assert.Matches("我方: (4[0-9]{3}/5000|闪避|没击中)", output);
        Assert.Contains("战斗: 剑：用剑攻击，有50%几率暴击", After(output, "click 剑"));
        Assert.Contains("敌方: 0/55", After(output, "click 目标1"));
        Assert.Contains("奖励: 击败了刺客，从下面选择一项奖励吧！", output);
        Assert.Contains("食物: 2", After(output, "toggle 属性点+2"));
        Assert.Contains("提示: 属性点增加了，是否现在升级属性", After(output, "toggle 属性点+2"));
        Assert.Contains("对话: 沿着蜿蜒的山路走，看到前方有个惊慌失措的樵夫", After(output, "click 目标1"));
    }

    [Fact]
    public void ALossOffersTheChapterAgainOrAPaidRetry() {
        string dir = SavedGame(1, team => {
            team.units[0].hp = team.units[0].maxHp = 1;
            team.gold = 10;
        });
        // A 1-hp hero loses, and 10 silver is short of the 20 the retry needs, so only 重玩本回 goes
        // on.
        string output = Run(dir, ToBattle + ";click 开始战斗;wait 8;click 20两再战;click 重玩本回");
        Assert.Contains("提示: 还差得远！", output);
        Assert.Contains("提示: 银两不足", After(output, "click 20两再战"));
        Assert.Contains("对话: 清晨，树林里阳光透过淡淡的雾气，温柔地洒在绿地", After(output, "click 重玩本回"));
    }
}
