/*
 * Party data saved with the game: name, gold, food, units and a Pack. hp and maxHp are totals over
 * the selected units. UpdateStatus fills them, and UpdateHp then uses them to spread a new total
 * across those units. Changes to gold and food are floored at zero and broadcast.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class Team
{
    public string name;
    public int food;
    public Pack pack;
    public int hp;
    public int maxHp;
    public int gold = 100;

    public List<Unit> units = new List<Unit>();
    /// <summary>
    /// Private item strings in name|count form, filled by SetItems; TeamManager sets them for enemy
    /// teams.
    /// </summary>
    private List<string> mItemsStrs = new List<string>();

    public Team() {
        pack = new Pack();
    }


    public Team SetItems(params string[] strs) {
        foreach (string str in strs) {
            mItemsStrs.Add(str);
        }
        return this;
    }

    public Unit FindUnit(string name) {
        foreach (Unit unit in units) {
            if (name == unit.name) {
                return unit;
            }
        }
        return null;
    }

    public List<string> GetItemsStrs() {
        return mItemsStrs;
    }

    /// <summary>
    /// Splits on '|', not the '_' that Pack uses, and adds straight into the battle list, so the
    /// pack's battle count stays as it was.
    /// </summary>
    public void GenItemsFormNames() {
        foreach (string str in mItemsStrs) {
            string[] strs = str.Split('|');
            Items items = ItemsManager.GetInstance().GetItems(strs[0]);
            items.count = int.Parse(strs[1]);
            pack.GetBattleItemsList().Add(items);
        }
    }

    public Pack GetPack() {
        return pack;
    }

    public void AddUnit(Unit u) {
        units.Add(u);
    }

    //更新状态
    public void UpdateStatus() {
        // Only selected units count toward the totals.
        hp = 0;
        maxHp = 0;
        foreach (Unit u in units) {
            if (u.isSelect) {
                hp += u.hp;
                maxHp += u.maxHp;
            }
        }
    }



    //尽量平均消耗
    public void UpdateHp(int hp) {
        // Health is scaled by the same ratio for each unit. With hp 60 of a current total of 120, a
        // unit at 50 drops to 25. Needs UpdateStatus first so the current total is set.
        float per = (float)hp / this.hp;
        foreach (Unit u in units) {
            if (u.isSelect) {
                u.hp = (int)(u.hp * per);
            }
        }
    }

    public void Clear() {
        units.Clear();
    }

    public void Reset(bool fullHP) {
        // A team built with item strings has its battle items cleared; only selected units are
        // reset.
        if (mItemsStrs.Count > 0) {
            pack.GetBattleItemsList().Clear();
        }
        foreach (Unit unit in units) {
            if (unit.isSelect) {
                unit.Reset(fullHP);
            }
        }
    }

    public int ChangeGold(int val) {
        // The result is floored at 0 before it is broadcast and returned.
        gold = Utils.ChangeVal(gold, val);
        if (gold < 0) {
            gold = 0;
        }
        MessageManager.GetInstance().SendMessage(MessageManager.Type.Status_Gold, gold);
        return gold;
    }

    public int ChangeFood(int val) {
        food = Utils.ChangeVal(food, val);
        if (food < 0) {
            food = 0;
        }
        MessageManager.GetInstance().SendMessage(MessageManager.Type.Status_Food, food);
        return food;
    }

    public void Save() {
        pack.Save();
    }

}
