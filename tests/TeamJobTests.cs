/*
 * Opens the top bar's pack, unit and chapter panels from saved games. It checks moving items up to
 * the battle cap of 10, and spending points on stats. It also checks that finishing chapter 7
 * saves a game a second Run in the same directory continues.
 */
using Xunit;
using static PlayerRun;

/// <summary>The top bar's pack, units and chapters.</summary>
public class TeamJobTests {

    [Fact]
    public void ThePackMovesItemsUpToTheBattleCap() {
        string dir = SavedGame(9, team => {
            team.GetPack().AddItems("剑", 10);
            team.GetPack().AddItems("护腕", 2);
        });
        // << is refused into the full pack; >> moves one sword to the store, and << 1 then brings
        // 护腕 in.
        string output = Run(dir, "tap;click 背包;click <<;tap;click >>;click << 1");
        Assert.Contains("背包: 出战背包 10/10", After(output, "click 背包"));
        Assert.Contains("仓库: [护腕]", After(output, "click 背包"));
        Assert.Contains("提示: 出战背包已满", After(output, "click <<"));
        string moved = After(output, "click >>");
        Assert.Contains("出战背包: 9", moved);
        Assert.Contains("背包: 出战背包 9/10", moved);
        Assert.Contains("仓库: [剑]", moved);
        string back = After(output, "click << 1");
        Assert.Contains("背包: 出战背包 10/10", back);
        Assert.Contains("出战背包: [护腕]", back);
    }

    [Fact]
    public void PointsRaiseAUnitsStats() {
        // After the raises the asserts expect 攻击 14, 速度 41 and 食物 1, with 属性点不足 once points run
        // out.
        string output = Run(SavedGame(9, team => { team.food = 3; team.AddUnit(UnitManager.GetInstance().GetUnit("杨越")); }),
            "tap;click 人物;look;click ItemUnitInfo 2;click 攻击+;click 攻击+;tap;click 速度+;click 体力+");
        Assert.Contains("人物: ---", output);
        Assert.Contains("人物: 技能：无", output);
        Assert.Contains("人物: [ItemUnitInfo]", After(output, "look"));
        Assert.Contains("人物: 杨越", After(output, "click ItemUnitInfo 2"));
        Assert.Contains("人物: 攻击 14", output);
        Assert.Contains("食物: 1", output);
        Assert.Contains("提示: 属性点不足", After(output, "click 攻击+"));
        Assert.Contains("人物: 速度 41", After(output, "click 速度+"));
        Assert.Contains("提示: 属性点不足", After(output, "click 体力+"));
    }

    [Fact]
    public void AChaptersLastLineSavesAndTheNextStartGoesOnFromIt() {
        string dir = SavedGame(7, team => team.gold = 123);
        // The taps and toggles run chapter 7 to its last line, which grants 属性点+10 and reaches
        // 第八回.
        string output = Run(dir, PlayerRun.Taps(40) + ";toggle 技能二;" + Taps(12) + ";toggle 剑×2;toggle 刀×1;" + Taps(100));
        Assert.Contains("提示: 属性点+10", output);
        Assert.Contains("提示: 第八回", output);
        // Reusing dir starts from the PlayerPrefs the first Run left: chapter 8, 123 silver, the
        // sword and the chosen skill.
        string again = Run(dir, "tap;click 背包;click 关闭;click 人物;click 关闭;click 章节;click 第1回");
        Assert.Contains("提示: 第八回", again);
        Assert.Contains("银两: 123", again);
        Assert.Contains("食物: 10", again);
        Assert.Contains("出战背包: [剑]", After(again, "click 背包"));
        Assert.Contains("人物: 技能：若使用剑攻击，有60%几率攻击全体敌人；若使用剑造成暴击伤害，攻击+1", After(again, "click 人物"));
        Assert.Contains("章节: [第1回 （重新开始）]", After(again, "click 章节"));
        Assert.Contains("章节: [第8回]", After(again, "click 章节"));
        // 第1回 restarts chapter 1 with the starting 100 silver.
        Assert.Contains("提示: 第一回", After(again, "click 第1回"));
        Assert.Contains("银两: 100", After(again, "click 第1回"));
    }
}
