/*
 * Fist attack: it charges with ChongJi, and on a hit that deals positive damage it rolls the
 * weapon's obbs percent chance to attach the yun buffer with this skill's lv.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 拳
/// </summary>
public class QuanSkill : Skill
{
    public QuanSkill(BattleUnit u) : base(u)
    {
    }

    protected override void OnUpdate()
    {
        ChongJi();
    }

    protected override int OnDamage()
    {
        int val = mTarget.OnDamage(mSpeller, mSpeller.GetUnit().GetAtk(), DamageType.Normal);
        if (val > 0)
        {
            AudioManager.GetInstance().Play("atk_quan");
            ShowTx(mTarget, "TX_Quan");
            if (mSpeller.GetWeapon().obbs > UnityEngine.Random.Range(0, 100))
            {
                mTarget.bufferHandle.yun.AttachUnitTime(lv);
            }
        }
        return val;
    }
}
