/*
 * Shows the progress panel for a timed action on an Entity, such as a search or a trip to the
 * city, and routes action messages to it. OnMsgReciver sends each message type to a Trigger
 * method, or to pause, resume or stop calls on the current entity. FixedUpdate then shows the
 * entity's elapsed time on the slider and keeps the free timer hidden until the run time is used
 * up. A battle pauses the entity and fills the battle controller's two groups. The stop button, or
 * a tap after the action ends, closes the panel and shows the free timer again.
 */
using System.Collections.Generic;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

public class ActionLayout : BaseLayout {

    public Button btnStop;
    public Slider sldActProgress;
    public Text textTip;
    public BattelController btlCtl;
    public PackLayout packLayout;
    private MessageDelegate mMsgDlge;

    private bool mIsInit = false;
    private bool mIsStartAction;

    /// <summary>
    /// Starts as a new Entity so that calls made before any Trigger method have a target; each
    /// Trigger method replaces it.
    /// </summary>
    private Entity mCurrEntity = new Entity();


    void Awake() {
        btnStop.onClick.AddListener(() => {
            mCurrEntity.StopAction();
            gameObject.SetActive(false);
            gameCtl.freeTimer.gameObject.SetActive(true);
        });
    }

    public override void OnMsgReciver(MessageManager.Type type, object obj) {
        switch (type) {
            case MessageManager.Type.Action_StartSearch://开始搜索
                TriggerSearch((Entity)obj);
                break;
            case MessageManager.Type.Action_StartBattle://开始战斗
                TriggerBattle(obj);
                break;
            case MessageManager.Type.Action_ShowResult://显示结果
                ShowResult(obj);
                break;
            case MessageManager.Type.Action_GoToCity://前往主城
                TriggerGoCity((Entity)obj);
                break;
            case MessageManager.Type.Action_EndBattle:
                // Resumes the entity that TriggerBattle paused.
                mCurrEntity.ContinueAction();
                break;
            case MessageManager.Type.Action_ForceStop:
                mCurrEntity.StopAction();
                gameObject.SetActive(false);
                break;
        }
    }

    void FixedUpdate() {
        if (mIsStartAction && mCurrEntity != null) {
            // The free timer is hidden again on every step while an action runs, even if something
            // else shows it.
            if (gameCtl.freeTimer.gameObject.activeSelf) {
                gameCtl.freeTimer.gameObject.SetActive(false);
            }

            if (mCurrEntity.GetActRunTime() > 0.01f) {
                // The slider shows elapsed time, because maxValue is actionTime and GetRealTime
                // counts down: actionTime 1 and a real time of 0.4 give 0.6.
                sldActProgress.value = sldActProgress.maxValue - mCurrEntity.GetRealTime();
            }
            else {
                // A run time at or below 0.01 counts as finished. Clearing the flag makes this
                // branch run once, and the panel stays open until OnTap or the stop button closes
                // it.
                mIsStartAction = false;
                mCurrEntity.StopAction();
            }
        }
    }

    /// <summary>
    /// 触发搜索
    /// </summary>
    public void TriggerSearch(Entity e) {
        mCurrEntity = e;
        gameObject.SetActive(true);
        sldActProgress.maxValue = mCurrEntity.actionTime;
        mIsStartAction = true;
        textTip.text = string.Empty;
        btnStop.GetComponentInChildren<Text>().text = "停止";
        // mCurrEntity is typed Entity, so Entity.StartAction runs here rather than the BuildEntity
        // version, and both countdowns are reset to actionTime.
        mCurrEntity.StartAction();
    }


    /// <summary>
    /// 显示结果: an item goes into the player's pack and its name is shown; a text shows the part
    /// after its last '|'.
    /// </summary>
    public void ShowResult(object obj) {
        if (obj is Items) {
            Items its = (Items)obj;
            gameCtl.GetPlayerTeam().GetPack().AddItems(its, its.count);
            textTip.text = its.name;
        }
        else {
            string str = (string)obj;
            // With no '|' in the text, LastIndexOf gives -1 and the whole text is shown. For a
            // text with two separators, only the third part is shown.
            textTip.text = str.Substring(str.LastIndexOf('|') + 1);
        }
    }

    /// <summary>
    /// 触发前往主城
    /// </summary>
    public void TriggerGoCity(Entity e) {
        mCurrEntity = e;
        gameObject.SetActive(true);
        sldActProgress.maxValue = mCurrEntity.actionTime;
        mIsStartAction = true;
        textTip.text = string.Empty;
        btnStop.GetComponentInChildren<Text>().text = "停止";
        mCurrEntity.StartAction();
    }


    /// <summary>
    /// 触发战斗
    /// </summary>
    public void TriggerBattle(object obj) {
        // Pausing first keeps the entity's countdown still during the battle; Action_EndBattle
        // resumes it.
        mCurrEntity.PauseAction();
        btlCtl.gameObject.SetActive(true);
        btlCtl.groupL.SetTeam(gameCtl.GetPlayerTeam());
        // A Team is the enemy group as it is; units met on a search (a Unit or a List<Unit>) make a
        // new team, named after its first unit. Other payloads leave the right group as it was.
        List<Unit> units = obj is Unit ? new List<Unit> { (Unit)obj } : obj as List<Unit>;
        if (obj is Team) {
            btlCtl.groupR.SetTeam(obj as Team);
        }
        else if (units != null) {
            Team team = new Team();
            team.name = units[0].name;
            foreach (Unit u in units) {
                u.isSelect = true;
                team.AddUnit(u);
            }
            btlCtl.groupR.SetTeam(team);
        }
        btlCtl.InitItems();
    }

    public void OnTap(HedgehogTeam.EasyTouch.Gesture ges) {
        // Taps during the action are ignored; the panel closes only once the run time is used up.
        if (mCurrEntity.GetActRunTime() <= 0) {//操作完成
            gameObject.SetActive(false);
            gameCtl.freeTimer.gameObject.SetActive(true);
        }
        return;
    }
}
