/*
 * Shows a cooldown-gated reward panel where each of two buttons plays an ad and, on success,
 * grants a random amount of gold or food, saves an unlock time two minutes ahead and refreshes the
 * countdown. FormatTime compares the stored unlock time with the clock, toggles the shared red dot
 * and the mCanStart flag, and writes an mm:ss countdown. OnEnable and Check reload the time from
 * storage, and FixedUpdate redraws about once per second. While mCanStart is false the buttons do
 * nothing, so the flag FormatTime sets is what enforces the cooldown.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;
/*
 * 获取奖励页面
 * 根据时间可领取
 */
public class RewardLayout : BaseLayout
{
    public Button btnGold;
    public Button btnProp;

    public Text textContent;
    /// <summary>
    /// Set only by FormatTime; it is false by default, so the buttons stay inert until FormatTime
    /// has run.
    /// </summary>
    bool mCanStart;


    /// <summary>
    /// Moment the next reward unlocks; the same value is persisted through StorageManager, so the
    /// cooldown survives the panel being closed and reopened.
    /// </summary>
    DateTime saveTime;
    /// <summary>
    /// Seconds built up since OnUpdate last redrew the countdown.
    /// </summary>
    float countTime = 0;

    // Use this for initialization
    void Start()
    {
        btnGold.onClick.AddListener(() =>
        {
            if (mCanStart)
            {
                AdsManager.GetInstance().ShowAds(type =>
                 {
                     switch (type)
                     {
                         case AdsManager.ResultType.Success:
                             // The cooldown starts only after a successful ad, and the time is
                             // saved before FormatTime so the panel flips to the locked state at
                             // once.
                             saveTime = DateTime.Now.AddMinutes(2);
                             StorageManager.GetInstance().SaveTimeStamp(saveTime);
                             FormatTime();
                             // Integer Random.Range excludes its upper bound, so the +1 makes 90
                             // reachable: gold is 40 to 90 inclusive.
                             int gold = UnityEngine.Random.Range(40, 90 + 1);
                             gameCtl.tipLayout.Show("银两+" + gold, true);
                             gameCtl.GetPlayerTeam().ChangeGold(gold);
                             break;
                         // On failure no time is saved, so the player can retry straight away.
                         case AdsManager.ResultType.Fail:
                             gameCtl.tipLayout.Show("广告准备中，请稍后再试", true);
                             break;
                     }
                 });
            }
        });

        btnProp.onClick.AddListener(() =>
        {
            if (mCanStart)
            {
                AdsManager.GetInstance().ShowAds(type =>
                 {
                     switch (type)
                     {
                         case AdsManager.ResultType.Success:
                             saveTime = DateTime.Now.AddMinutes(2);
                             StorageManager.GetInstance().SaveTimeStamp(saveTime);
                             FormatTime();
                             // Same inclusive bound: 1 to 5 points.
                             int food = UnityEngine.Random.Range(1, 5 + 1);
                             gameCtl.tipLayout.Show("属性点+" + food, true);
                             gameCtl.GetPlayerTeam().ChangeFood(food);
                             break;
                         case AdsManager.ResultType.Fail:
                             gameCtl.tipLayout.Show("广告准备中，请稍后再试", true);
                             break;
                     }
                 });
            }
        });

    }

    void OnEnable()
    {
        saveTime = StorageManager.GetInstance().GetTimeStamp();
        FormatTime();
    }

    public void Check()
    {
        saveTime = StorageManager.GetInstance().GetTimeStamp();
        FormatTime();
    }

    public void FormatTime()
    {
        // A future unlock time means the panel is still cooling down; an equal or past time
        // unlocks it.
        if (saveTime.Ticks > DateTime.Now.Ticks)
        {
            gameCtl.redPoint.gameObject.SetActive(false);
            mCanStart = false;
            TimeSpan now = new TimeSpan(DateTime.Now.Ticks);
            TimeSpan unlock = new TimeSpan(saveTime.Ticks);
            // Duration makes the difference positive whichever way round Subtract runs. Example:
            // unlock 10:02:00 and now 10:00:35 gives 00:01:25, shown as 01:25.
            TimeSpan remaining = now.Subtract(unlock).Duration();
            int min = remaining.Minutes;
            int sec = remaining.Seconds;

            // Zero-pad each part to two digits, so 7 becomes 07.
            string minStr = min < 10 ? "0" + min : min + "";
            string secStr = sec < 10 ? "0" + sec : sec + "";
            textContent.text = "距离下次抽奖还剩\n" + minStr + ":" + secStr;
        }
        else
        {
            gameCtl.redPoint.gameObject.SetActive(true);
            mCanStart = true;
            textContent.text = "距离下次抽奖还剩\n" + "00:00";
        }

    }

    void FixedUpdate()
    {
        OnUpdate();
    }

    public void OnUpdate()
    {
        // FixedUpdate adds fixedDeltaTime each step; once a full second has built up, the counter
        // resets and the text is redrawn, so the display ticks about once per second whatever the
        // fixed step size.
        if (countTime >= 1)
        {
            countTime = 0;
            FormatTime();
        }
        else
        {
            countTime += Time.fixedDeltaTime;
        }
    }
}
