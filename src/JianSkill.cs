/*
 * Sword charge attack. JianFa2's obbs is the percent chance to hit every unit in the target's
 * group instead of only the target. Each hit rolls the weapon's obbs for a critical at double
 * attack. A critical that lands raises the speller's attack by JianFa2's value. JianFa1's
 * bd_count, loaded from its count at the start, allows extra attacks on return until it runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class JianSkill : Skill
{

    private int jf1Count;

    public JianSkill(BattleUnit u) : base(u) { }

    protected override void OnUpdate() {
        ChongJi();
    }

    protected override int OnDamage() {
        int real = 0;
        //先判断范围暴击
        if (GetTJSk(TJEnum.JianFa2).obbs > UnityEngine.Random.Range(0, 100)) {
            List<BattleUnit> list = mTarget.GetGroup().battleUnits;
            foreach (BattleUnit u in list) {
                // Units are hit in turn, and real keeps only the last unit's result.
                real = DamageUnit(u);
            }
            return real;
        }
        //在判断暴击
        real = DamageUnit(mTarget);
       
        return real;
    }

    private int DamageUnit(BattleUnit u) {
        int real = 0;
        if (u.GetUnit() != null) {
            if (mSpeller.GetWeapon().obbs > UnityEngine.Random.Range(0, 100)) {
                real = u.OnDamage(mSpeller, mSpeller.GetUnit().GetAtk() * 2, DamageType.BaoJi);
                if (real > 0) {
                    //成功才可以触发
                    mSpeller.ChangeAtk(GetTJSk(TJEnum.JianFa2).value);
                }
            } else {
                // A normal hit clears the remaining repeats, as does any hit that deals nothing
                // below, so only landed criticals chain.
                real = u.OnDamage(mSpeller, mSpeller.GetUnit().GetAtk(), DamageType.Normal);
                GetTJSk(TJEnum.JianFa1).bd_count = 0;
            }
            if (real > 0) {
                AudioManager.GetInstance().Play("atk_jian");
                ShowTx(u, "TX_Jian");
            }
            else {
                GetTJSk(TJEnum.JianFa1).bd_count = 0;
            }
        }
        return real;
    }

    protected override void OnBack() {
        // Each remaining repeat sets the action back to Attack instead of ending the round; for
        // example, count 2 allows two such returns before EndRound.
        if (GetTJSk(TJEnum.JianFa1).bd_count > 0) {
            GetTJSk(TJEnum.JianFa1).bd_count--;
            mSpeller.currActType = BattleActionType.Attack;
        } else {
            mSpeller.EndRound();
        }
    }

    protected override void OnStart() {
        // The repeat budget is reloaded from JianFa1's count at the start of each use.
        GetTJSk(TJEnum.JianFa1).bd_count = GetTJSk(TJEnum.JianFa1).count;
    }
}
