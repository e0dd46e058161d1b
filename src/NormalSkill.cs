/// <summary>
/// Plain charge attack: it damages the target once at the speller's attack and plays a sound only
/// when the dealt damage is positive.
/// </summary>
public class NormalSkill : Skill
{

    public NormalSkill(BattleUnit u) : base(u) { }

    protected override void OnUpdate() {
        ChongJi();
    }

    protected override int OnDamage() {
        int real = mTarget.OnDamage(mSpeller, mSpeller.GetUnit().GetAtk(), DamageType.Normal);
        if (real > 0) {
            AudioManager.GetInstance().Play("atk_pugong");
        }
        return real;
    }


}
