using System.Collections;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

public class ChapterDialogView : MonoBehaviour
{
    private Transform mContentTr;
    private bool mIsRefresh;
    public Transform svDialog;
    private Scrollbar mBar;
    private DialogTapDelegate mTapListener;
    private GameObject mCurrSltDlg;
    private int mCurrPos;
    public GameObject tapObj;
    public GameObject tapObjMap;
    private GameController mGameCtl;

    public delegate void DialogTapDelegate();

    private StoryTask mCurrStoryTask;
    public Image imgBg;
    private bool mCanTap;
    private float dut;
    private NormalDlgItem mYanShiItem;
    void Awake()
    {
        mGameCtl = GameObject.Find("GameLayer").transform.GetComponent<GameController>();
        mContentTr = svDialog.Find("Viewport").Find("Content");
        mBar = svDialog.Find("Scrollbar Vertical").GetComponent<Scrollbar>();
    }

    void Update()
    {
        // For 0.3 seconds after a refresh, the scrollbar is pinned to the bottom every frame so
        // that newly added content stays in view.
        if (mIsRefresh)
        {
            dut += Time.deltaTime;
            mBar.value = 0;
            if (dut > 0.3f)
            {
                dut = 0;
                mIsRefresh = false;
            }
        }
    }

    /// <summary>
    /// Starting the task goes through a coroutine, so the first line is shown on the next frame
    /// rather than during this call.
    /// </summary>
    public void SetStoryTask(StoryTask storyTask)
    {
        mCurrStoryTask = storyTask;
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.0f);
        Trigger();
    }

    public void Trigger()
    {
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

    /// <summary>
    /// Replaces the current choice widget with a plain line of text. mCurrSltDlg must already be
    /// set by ShowSlt2Dlg or ShowSlt3Dlg.
    /// </summary>
    public void SetDialog(string name, string content)
    {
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
        // Lines from "system" and "zhujue" use the left-side prefab, and every other speaker uses
        // the right-side one.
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

        // Text longer than 19 characters is aligned to the top left.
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
        Transform tr1 = go.transform.Find("BtnL");
        Transform tr2 = go.transform.Find("BtnR");
        Button btnL = tr1.GetComponent<Button>();
        Button btnR = tr2.GetComponent<Button>();
        Text text = tr1.GetComponentInChildren<Text>();
        Text text2 = tr2.GetComponentInChildren<Text>();
        text.text = item.strL;
        text2.text = item.strR;
        // The button with the shorter text stops fitting its height vertically. When both texts
        // are the same length, the right button is the one changed.
        if (text.text.Length < text2.text.Length)
        {
            tr1.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.Unconstrained;
        }
        else
        {
            tr2.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.Unconstrained;
        }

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
        Transform tr1 = go.transform.Find("BtnL");
        Transform tr2 = go.transform.Find("BtnM");
        Transform tr3 = go.transform.Find("BtnR");
        Button btnL = tr1.GetComponent<Button>();
        Button btnM = tr2.GetComponent<Button>();
        Button btnR = tr3.GetComponent<Button>();
        Text text = tr1.GetComponentInChildren<Text>();
        Text text2 = tr2.GetComponentInChildren<Text>();
        Text text3 = tr3.GetComponentInChildren<Text>();
        text.text = item.strL;
        text2.text = item.strM;
        text3.text = item.strR;

        // The shorter buttons stop fitting their height only when one text is strictly the
        // longest. With a tie for the longest, no fitter is changed.
        if (text.text.Length < text3.text.Length && text2.text.Length < text3.text.Length)
        {
            tr1.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.Unconstrained;
            tr2.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.Unconstrained;
        }
        else if (text2.text.Length < text.text.Length && text3.text.Length < text.text.Length)
        {
            tr2.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.Unconstrained;
            tr3.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.Unconstrained;
        }
        else if (text.text.Length < text2.text.Length && text3.text.Length < text2.text.Length)
        {
            tr1.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.Unconstrained;
            tr3.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.Unconstrained;
        }
        if (item.call != null)
        {
            btnL.onClick.AddListener(delegate
            {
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
        mGameCtl.freeTimer.gameObject.SetActive(!isInterception);
        tapObj.SetActive(isInterception);
        tapObjMap.SetActive(isInterception);
    }

    /// <summary>
    /// Dialog is advanced by tapping. Taps are blocked while a choice is on screen, until something
    /// calls Trigger.
    /// </summary>
    public void OnTap(Gesture ges)
    {
        if (mCanTap == false)
        {
            return;
        }
        mIsRefresh = true;
        // A line with a click action takes one extra tap, and that tap runs the action instead of
        // advancing the dialog.
        if (mYanShiItem != null)
        {
            mYanShiItem.click();
            mYanShiItem = null;
            return;
        }
        // The child task's items come first, and the main task is used only once the child task
        // has none left.
        DialogItem item = (mCurrStoryTask.GetChildTask() == null) ? null : mCurrStoryTask.GetChildTask().Next();
        if (item == null)
        {
            item = mCurrStoryTask.Next();
        }
        // When both tasks are exhausted, the interception overlay is hidden and the dialog stops.
        if (item == null)
        {
            SetBgActive(false);
            return;
        }
        if (item is NormalDlgItem)
        {
            NormalDlgItem item1 = (NormalDlgItem) item;
            SetBgActive(true);
            ShowDialog(item1);
            if (item1.click != null)
            {
                mYanShiItem = item1;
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
        AudioManager.GetInstance().Play("Tock");
    }

    public void SetOnTapListener(DialogTapDelegate dlg)
    {
        mTapListener = dlg;
    }
}
