/*
 * Checks battle rules directly against the shared in-process scene. Start sends Action_StartBattle
 * with an enemy team and reads back the controller's battle, where groupL is the player side and
 * groupR the enemy side. Tests then call damage, buffer and attack methods and read group hp,
 * armour and texts, stepping frames with InProcess.Frames where an effect needs updates.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Battle rules, on the battle of the in-process scene.</summary>
public class BattleRuleTests {

    private static BattelController Start(string enemy) {
        GameController gc = InProcess.Controller;
        MessageManager.GetInstance().SendMessage(MessageManager.Type.Action_StartBattle, TeamManager.GetInstance().GetTeam(enemy));
        return gc.actionLayout.btlCtl;
    }

    private static ArmorItems Armor(string name) {
        return (ArmorItems)ItemsManager.GetInstance().GetItems(name);
    }

    [Fact]
    public void ArmourAndDefenceShapeTheDamageTaken() {
        BattelController btl = Start("狼1");
        BattleUnit wolf = btl.groupR.battleUnits[0];
        BattleUnit hero = btl.groupL.battleUnits[0];
        // The wolf group starts at 60 hp, and unarmoured it takes the 10 in full; 抗伤盾 then cuts
        // the 10 to 7.
        Assert.Equal(10, wolf.OnDamage(hero, 10, DamageType.Normal));
        Assert.Equal(50, btl.groupR.GetHp());
        btl.groupR.currArmor = Armor("抗伤盾");
        Assert.Equal(7, wolf.OnDamage(hero, 10, DamageType.Normal));
        btl.groupR.currArmor = Armor("荆棘盾");
        int heroHp = btl.groupL.GetHp();
        Assert.Equal(20, wolf.OnDamage(hero, 20, DamageType.Normal));
        // Thorns hand back 35% (7), cut by the hero's defence 7: 7 * (1 - 7/57) = 6.
        Assert.Equal(heroHp - 6, btl.groupL.GetHp());
        btl.groupR.currArmor = null;
        wolf.GetUnit().def = 50;
        // Defence scales damage by 50/(50+def): with def 50, 10 becomes 5, and a 1-point hit still
        // deals 1.
        Assert.Equal(5, wolf.OnDamage(hero, 10, DamageType.Normal));
        Assert.Equal(1, wolf.OnDamage(hero, 1, DamageType.Normal));
        int wolfHp = btl.groupR.GetHp();
        // WuShang damage of 30 reports 2 yet leaves the group hp unchanged.
        Assert.Equal(2, wolf.OnDamage(hero, 30, DamageType.WuShang));
        Assert.Equal(wolfHp, btl.groupR.GetHp());
    }

    [Fact]
    public void PoisonTicksEachRoundAndAWeakerOneOnlyRenewsTheRounds() {
        BattelController btl = Start("狼1");
        BufferDu du = btl.groupR.battleUnits[0].bufferHandle.du;
        // Poison at 10% takes 6 of 60 per EndRound. The weaker 5% attach keeps that rate and only
        // renews the rounds to 3, so three ticks take 54 down to 36. After that the buffer is over
        // and further rounds do nothing.
        du.AttachUnitRound(0.1f, 2);
        Assert.False(du.IsOver());
        du.EndRound();
        Assert.Equal(54, btl.groupR.GetHp());
        du.AttachUnitRound(0.05f, 3);
        du.EndRound();
        du.EndRound();
        du.EndRound();
        Assert.Equal(36, btl.groupR.GetHp());
        Assert.True(du.IsOver());
        du.EndRound();
        Assert.Equal(36, btl.groupR.GetHp());
    }

    [Fact]
    public void BlindnessLowersAccuracyUntilItsRoundsRunOut() {
        BattelController btl = Start("狼1");
        BattleUnit hero = btl.groupL.battleUnits[0];
        BufferMang mang = hero.bufferHandle.mang;
        // Blindness keeps the strongest value: 45 lowers accuracy from 100 to 55, a weaker 30
        // leaves it, and a stronger 50 gives 50. One EndRound ends that 1-round buffer and
        // restores 100.
        mang.AttachUnitRound(45, 2);
        Assert.Equal(55, hero.GetUnit().GetMz());
        mang.AttachUnitRound(30, 1);
        Assert.Equal(55, hero.GetUnit().GetMz());
        mang.AttachUnitRound(50, 1);
        Assert.Equal(50, hero.GetUnit().GetMz());
        InProcess.Frames(0.02f);
        Assert.Equal(1, hero.bufferPanel.childCount);
        mang.EndRound();
        Assert.Equal(100, hero.GetUnit().GetMz());
    }

    [Fact]
    public void OneTapOnAnArmourCardOnlyPicksItAndASecondPutsItOn() {
        InProcess.Controller.GetPlayerTeam().GetPack().AddItems("闪避镜", 1);
        BattelController btl = Start("狼1");
        btl.groupL.currArmor = null;
        // Steps frames in 0.02 s slices, up to 500 of them, until layoutAtk is active, so the item
        // cards are read only once they are shown.
        for (int i = 0; i < 500 && !btl.layoutAtk.gameObject.activeSelf; i++) {
            InProcess.Frames(0.02f);
        }
        Transform card = null;
        for (int i = 0; i < btl.layoutItemsTr.childCount; i++) {
            // Keeps the last card whose label names an ArmorItems.
            if (ItemsManager.GetInstance().GetItems(btl.layoutItemsTr.GetChild(i).GetComponentInChildren<Text>().text) is ArmorItems) {
                card = btl.layoutItemsTr.GetChild(i);
            }
        }
        card.GetComponent<Button>().onClick.Invoke();
        Assert.Null(btl.groupL.currArmor);
        card.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(card.GetComponentInChildren<Text>().text, btl.groupL.currArmor.name);
    }

    [Fact]
    public void TheEnemyPutsOnArmourBeforeItAttacks() {
        BattelController btl = Start("三混混");
        // Calling StartRoundAI directly shows the enemy equipping 闪避镜 and setting its action to
        // Wait in the same call.
        btl.groupR.StartRoundAI(btl.textAmR);
        Assert.Equal("闪避镜", btl.groupR.currArmor.name);
        Assert.Equal("防具：闪避镜", btl.textAmR.text);
        Assert.Equal(BattleActionType.Wait, btl.groupR.GetUnit().currActType);
    }

    [Fact]
    public void AKnifeHitsTheWholeGroupTheOthersAtItsPercent() {
        BattelController btl = Start("小地主");
        BattleUnit hero = btl.groupL.battleUnits[0];
        hero.Attack(btl.groupR.battleUnits[0], ItemsManager.GetInstance().GetItems("刀"));
        InProcess.Frames(1);
        // 小混混 (def 3) takes 7 * 50/53 = 6; 小地主 (def 0) and 小混混 take (int)(7 * 0.7) = 4, cut to 4 and 3.
        Assert.Equal(95 - 13, btl.groupR.GetHp());
        // After a second of frames the attack is done and the hero is back to Wait.
        Assert.Equal(BattleActionType.Wait, hero.currActType);
    }
}
