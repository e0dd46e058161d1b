/*
 * Checks Pack's split between a battle pack capped at Configs.pack_count and a store. It covers
 * overflow on add, single-item moves between them, the name_count string lists of Save and load,
 * and finding and using items by count.
 */
using Xunit;

public class PackRuleTests {

    [Fact]
    public void WhatTheBattlePackCannotHoldSpillsIntoTheStore() {
        Pack pack = new Pack();
        pack.AddItems("剑", Configs.pack_count - 2);
        // With pack_count - 2 swords held, adding 5 fills the battle pack and the 3 left go to the
        // store. The returned Items is the battle row.
        Items returned = pack.AddItems(ItemsManager.GetInstance().GetItems("剑"), 5);
        Assert.Equal(Configs.pack_count, pack.GetBtlCount());
        Assert.Equal(Configs.pack_count, pack.CountItems("剑"));
        Assert.Equal(3, Assert.Single(pack.GetCunKuItemsList()).count);
        Assert.Same(pack.GetBattleItemsList()[0], returned);
        // Once the battle pack is full, a new kind goes straight to the store.
        pack.AddItems("护腕", 2);
        Assert.Equal(2, pack.GetCunKuItemsList().Find(i => i.name == "护腕").count);
        Assert.Equal(Configs.pack_count, pack.GetBtlCount());
    }

    [Fact]
    public void MovingOneItemStacksOrStartsARowAndDropsAnEmptiedOne() {
        Pack pack = new Pack();
        pack.AddItems("剑", 1);
        Items sword = pack.GetBattleItemsList()[0];
        // The first move starts a store row and drops the emptied battle row.
        Items stored = pack.ToCunKu(sword);
        Assert.Empty(pack.GetBattleItemsList());
        Assert.Equal(0, pack.GetBtlCount());
        Assert.Equal(1, stored.count);
        pack.AddItems("剑", 1);
        // A second move stacks onto that row and returns null.
        Assert.Null(pack.ToCunKu(pack.GetBattleItemsList()[0]));
        Assert.Equal(2, stored.count);
        Items back = pack.ToBattle(stored);
        Assert.Equal(1, back.count);
        Assert.Equal(1, stored.count);
        Assert.Equal(1, pack.GetBtlCount());
    }

    [Fact]
    public void ASavedPackLoadsBackWithItsBattleCount() {
        Pack pack = new Pack();
        pack.AddItems("剑", Configs.pack_count + 2);
        pack.AddItems("闪避镜", 1);
        pack.Save();
        // The battle list holds only pack_count swords; the 2 extra sit in the store ahead of the
        // armour.
        Assert.Equal(new[] { "剑_" + Configs.pack_count }, pack.battleItemsStrs);
        Assert.Equal(new[] { "剑_2", "闪避镜_1" }, pack.cunkuItemsStrs);
        Pack loaded = new Pack();
        loaded.battleItemsStrs = pack.battleItemsStrs;
        loaded.cunkuItemsStrs = pack.cunkuItemsStrs;
        loaded.load();
        Assert.Equal(Configs.pack_count, loaded.GetBtlCount());
        Assert.Equal("闪避镜", loaded.GetCunKuItemsList()[1].name);
        // Loaded rows come back as their item type, here ArmorItems.
        Assert.IsType<ArmorItems>(loaded.GetCunKuItemsList()[1]);
    }

    [Fact]
    public void BranchesAreSoldOnlyWhenEnoughAreHeld() {
        Pack pack = new Pack();
        pack.AddItems("ShuZhi", 3);
        Assert.Null(pack.FindItems("ShuZhi", 4));
        Assert.NotNull(pack.FindItems("ShuZhi", 3));
        pack.UseItems("ShuZhi", 3);
        Assert.Equal(0, pack.CountItems("ShuZhi"));
        Assert.Equal(0, pack.GetBtlCount());
        Assert.Empty(pack.GetBattleItemsList());
    }
}
