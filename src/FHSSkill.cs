/*
 * Thrown-stone skill that deals no damage. When the target's group wears armor, the weapon's obbs
 * is the percent chance to knock it off; obbs 30 means rolls 0 to 29 succeed.
 */
using System;
using UnityEngine;

public class FHSSkill : Skill
{

    public FHSSkill(BattleUnit u) : base(u) { }

    protected override void OnStart() {
        CreateThrow("飞蝗石", Color.gray);
    }

    protected override int OnDamage() {
        if (mTarget.mGroup.currArmor != null && mSpeller.GetWeapon().obbs > UnityEngine.Random.Range(0,100)) {
            JumpText.Jump(mTarget.transform, JumpTextColor.Red, 1, "击落");
            mTarget.mGroup.DropArmor();
        }
        return 0;
    }

    protected override void OnUpdate() {
        Throw();
    }
}
