/*
 * Spear attack. OnUpdate drives the shared ChongJi charge-and-return movement, and OnDamage may
 * spread the hit to the target's whole group. OnStart and OnBack use QiangFa1's bd_count to grant
 * one extra charge after a real-damage hit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

///<summary>
/// 枪 
///</summary>
public class QiangSkill : Skill
{
    private int jf1Count;
    public QiangSkill(BattleUnit u) : base(u)
    {
    }
    protected override void OnUpdate()
    {
        ChongJi();
    }
    protected override int OnDamage()
    {
        int val = 0;
        // GetTJSk returns a zeroed placeholder unless QiangFa2 is the current special, so the
        // spread happens only with it: 75 of the 100 values from Range(0,100). The value returned
        // is the one from the last unit hit.
        if (GetTJSk(TJEnum.QiangFa2).obbs > UnityEngine.Random.Range(0, 100))
        {
            List<BattleUnit> units = mTarget.GetGroup().battleUnits;
            foreach (var item in units)
            {
                val = DamageUnit(item);
            }
            return val;
        }
        val = DamageUnit(mTarget);
        return val;
    }
    private int DamageUnit(BattleUnit u)
    {
        int val = 0;
        DamageType damageType = DamageType.Normal;
        // Weapon obbs is the percent chance of real damage, which removes QiangFa1.value defense
        // and QiangFa2.value action. Only the current special yields non-zero values, so at most
        // one of the two reductions applies.
        if (mSpeller.GetWeapon().obbs > UnityEngine.Random.Range(0, 100))
        {
            damageType = DamageType.Real;
            u.ChangeDef(-GetTJSk(TJEnum.QiangFa1).value);
            u.ChangeAct(-GetTJSk(TJEnum.QiangFa2).value);
        }
        else
        {
            u.ChangeDef(-GetTJSk(TJEnum.QiangFa1).value2);
            // A normal hit zeroes the extra-charge counter, so OnBack ends the round.
            GetTJSk(TJEnum.QiangFa1).bd_count = 0;
        }
        val = u.OnDamage(mSpeller, mSpeller.GetUnit().GetAtk(), damageType);
        if (val > 0)
        {
            AudioManager.GetInstance().Play("atk_qiang");
            ShowTx(u, "TX_Qiang");
        }
        else
        {
            GetTJSk(TJEnum.QiangFa1).bd_count = 0;
        }
        return val;
    }
    protected override  void OnBack()
    {
        if (GetTJSk(TJEnum.QiangFa1).bd_count > 0)
        {
            GetTJSk(TJEnum.QiangFa1).bd_count--;
            mSpeller.currActType = BattleActionType.Attack;
        }
        else
            mSpeller.EndRound();
    }
    protected override void OnStart()
    {
        GetTJSk(TJEnum.QiangFa1).bd_count = GetTJSk(TJEnum.QiangFa1).count;
    }
}
