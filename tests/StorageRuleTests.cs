/*
 * Tests StorageManager saving and loading on the in-process scene. NewStart nulls its static
 * mManager by reflection, so the next GetInstance starts over from PlayerPrefs.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class StorageRuleTests {

    private static void NewStart() {
        // Dropping the singleton discards in-memory state, so later asserts see only what Save or
        // Save2 wrote.
        typeof(StorageManager).GetField("mManager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    [Fact]
    public void ASavedTeamIsReadBackInANewStart() {
        GameController gc = InProcess.Controller;
        NewStart();
        StorageManager storage = StorageManager.GetInstance();
        Team team = storage.ReGetTeam(3);
        Assert.Equal("尚武堂", team.name);
        Unit joined = UnitManager.GetInstance().GetUnit("林如絮");
        joined.atk += 4;
        team.AddUnit(joined);
        team.ChangeGold(-30);
        team.ChangeFood(6);
        team.GetPack().AddItems("刀", 2);
        team.GetPack().AddItems("抗伤盾", Configs.pack_count);
        storage.Save2();

        NewStart();
        Team loaded = StorageManager.GetInstance().GetTeam();
        Assert.NotSame(team, loaded);
        Assert.Equal(3, StorageManager.GetInstance().currentChapter);
        Assert.Equal(70, loaded.gold);
        Assert.Equal(6, loaded.food);
        Assert.Equal(new[] { "---", "林如絮" }, loaded.units.ConvertAll(u => u.name));
        // The extra 4 attack survives saving: 10 plus 4 gives 14.
        Assert.Equal(14, loaded.units[1].atk);
        Assert.Equal(TJEnum.ShenFa1, loaded.units[1].GetSkill().type);
        Assert.True(loaded.units[0].isSelect);
        Assert.Equal(Configs.pack_count, loaded.GetPack().GetBtlCount());
        Assert.Equal(2, loaded.GetPack().CountItems("刀"));
        // The 2 刀 leave room for pack_count - 2 抗伤盾, so 2 抗伤盾 spill into the store.
        Assert.Equal(2, loaded.GetPack().GetCunKuItemsList()[0].count);
        Assert.Equal("70", gc.textGold.text);
    }

    [Fact]
    public void SavingAChapterOpensTheNextOneAndKeepsTheHighestReached() {
        InProcess.Controller.ToString();
        NewStart();
        StorageManager storage = StorageManager.GetInstance();
        storage.ReGetTeam(5).ChangeGold(7);
        storage.Save();
        // Saving chapter 5 records 6 as current and at least 6 as highest. Saving chapter 2 then
        // sets current to 3 without lowering the highest.
        Assert.Equal(6, PlayerPrefs.GetInt("CurrentChapter"));
        Assert.True(PlayerPrefs.GetInt("allChapter") >= 6);
        storage.ReGetTeam(2);
        storage.Save();
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentChapter"));
        Assert.True(PlayerPrefs.GetInt("allChapter") >= 6);
        // Chapter 6 reads back 107 (100 + 7), while chapter 4 gives the starting 100.
        Assert.Equal(107, storage.ReGetTeam(6).gold);
        Assert.Equal(100, storage.ReGetTeam(4).gold);
    }
}
