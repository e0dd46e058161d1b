/*
 * Effect that lowers the unit's Mz by mObbs while it is active and gives that amount back in
 * OnOver.
 */
using System;
using UnityEngine;

public class BufferMang : Buffer
{
    int mObbs;
    public override void OnAttach() {
        if (bufferObj != null) {
            GameObject.Destroy(bufferObj);
        }
        bufferObj = ResourceManager.GetInstance().CreateUIByName("Mang");
        bufferObj.transform.SetParent(mUnit.bufferPanel);
        bufferObj.transform.localScale = Vector3.one;
        mUnit.GetUnit().ChangeMz(-mObbs);
    }

    public override void OnOver() {
        mUnit.GetUnit().ChangeMz(mObbs);
        mObbs = 0;
        base.OnOver();
    }

    /// <summary>
    /// The old reduction is added back before mObbs grows, so OnAttach subtracts only the new
    /// value; for example, 10 then 25 leaves Mz lowered by 25, not 35.
    /// </summary>
    public void AttachUnitRound(int obbs, int roundCount) {
        if (mObbs < obbs) {
            mUnit.GetUnit().ChangeMz(mObbs);
            mObbs = obbs;
            mRoundCount = roundCount;
            OnAttach();
        } else {
            mRoundCount = roundCount;
        }
    }

}
