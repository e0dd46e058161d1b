/*
 * Thrown iron-sand attack. OnStart spawns a white 铁砂粉 text missile and OnUpdate flies it with
 * Throw. On arrival, OnDamage attaches the mang buffer using the weapon's obbs and round and
 * reports 0 damage.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 铁砂掌 
/// </summary>
public class TSFSkill : Skill
{
    public TSFSkill(BattleUnit u) : base(u)
    {
    }
    protected override void OnStart()
    {
        CreateThrow("铁砂粉", Color.white);
    }

    protected override int OnDamage()
    {
        AudioManager.GetInstance().Play("atk_fen");
        mTarget.bufferHandle.mang.AttachUnitRound(mSpeller.GetWeapon().obbs, mSpeller.GetWeapon().round);
        return 0;
    }
    protected override void OnUpdate()
    {
        Throw();
    }
}
