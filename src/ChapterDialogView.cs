/*
 * Plays a story task as a scrolling chat: each tap asks the task's child task, then the task
 * itself, for the next dialog item and adds it as a row. Plain lines advance on tap, while two-
 * and three-choice rows turn tapping off until something shows a plain line again. SetDialog
 * replaces the current choice row with a plain line and turns tapping back on. Each row also
 * toggles a blocking background and the tap catchers, hiding the free timer while input is
 * intercepted. After each step the scrollbar is held at 0 for a short time.
 */
using System.Collections;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

public class ChapterDialogView : MonoBehaviour
{
    private Transform mContentTr;
    /// <summary>
    /// Set after each step; while it is set, Update keeps the scrollbar pinned at 0.
    /// </summary>
    private bool mIsRefresh;
    public Transform svDialog;
    private Scrollbar mBar;
    private DialogTapDelegate mTapListener;
    /// <summary>
    /// Most recent choice row, which SetDialog removes.
    /// </summary>
    private GameObject mCurrSltDlg;
    private int mCurrPos;
    public GameObject tapObj;
    public GameObject tapObjMap;
    private GameController mGameCtl;

    public delegate void DialogTapDelegate();

    private StoryTask mCurrStoryTask;
    public Image imgBg;
    /// <summary>
    /// Cleared while a choice row waits for an answer; OnTap does nothing until a plain line is
    /// shown again.
    /// </summary>
    private bool mCanTap;
    private float mRefreshTime;
    /// <summary>
    /// Plain line with a click callback; the next tap runs that callback instead of advancing.
    /// </summary>
    private NormalDlgItem mYanShiItem;
    void Awake()
    {
        mGameCtl = GameObject.Find("GameLayer").transform.GetComponent<GameController>();
        mContentTr = svDialog.Find("Viewport").Find("Content");
        mBar = svDialog.Find("Scrollbar Vertical").GetComponent<Scrollbar>();
    }

    void Update()
    {
        if (mIsRefresh)
        {
            // Pins the scrollbar at 0 on every frame for 0.3 seconds, so layout changes that land
            // after the row is added do not move it.
            mRefreshTime += Time.deltaTime;
            mBar.value = 0;
            if (mRefreshTime > 0.3f)
            {
                mRefreshTime = 0;
                mIsRefresh = false;
            }
        }
    }

