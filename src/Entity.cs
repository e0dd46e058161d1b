/*
 * Base for anything that runs a timed action and can be clicked. StartAction loads actionTime into
 * two countdowns. Run time drops by mTimeProgress about once per second of fixed steps and calls
 * TriggerAction() each time. Real time drops a little every step, and each change in its elapsed
 * tenths calls TriggerAction(int). Both advance the shared game clock and its text on the
 * GameController found in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Entity : MonoBehaviour {

    public string name = string.Empty;//名字
    public string keyName = string.Empty;// 内名字

    public float actionTime = 0; //行动时间
    protected float mActionRunTime = 0.0f; // 行动剩余时间
    protected float mRealTime = 0.0f;// 实际时间
    protected float mTimeProgress = 0.2f; // 时间加速度 - 当前
    protected bool mIsAwalys = false;
    protected int mPreProgress = 0;

    private bool mIsPause = false; //是否暂停
    protected GameController mGameCtl;
    /// <summary>
    /// Counts one second down in fixed steps between game-clock ticks.
    /// </summary>
    private float mTime = 1; //周期时间
    private UnityEngine.Events.UnityAction mCall, mPreCall;

    protected void Start() {
        mGameCtl = GameObject.Find("GameLayer").GetComponent<GameController>();
    }

    protected void FixedUpdate() {
        // fixedDeltaTime = 0.02s
        if (mIsAwalys || (!mIsPause && mActionRunTime > 0.01f)) {
            if (mTime <= 0) {
                mTime = 1;
                if (mIsAwalys) {
                    mGameCtl.totalTime += mTimeProgress;
                }
                else if (mActionRunTime > 0.01f) {
                    // With actionTime 1 and a step of 0.2, the action gets five ticks over about
                    // five seconds; the 0.01 threshold absorbs float leftovers.
                    mActionRunTime -= mTimeProgress;
                    mGameCtl.totalTime += mTimeProgress;
                    TriggerAction();
                }
            }
            else {
                mTime -= Time.fixedDeltaTime;
            }
            // 当前剩余时间 跟随时间加速度 减小
            mRealTime -= Time.fixedDeltaTime * mTimeProgress;
            // Gives the tenths elapsed: actionTime 1 and a real time of 0.75 give 2.
            int progress = (int)((1 - mRealTime / actionTime) * 10);
            if (mPreProgress != progress) { // 10%
                mPreProgress = progress;
                TriggerAction(progress);
            }
            mGameCtl.textTime.text = Utils.GetTimeString(mGameCtl.totalTime);
        }

    }

    /// <summary>
    /// 开始行动
    /// </summary>
    public void StartAction() {
        mIsPause = false;
        mPreProgress = 0;
        mActionRunTime = actionTime;
        mRealTime = actionTime;
    }
    /// <summary>
    /// 停止行动
    /// </summary>
    public void StopAction() {
        mActionRunTime = 0;
    }

    public float GetRealTime() {
        return mRealTime;
    }
    /// <summary>
    /// 暂停行动
    /// </summary>
    public void PauseAction() {
        mIsPause = true;
    }

    /// <summary>
    /// 继续行动
    /// </summary>
    public void ContinueAction() {
        mIsPause = false;
    }

    public virtual void TriggerAction(int progress) {

    }

    public virtual void TriggerAction() {
    }

    public float GetActRunTime() {
        return mActionRunTime;
    }

    /// <summary>
    /// 设置监听
    /// </summary>
    public void SetListener(UnityEngine.Events.UnityAction call) {
        // The first listener set is kept in mPreCall; later calls replace the current listener,
        // and ResetListener puts the first one back.
        if (mCall != null) {
            GetComponent<Button>().onClick.RemoveListener(mCall);
        }
        else {
            mPreCall = call;
        }
        GetComponent<Button>().onClick.AddListener(mCall = call);
    }

    public void ResetListener() {
        SetListener(mPreCall);
    }

}
