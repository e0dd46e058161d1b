/*
 * Charge attack that hits every occupied unit in the target's group. The chosen target takes the
 * speller's full attack and the others take the weapon's percent of it. The speller's round ends
 * on return.
 */
using System.Collections.Generic;
using UnityEngine;

public class DaoSkill : Skill
{

    public DaoSkill(BattleUnit u) : base(u) { }

    protected override void OnUpdate() {
        ChongJi();
    }

    protected override int OnDamage() {
        int real = 0;
        DamageType type = DamageType.Normal;
        List<BattleUnit> list = mTarget.GetGroup().battleUnits;
       
        foreach (BattleUnit u in list) {
            if (u.GetUnit() != null) {
                // For example, attack 20 with percent 0.5 gives the target 20 and each other unit
                // 10; real keeps only the last unit's result.
                real = u.OnDamage(mSpeller, (int)(mSpeller.GetUnit().GetAtk() * (u == mTarget ? 1 : mSpeller.GetWeapon().percent)), type);
                if (real > 0) {
                    AudioManager.GetInstance().Play("atk_dao");
                    ShowTx(u, "TX_Dao");
                }

            }
        }
        return real;
    }

    protected override void OnBack() {
        mSpeller.EndRound();
    }

    protected override void OnStart() {
    }
}