    public void SetStoryTask(StoryTask storyTask)
    {
        mCurrStoryTask = storyTask;
        // Runs through a coroutine so the first row appears on a later frame rather than inside
        // the caller.
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.0f);
        Trigger();
    }

    public void Trigger()
    {
        // Clears earlier rows and forces tapping on, so a new task starts fresh even if a choice
        // row was waiting.
        Utils.RemoveAllChilds(mContentTr);
        mCanTap = true;
        OnTap(null);
    }

    public void Next()
    {
        OnTap(null);
    }

    public void OnMsgReceive(MessageManager.Type type, object obj)
    {
        if (mCurrStoryTask != null)
        {
            mCurrStoryTask.OnMsgReceive(type, obj);
        }
    }

    public void SetDialog(string name, string content)
    {
        // Requires a choice row to have been shown. Unparenting first takes it out of the content
        // at once, because Destroy only removes it at the end of the frame.
        mCurrSltDlg.transform.parent = null;
        Destroy(mCurrSltDlg);
        NormalDlgItem item = new NormalDlgItem();
        item.roleName = name;
        item.content = content;
        mIsRefresh = true;
        ShowDialog(item);
        SetBgActive(item.isInterception);
    }

    public void ShowDialog(NormalDlgItem item)
    {
        mCanTap = true;
        GameObject go;
        // Uses the left-side layout for system and zhujue lines and the right side for everyone
        // else; only system lines hide the portrait.
        if (item.roleName == "system" || item.roleName == "zhujue")
        {
            go = ResourceManager.GetInstance().CreateUIByName("ItemDialogL");
        }
        else
        {
            go = ResourceManager.GetInstance().CreateUIByName("ItemDialogR");
        }

        go.transform.SetParent(mContentTr);
        go.transform.localScale = Vector3.one;

        Image img = go.transform.Find("Image").GetComponent<Image>();

        Text text = go.GetComponentInChildren<Text>();
        text.text = item.content;

        // Lines longer than 19 characters switch to upper-left alignment.
        if (item.content.Length > 19)
        {
            text.alignment = TextAnchor.UpperLeft;
        }
        if (item.roleName != "system")
        {
            img.sprite = ResourceManager.GetInstance().CreateUnitImageByName(item.roleName);
        }
        else
        {
            img.enabled = false;
        }

        SetBgActive(item.isInterception);
    }

    public void ShowSlt2Dlg(Select2DlgItem item)
    {
        var go = ResourceManager.GetInstance().CreateUIByName("DlgSelect2");
        mCurrSltDlg = go;
        go.transform.SetParent(mContentTr);
        go.transform.localScale = Vector3.one;
        Transform trL = go.transform.Find("BtnL");
        Transform trR = go.transform.Find("BtnR");
        Button btnL = trL.GetComponent<Button>();
        Button btnR = trR.GetComponent<Button>();
        Text textL = trL.GetComponentInChildren<Text>();
        Text textR = trR.GetComponentInChildren<Text>();
        textL.text = item.strL;
        textR.text = item.strR;
        // Only the button with the shorter label stops fitting its height, leaving the longer one
        // to size the row. On equal lengths the right button is the one changed. Example: labels
        // of 3 and 9 characters free the left button.
        if (textL.text.Length < textR.text.Length)
        {
            trL.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.Unconstrained;
        }
        else
        {
            trR.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.Unconstrained;
        }

        // A handler is attached only when its callback exists; without one that button does
        // nothing, and since tapping is off the dialog stays on this row.
        if (item.callL != null)
        {
            btnL.onClick.AddListener(delegate
            {
                item.callL(btnL);
                AudioManager.GetInstance().Play("button");
            });
        }
        if (item.callR != null)
        {
            btnR.onClick.AddListener(delegate
            {
                item.callR(btnR);
                AudioManager.GetInstance().Play("button");
            });
        }
        SetBgActive(item.isInterception);
    }

    public void ShowSlt3Dlg(Select3DlgItem item)
    {
        var go = ResourceManager.GetInstance().CreateUIByName("DlgSelect3");
        mCurrSltDlg = go;
        go.transform.SetParent(mContentTr);
        go.transform.localScale = Vector3.one;
        Transform trL = go.transform.Find("BtnL");
        Transform trM = go.transform.Find("BtnM");
        Transform trR = go.transform.Find("BtnR");
        Button btnL = trL.GetComponent<Button>();
        Button btnM = trM.GetComponent<Button>();
        Button btnR = trR.GetComponent<Button>();
        Text textL = trL.GetComponentInChildren<Text>();
        Text textM = trM.GetComponentInChildren<Text>();
        Text textR = trR.GetComponentInChildren<Text>();
        textL.text = item.strL;
        textM.text = item.strM;
        textR.text = item.strR;

        // Frees the two buttons that are shorter than a strictly longest label; if two labels tie
        // for longest, none is changed. Example: lengths 2, 5 and 3 free the left and right
        // buttons.
        if (textL.text.Length < textR.text.Length && textM.text.Length < textR.text.Length)
        {
            trL.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.Unconstrained;
            trM.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.Unconstrained;
        }
        else if (textM.text.Length < textL.text.Length && textR.text.Length < textL.text.Length)
        {
            trM.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.Unconstrained;
            trR.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.Unconstrained;
        }
        else if (textL.text.Length < textM.text.Length && textR.text.Length < textM.text.Length)
        {
            trL.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.Unconstrained;
            trR.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.Unconstrained;
        }
        if (item.call != null)
        {
            btnL.onClick.AddListener(delegate
            {
                // The callback gets the choice index (0 left, 1 middle, 2 right) plus the pressed
                // button.
                item.call(0, btnL);
                AudioManager.GetInstance().Play("button");
            });
            btnM.onClick.AddListener(delegate
            {
                item.call(1, btnM);
                AudioManager.GetInstance().Play("button");
            });
            btnR.onClick.AddListener(delegate
            {
                item.call(2, btnR);
                AudioManager.GetInstance().Play("button");
            });
        }
        SetBgActive(item.isInterception);
    }

    public void SetBgActive(bool isInterception)
    {
        imgBg.enabled = isInterception;
        // The free timer is shown exactly when input is not intercepted.
        mGameCtl.freeTimer.gameObject.SetActive(!isInterception);
        tapObj.SetActive(isInterception);
        tapObjMap.SetActive(isInterception);
    }

    public void OnTap(Gesture ges)
    {
        if (mCanTap == false)
        {
            return;
        }
        mIsRefresh = true;
        // A pending click callback consumes this tap, and no new item is fetched.
        if (mYanShiItem != null)
        {
            mYanShiItem.click();
            mYanShiItem = null;
            return;
        }
        // The child task is drained first; the parent task is asked only once the child returns
        // null or there is no child.
        DialogItem item = (mCurrStoryTask.GetChildTask() == null) ? null : mCurrStoryTask.GetChildTask().Next();
        if (item == null)
        {
            item = mCurrStoryTask.Next();
        }
        // When both sources are empty the sequence ends, and the background and tap catchers are
        // released.
        if (item == null)
        {
            SetBgActive(false);
            return;
        }
        if (item is NormalDlgItem)
        {
            NormalDlgItem normalItem = (NormalDlgItem) item;
            SetBgActive(true);
            ShowDialog(normalItem);
            if (normalItem.click != null)
            {
                mYanShiItem = normalItem;
            }
        }
        else if (item is Select2DlgItem)
        {
            mCanTap = false;
            ShowSlt2Dlg((Select2DlgItem) item);
        }
        else if (item is Select3DlgItem)
        {
            mCanTap = false;
            ShowSlt3Dlg((Select3DlgItem) item);
        }
        // The sound plays for every fetched item, including choice rows.
        AudioManager.GetInstance().Play("Tock");
    }

    public void SetOnTapListener(DialogTapDelegate dlg)
    {
        mTapListener = dlg;
    }
}
