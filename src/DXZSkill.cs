/// <summary>
/// Thrown-needle skill: it launches a projectile and deals no direct damage on hit, instead
/// poisoning the target with the weapon's percent and round count.
/// </summary>
public class DXZSkill : Skill
{

    public DXZSkill(BattleUnit u) : base(u) { }

    protected override void OnStart() {
        CreateThrow("毒袖针", new UnityEngine.Color(1f / 255 * 1, 1f / 255 * 169, 1f / 255 * 74));
    }

    protected override int OnDamage() {
        AudioManager.GetInstance().Play("atk_fen");
        //放毒
        mTarget.bufferHandle.du.AttachUnitRound(mSpeller.GetWeapon().percent, mSpeller.GetWeapon().round);
        return 0;
    }

    protected override void OnUpdate() {
        Throw();
    }
}
