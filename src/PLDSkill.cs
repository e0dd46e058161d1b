/// <summary>
/// Thrown-bomb skill: it deals the weapon's fixed value as Real damage, whatever the speller's
/// attack is.
/// </summary>
public class PLDSkill : Skill
{

    public PLDSkill(BattleUnit u) : base(u) { }

    protected override void OnStart() {
        CreateThrow("霹雳弹", UnityEngine.Color.clear);
    }

    protected override int OnDamage() {
        AudioManager.GetInstance().Play("firebomb");
        return mTarget.OnDamage(mSpeller, mSpeller.GetWeapon().value, DamageType.Real);
    }

    protected override void OnUpdate() {
        Throw();
    }
}
