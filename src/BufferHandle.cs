/*
 * Holds one instance of each of the three effects for a unit. SetUnit, Update, EndRound and OnOver
 * are forwarded to all of them in the same fixed order, so callers drive every effect through one
 * object.
 */
using UnityEngine;

public class BufferHandle
{
    public BufferYun yun = new BufferYun();
    public BufferDu du = new BufferDu();
    public BufferMang mang = new BufferMang();

    public void SetUnit(BattleUnit u) {
        yun.SetUnit(u);
        du.SetUnit(u);
        mang.SetUnit(u);
    }

    public void Update() {
        yun.Update();
        du.Update();
        mang.Update();
    }

    public void EndRound() {
        yun.EndRound();
        du.EndRound();
        mang.EndRound();
    }
    public void OnOver() {
        yun.OnOver();
        du.OnOver();
        mang.OnOver();
    }
}
