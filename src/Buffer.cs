/*
 * Base class for status effects that a BattleUnit carries, ended either by a timer or by a count
 * of rounds. A level-based attach starts the timer. Update then counts mTime down by
 * Time.fixedDeltaTime, and EndRound counts the rounds down. Either path calls OnOver when it runs
 * out, which resets all state and destroys the effect's icon. Subclasses hook into OnAttach,
 * OnRoundEnd and OnOver.
 */
using System;
using UnityEngine;

public class Buffer
{
    protected BattleUnit mUnit;
    protected float mTime;
    protected int mRoundCount;
    /// <summary>
    /// Icon object created by a subclass's OnAttach and destroyed by OnOver.
    /// </summary>
    protected GameObject bufferObj;
    protected int mLv;
    protected bool mIsTimeOver = true;


    public void SetUnit(BattleUnit u) {
        mUnit = u;
    }

    /// <summary>
    /// Only a level above the current one restarts the effect through OnAttach; an equal or lower
    /// level just writes lv into the remaining time.
    /// </summary>
    public void AttachUnitTime(int lv) {
        if (mLv < lv) {
            mLv = lv;
            mIsTimeOver = false;
            OnAttach();
        } else {
            mTime = lv;
        }
    }

    public void AttachUnitRound(int lv) {
        if (mLv < lv) {
            OnAttach();
        }
    }

    public virtual void OnAttach() {

    }

    public void Update() {
        if (!mIsTimeOver) {
            mTime -= Time.fixedDeltaTime;
            if (mTime <= 0) {
                mIsTimeOver = true;
                mTime = 0;
                OnOver();
            }
        }
    }

    public virtual void OnOver() {
        mLv = 0;
        mRoundCount = 0;
        mTime = 0;
        mIsTimeOver = true;
        if (bufferObj != null) {
            GameObject.Destroy(bufferObj);
        }
        bufferObj = null;
    }

    /// <summary>
    /// Rounds only count while positive, so an effect attached by time alone is never ended here;
    /// reaching zero calls OnOver.
    /// </summary>
    public virtual void EndRound() {
        if (mRoundCount <= 0) {
            return;
        }

        OnRoundEnd();
        mRoundCount--;
        if (mRoundCount == 0) {
            OnOver();
        }
    }

    protected virtual void OnRoundEnd() {

    }

    public bool IsOver() {
        // The effect counts as over when the timer has finished and no rounds are left.
        return mIsTimeOver && mRoundCount <= 0;
    }
}
