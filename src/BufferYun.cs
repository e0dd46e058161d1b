/*
 * Stun effect: attaching pauses the unit's action and sets a one-second timer with an icon; when
 * the timer expires the action continues.
 */
using System;
using UnityEngine;

public class BufferYun : Buffer
{
    public override void OnAttach() {
        mTime = 1;
        mUnit.PauseAct();

        if (bufferObj != null) {
            GameObject.Destroy(bufferObj);
        }
        bufferObj = ResourceManager.GetInstance().CreateUIByName("Yun");
        bufferObj.transform.SetParent(mUnit.bufferPanel);
        bufferObj.transform.localScale = Vector3.one;
    }

    public override void OnOver() {
        mUnit.ContinueAct();

        base.OnOver();
    }
}
