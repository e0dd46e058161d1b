/*
 * Drives one side of a turn-based battle: SetTeam loads a Team into up to three BattleUnit slots,
 * keeps one HP pool for the whole group and takes a random item list from the team's pack. Each
 * round, StartRound or StartRoundAI clears the round-end flag, and the hand is refilled from that
 * list. The AI path then equips armor, or plays a named weapon, another weapon or a random card,
 * or makes a plain attack on a random active unit of target. OnUnitTurn pauses this group and
 * target, EndRound broadcasts Round_End, and Reset writes HP back to the team before clearing
 * armor and unit state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleGroupEntity : MonoBehaviour
{
    private Vector3 mStartPos;
    public BattleActionType currActType;

    private float mCD;

    private Team mCurrTeam;
    private int mHp;
    public BattleGroupEntity target;

    public Slider sldHp;
    public BattelController btlCtl;
    public Text textHp;
    public Text textPack;
    public bool isEnemy;
    public bool canRun;
    public ArmorItems currArmor;
    private BattleUnit mCurrUnit;
    public WeaponItems nolWp;
    public int unitCount;
    /// <summary>
    /// Starts true, so IsRoundEnd reports an ended round until StartRound runs.
    /// </summary>
    private bool mRoundEnd = true;

    /// <summary>
    /// 获得到的奖励
    /// </summary>
    private List<string> mRewards = new List<string>();

    public List<BattleUnit> battleUnits = new List<BattleUnit>();

    //通过配置动态生成
    private List<Items> mItemsList = new List<Items>();
    /// <summary>
    /// The hand: items drawn from mItemsList, up to Configs.card_count, from which items are played
    /// or equipped.
    /// </summary>
    private List<Items> mCurrItemList = new List<Items>();

    private void Awake()
    {
        // Plain attack used when the AI plays no item; it is built here and not taken from the
        // pack, so it is never used up.
        nolWp = new WeaponItems();
        nolWp.name = "普攻";
        nolWp.des = "普通攻击";
        mStartPos = transform.position;
        // Requires battleUnits to have at least one entry before Awake runs; SetTeam later moves
        // the current unit.
        mCurrUnit = battleUnits[0];
    }

    public void Clear()
    {
    }

    public List<string> GetRewards()
    {
        return mRewards;
    }

    public int ChangeHp(int val)
    {
        // HP is floored at 0 by Utils.ChangeVal and then capped at the team maximum, so healing
        // past maxHp is lost; calling with 0 only refreshes the slider and text.
        mHp = Utils.ChangeVal(mHp, val);
        if (mHp > mCurrTeam.maxHp)
        {
            mHp = mCurrTeam.maxHp;
        }
        sldHp.maxValue = mCurrTeam.maxHp;
        sldHp.value = mHp;
        textHp.text = Mathf.CeilToInt(mHp) + "/" + mCurrTeam.maxHp;

        //神技  风中蜉蝣判断血值，血值下降则攻防下降
        TJSkill tjSkill = mCurrUnit.GetUnit().GetSkill();
        // addVal is the HP change times the skill percent, rounded, and its negation is passed to
        // ChangeAtk and ChangeDef; with val 0, as in the refresh call from SetTeam, nothing
        // changes.
        if (tjSkill != null && tjSkill.type == TJEnum.ShenFa3)
        {
            int addVal = Mathf.RoundToInt(val * tjSkill.percent);
            GetUnit().ChangeAtk(-addVal);
            GetUnit().ChangeDef(-addVal);
        }

        return mHp;
    }

    public void SetTeam(Team team)
    {
        // Clears the previous battle's hand and the info text, and turns off canRun until a unit's
        // turn begins.
        mCurrItemList.Clear();
        btlCtl.textInfo.text = string.Empty;
        canRun = false;
        mCurrTeam = team;

        //处理神技
        team.UpdateStatus();

        //取得奖励
        mRewards.Clear();

        //全部失能
        for (int i = 0; i < 3; i++)
        {
            // All three slots and their attack buttons are hidden and unbound first, so slots
            // beyond the new team's size stay off.
            Transform atkTr = btlCtl.layoutAtk.GetChild(i);
            atkTr.gameObject.SetActive(false);

            battleUnits[i].gameObject.SetActive(false);
            battleUnits[i].SetUnit(null);
        }

        //激活
        int ct = 0;
        // Selected units fill slots in order from 0, skipping unselected ones, so the number
        // selected must not exceed battleUnits or the layoutAtk children; mCurrUnit ends as the
        // last selected unit.
        for (int i = 0; i < team.units.Count; i++)
        {
            if (team.units[i].isSelect)
            {
                Transform atkTr = btlCtl.layoutAtk.GetChild(ct);
                battleUnits[ct].mGroup = this;
                battleUnits[ct].isEnemy = isEnemy;
                battleUnits[ct].gameObject.SetActive(true);
                battleUnits[ct].SetUnit(team.units[i]);
                battleUnits[ct].btlCtl = btlCtl;
                mCurrUnit = battleUnits[ct];
                atkTr.gameObject.SetActive(true);
                ct++;
            }
        }
        // unitCount bounds the random target index used by the opposing group's AI.
        unitCount = ct;
        mHp = team.hp;
        ChangeHp(0);
        if (isEnemy)
        {
            // Enemy teams run GenItemsFormNames before the pack's random list is generated.
            team.GenItemsFormNames();
        }
        mItemsList = team.GetPack().GenRandomList();
        textPack.text = "背包：" + mItemsList.Count;
    }

    public List<Items> GetItemsList()
    {
        return mItemsList;
    }

    public void OnUnitTurn(BattleUnit u)
    {
        // The given unit becomes the acting unit, and units of both groups are paused until
        // ContinueTeam is called.
        canRun = true;
        mCurrUnit = u;
        PauseTeam();
        target.PauseTeam();
    }

    public BattleUnit GetUnit()
    {
        return mCurrUnit;
    }

    public void EndRound()
    {
        // Sets the action type back to Wait and broadcasts Round_End with no payload.
        currActType = BattleActionType.Wait;
        mRoundEnd = true;
        MessageManager.GetInstance().SendMessage(MessageManager.Type.Round_End, null);
    }

    public bool IsRoundEnd()
    {
        return mRoundEnd;
    }

    public void StartRound()
    {
        // canRun stays false until OnUnitTurn sets it.
        mRoundEnd = false;
        canRun = false;
    }

    private void SetArmorItems(Text amText, Items its)
    {
        // The cast is unchecked; both callers pass only items that passed an is ArmorItems test.
        // Equipping removes the item from the hand and ends the acting unit's round.
        currArmor = (ArmorItems)its;
        amText.text = "防具：" + currArmor.name;
        AudioManager.GetInstance().Play("NextDlg");
        JumpText.Jump(GetUnit().transform, JumpTextColor.Blue, 1, currArmor.name);
        mCurrItemList.Remove(its);
        GetUnit().EndRound();
    }

    public void StartRoundAI(Text amText)
    {
        StartRound();
        ShowItems();
        // Armor comes first unless the acting unit has an AI string, its group has several units
        // and it sits in slot 0; such a lead unit goes straight to its weapon choices.
        if(mCurrUnit.GetUnit().GetAIStr() == null || mCurrUnit.mGroup.unitCount == 1 || mCurrUnit != mCurrUnit.mGroup.battleUnits[0])
        {
            //如果没有装备防具,装备上
            if (currArmor == null)
            {
                // The first armor in the hand is equipped, and the return right after the call
                // stops the foreach from going on over the changed list.
                foreach (Items item in mCurrItemList)
                {
                    if (item is ArmorItems)
                    {
                        SetArmorItems(amText, item);
                        return;
                    }
                }
            }
        }
        
        int wpCount = 0;

        // A unit with an AI string first looks for a weapon whose name equals that string and
        // attacks a random active enemy slot; Random.Range's exclusive upper bound keeps the index
        // below target.unitCount.
        if (mCurrUnit.GetUnit().GetAIStr() != null)
        {
            foreach (Items item in mCurrItemList)
            {
                if (item.name == mCurrUnit.GetUnit().GetAIStr() && item is WeaponItems)
                {
                    mCurrItemList.Remove(item);
                    mCurrUnit.Attack(target.battleUnits[Random.Range(0, target.unitCount)], item);
                    return;
                }
            }
        }

        foreach (Items item in mCurrItemList) {
            if (item is WeaponItems) {

                // The lead AI unit of a multi-unit group plays the first weapon it finds, before
                // the 飞蝗石 rule below is checked.
                if (mCurrUnit.GetUnit().GetAIStr() != null && mCurrUnit.mGroup.unitCount > 1 && mCurrUnit == mCurrUnit.mGroup.battleUnits[0]) {
                    mCurrItemList.Remove(item);
                    mCurrUnit.Attack(target.battleUnits[Random.Range(0, target.unitCount)], item);
                    return;
                }
                //如果敌方没有穿盔甲,那么将飞蝗石剔除
                if (item.name == "飞蝗石" && target.currArmor == null) {
                    continue;
                }
                // Any other weapon is played at once; every play is followed by a return, so at
                // most one item is used per round.
                wpCount++;
                mCurrItemList.Remove(item);
                mCurrUnit.Attack(target.battleUnits[Random.Range(0, target.unitCount)], item);
                return;
            }
        }

        //如果没有找到武器，并且满手牌
        if (wpCount == 0 && mCurrItemList.Count == Configs.card_count) {
            // Reached only when no weapon was played and the hand holds exactly Configs.card_count
            // items; a random card is equipped if it is armor, otherwise used as the attack item.
            Items item = mCurrItemList[Random.Range(0, mCurrItemList.Count)];
            if (item is ArmorItems) {
                //穿盔甲
                SetArmorItems(amText, item);
            }
            else {
                //随机取一件物品攻击
                mCurrItemList.Remove(item);
                mCurrUnit.Attack(target.battleUnits[Random.Range(0, target.unitCount)], item);
            }
            return;
        }

        //没有成功装备或者是已经穿了盔甲 
        mCurrUnit.Attack(target.battleUnits[Random.Range(0, target.unitCount)], nolWp);
    }

    //掉甲
    public void DropArmor()
    {
        // Only this side's label changes: enemies use textAmR and the player textAmL, and only the
        // player side plays a sound and shows a tip.
        currArmor = null;
        if (isEnemy)
        {
            btlCtl.textAmR.text = "防具：无";
        }
        else
        {
            AudioManager.GetInstance().Play("drop_clothing");
            btlCtl.ShowTip("防具被击落", 0.7f);
            btlCtl.textAmL.text = "防具：无";
        }
    }

    private void ShowItems()
    {
        // Takes items from the front of mItemsList until the hand reaches Configs.card_count or
        // the list runs out; e.g. a hand of 3 with card_count 5 draws 2 items, and the pack count
        // is updated after each.
        while (mCurrItemList.Count < Configs.card_count && mItemsList.Count > 0)
        {
            Items tmp = mItemsList[0];
            mItemsList.RemoveAt(0);
            textPack.text = "背包：" + mItemsList.Count;
            mCurrItemList.Add(tmp);
        }
    }

    public List<Items> GetCurrItemList()
    {
        return mCurrItemList;
    }

    public void PauseTeam()
    {
        foreach (BattleUnit unit in battleUnits)
        {
            unit.Pause();
        }
    }

    public void ContinueTeam()
    {
        foreach (BattleUnit unit in battleUnits)
        {
            unit.Continue();
        }
    }

    public Team GetTeam()
    {
        return mCurrTeam;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public bool IsDead()
    {
        // HP is shared by all units in the group, so the whole group is dead once it reaches 0.
        return mHp <= 0;
    }

    public int GetHp()
    {
        return mHp;
    }

    public int GetMaxHp()
    {
        return mCurrTeam.maxHp;
    }

    public void Reset(bool fullHP)
    {
        // When HP is not fully restored, the group HP is written to the team before
        // mCurrTeam.Reset, so damage carries over to the next battle.
        if(!fullHP) 
        {
            //非完全回血,则将当前伤害更新到team里
            mCurrTeam.UpdateHp(GetHp());
        }

        if(isEnemy)
        {
            btlCtl.textAmR.text = "防具：无";
        }
        else
        {
            btlCtl.textAmL.text = "防具：无";
        }
        currArmor = null;
        
        mCurrTeam.Reset(fullHP);
        foreach (BattleUnit bu in battleUnits)
        {
            bu.Reset();
        }
    }
}
