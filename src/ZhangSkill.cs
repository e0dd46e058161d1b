/*
 * Palm attack: it charges with ChongJi, and on a positive hit it heals the attacker's group by a
 * weapon-set share of the damage. With ZhangFa1 it also drains target stats into the attacker's
 * attack.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 掌
/// </summary>
public class ZhangSkill : Skill
{
    public ZhangSkill(BattleUnit u) : base(u)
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
            ShowTx(mTarget, "TX_Zhang");
            // The heal is the damage times the weapon percent, truncated. For example, 40 damage
            // at 0.25 heals 10 and shows 10 in green.
            mSpeller.GetGroup().ChangeHp((int)(val*mSpeller.GetWeapon().percent));
            JumpText.Jump(mSpeller.transform, JumpTextColor.Green, 1 , ((int)(val * mSpeller.GetWeapon().percent)).ToString());
            if (mCurrTJSk!=null&& 
                mCurrTJSk.type == TJEnum.ZhangFa1)
            {
                int drain = GetTJSk(TJEnum.ZhangFa1).value;
                int def=0; //防御
                // Each stat is lowered only while it is above its floor: defense 0, attack 5,
                // speed 10. The check comes before the reduction, so a stat already at its floor
                // is skipped and adds nothing.
                if (mTarget.GetUnit().GetDef() > 0)
                {
                    mTarget.ChangeDef(-drain);
                    def += drain;
                }
                int atk = 0; //攻击
                if (mTarget.GetUnit().GetAtk() > 5)
                {
                    mTarget.ChangeAtk(-drain);
                    atk += drain;
                }
                int spd = 0; //速度
                if (mTarget.GetUnit().GetSpd() > 10)
                {
                    mTarget.ChangeSpd(-drain);
                    spd += drain;
                }
                // The speller gains only what was actually drained, up to three times the drain.
                mSpeller.ChangeAtk(def+atk+spd);
            }
        }
        return val;
    }
}
