/*
 * Keeps two item lists: a battle pack capped at Configs.pack_count items in total, and an uncapped
 * storage list. Save writes both lists as name_count strings and load rebuilds them. mBtlCount
 * tracks the battle total, and changes made through this class go through ChangeCount, which
 * broadcasts the new total. Adding, moving and using items also send pack messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pack
{
    /// <summary>
    /// Sum of item counts in the battle list, not the number of entries.
    /// </summary>
    int mBtlCount;
    Hashtable mTable = new Hashtable();
    List<Items> mCunKuItemsList = new List<Items>();
    List<Items> mBattleItemsList = new List<Items>();
    
    //战斗背包数组
    public List<string> battleItemsStrs = new List<string>();
    //仓库背包数组
    public List<string> cunkuItemsStrs = new List<string>();

    public Pack() {
    }

    /// <summary>
    /// Each string is split on '_' into a name and a count, and battle counts are summed into
    /// mBtlCount. The final ChangeCount(0) only broadcasts that total.
    /// </summary>
    public void load() {
        mBtlCount = 0;
        foreach (string str in battleItemsStrs) {
            string[] strs = str.Split('_');
            Items items = ItemsManager.GetInstance().GetItems(strs[0]);
            items.count = int.Parse(strs[1]);
            mBtlCount += items.count;
            mBattleItemsList.Add(items);
        }
        foreach (string str in cunkuItemsStrs) {
            string[] strs = str.Split('_');
            Items items = ItemsManager.GetInstance().GetItems(strs[0]);
            items.count = int.Parse(strs[1]);
            mCunKuItemsList.Add(items);
        }
        ChangeCount(0);
    }

    public Items AddItems(string name, int count) {

        Items items = ItemsManager.GetInstance().GetItems(name);
        AddItems(items, count);
        return items;
    }

    /// <summary>
    /// 添加道具
    /// </summary>
    public Items AddItems(Items items, int count = 1) {
        //背包类型
        int cunKuCount = 0;
        int battleCount = 0;
        // Splits count between the two packs by the free battle space; for example, cap 10 with 7
        // held and count 5 puts 3 in battle and 2 in storage.
        if (mBtlCount >= Configs.pack_count) {
            //战斗背包放满
            cunKuCount = count;
        } else if (Configs.pack_count - mBtlCount < count) {
            //战斗放不下了
            battleCount = Configs.pack_count - mBtlCount;
            cunKuCount = count - battleCount;
        } else {
            battleCount = count;
        }


        Items battleItems = null;
        if (battleCount > 0) {
            foreach (Items item in mBattleItemsList) {
                if (item.name == items.name) {
                    //叠加
                    item.count += battleCount;
                    MessageManager.GetInstance().SendMessage(MessageManager.Type.Pack_AddItems, null);
                    battleItems = item;
                    break;
                }
            }
            // With no battle stack of that name, the passed object itself joins the list with its
            // count overwritten.
            if (battleItems == null) {
                items.count = battleCount;
                battleItems = items;
                mBattleItemsList.Add(items);
                MessageManager.GetInstance().SendMessage(MessageManager.Type.Pack_AddItems, null);
            }
            ChangeCount(battleCount);
        }

        Items cunkuItems = null;
        if (cunKuCount > 0) {
            foreach (Items item in mCunKuItemsList) {
                if (item.name == items.name) {
                    //叠加
                    item.count += cunKuCount;
                    MessageManager.GetInstance().SendMessage(MessageManager.Type.Pack_AddItems, null);
                    cunkuItems = item;
                    break;
                }
            }
            if (cunkuItems == null) {
                // Part already went into the battle list as the passed object, so another object
                // is fetched by name for the storage entry instead of reusing it.
                if (battleCount > 0) {
                    items = ItemsManager.GetInstance().GetItems(items.name);
                }
                items.count = cunKuCount;
                cunkuItems = items;
                mCunKuItemsList.Add(items);
                MessageManager.GetInstance().SendMessage(MessageManager.Type.Pack_AddItems, null);
            }
        }
        // Returns the battle stack when any amount went there, otherwise the storage stack.
        return battleItems == null ? cunkuItems : battleItems;
    }

    void ChangeCount(int count) {
        mBtlCount += count;
        MessageManager.GetInstance().SendMessage(MessageManager.Type.Pack_CountChange, mBtlCount);
    }

    /// <summary>
    /// 获取战斗背包数量
    /// </summary>
    public int GetBtlCount() {
        return mBtlCount;
    }

    /// <summary>
    /// 战斗包加入背包
    /// </summary>
    public Items ToBattle(Items items) {
        //从仓库拿物品到战斗背包
        items.count--;
        ChangeCount(1);
        if (items.count == 0) {
            mCunKuItemsList.Remove(items);
        }
        foreach (Items item in mBattleItemsList) {
            if (item.name == items.name) {
                item.count++;
                return null;
            }
        }

        items = ItemsManager.GetInstance().GetItems(items.name);
        items.count = 1;
        mBattleItemsList.Add(items);
        return items;
    }

    /// <summary>
    /// 战斗背包放回仓库
    /// </summary>
    public Items ToCunKu(Items items) {
        //从战斗背包拿物品到仓库
        items.count--;
        ChangeCount(-1);
        if (items.count == 0) {
            mBattleItemsList.Remove(items);
        }
        foreach (Items item in mCunKuItemsList) {
            if (item.name == items.name) {
                item.count++;
                return null;
            }
        }

        items = ItemsManager.GetInstance().GetItems(items.name);
        items.count = 1;
        mCunKuItemsList.Add(items);
        return items;
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    public Items UseItems(string name) {
        return UseItems(name, 1);
    }

    /// <summary>
    /// Takes from the first battle stack with that name and removes the stack at zero or below. The
    /// loop breaks right after Remove so the list is not enumerated after it changed. Returns null
    /// when no such stack is held.
    /// </summary>
    public Items UseItems(string name, int count) {
        Items items = null;
        foreach (Items item in mBattleItemsList) {
            if (item.name == name) {
                item.count -= count;
                ChangeCount(-count);
                items = item;
                if (item.count <= 0) {
                    mBattleItemsList.Remove(item);
                }
                MessageManager.GetInstance().SendMessage(MessageManager.Type.Pack_UseItems, null);
                break;
            }
        }

        return items;
    }

    //获取某个道具的数量
    public int CountItems(string name) {
        foreach (Items item in mBattleItemsList) {
            if (item.name == name) {
                return item.count;
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取道具
    /// </summary>
    public Items FindItems(string name, int count) {
        foreach (Items item in mBattleItemsList) {
            if (item.name == name && item.count >= count) {
                return item;
            }
        }
        return null;
    }



    /// <summary>
    /// Returns the live list; code that adds to it directly, as Team.GenItemsFormNames does, leaves
    /// mBtlCount unchanged.
    /// </summary>
    public List<Items> GetBattleItemsList() {
        return mBattleItemsList;
    }

    public List<Items> GetCunKuItemsList() {
        return mCunKuItemsList;
    }

    /// <summary>
    /// 产生随机列表
    /// </summary>
    public List<Items> GenRandomList() {
        List<Items> list = new List<Items>();
        foreach (Items items in mBattleItemsList) {
            for (int i = 0; i < items.count; i++) {
                list.Add(items);
            }
        }
        for (int i = 0; i < list.Count / 2; i++) {
            Items items = list[i];
            int index = UnityEngine.Random.Range(0, list.Count);
            list[i] = list[index];
            list[index] = items;
        }
        return list;
    }

    /// <summary>
    /// 存储
    /// </summary>
    public void Save() {
        // The string lists are cleared first, so they hold only the current contents in the
        // name_count form that load reads.
        battleItemsStrs.Clear();
        cunkuItemsStrs.Clear();
        foreach (Items items in mBattleItemsList) {
            battleItemsStrs.Add(items.name + "_" + items.count);
        }
        foreach (Items items in mCunKuItemsList) {
            cunkuItemsStrs.Add(items.name + "_" + items.count);
        }
    }
}
