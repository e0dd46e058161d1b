/*
 * Poison effect: at each round end the unit takes mPercent of its group's max HP as Du damage, for
 * mRoundCount rounds.
 */
using System;
using UnityEngine;

public class BufferDu : Buffer
{
    float mPercent;
    public override void OnAttach() {
        if (bufferObj != null) {
            GameObject.Destroy(bufferObj);
        }
        bufferObj = ResourceManager.GetInstance().CreateUIByName("Du");
        bufferObj.transform.SetParent(mUnit.bufferPanel);
        bufferObj.transform.localScale = Vector3.one;
    }

    public override void OnOver() {
        mPercent = 0;
        base.OnOver();
    }

    protected override void OnRoundEnd() {
        mUnit.OnDamage(null, (int)(mUnit.mGroup.GetMaxHp() * mPercent), DamageType.Du);
    }

    /// <summary>
    /// A stronger percent replaces the poison and recreates its icon; a weaker or equal one only
    /// resets the rounds. For example, max HP 200 at 0.1 deals 20 per round.
    /// </summary>
    public void AttachUnitRound(float percent, int roundCount) {
        if (mPercent < percent) {
            mPercent = percent;
            mRoundCount = roundCount;
            OnAttach();
        } else {
            mRoundCount = roundCount;
        }
    }
}
