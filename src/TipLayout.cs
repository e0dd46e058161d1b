/*
 * Shared tip and yes/no dialog. The Show overloads play a sound, open the msgTipTr part and set an
 * optional title and content; one overload stores a callback for the next tap, and another waits a
 * number of seconds, keeping the background hidden meanwhile. ShowSelect opens msgSelectTr with
 * two buttons whose handlers are swapped on each call, and a null or false-returning handler
 * closes the whole dialog. OnTap closes the tip part and runs any pending callback once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using HedgehogTeam.EasyTouch;
public class TipLayout : MonoBehaviour
{
    public Text textTitle;
    public Text textContent;
    public Button btnY;
    public Button btnN;


    public Transform msgTipTr;
    public Transform msgSelectTr;

    public Image imgBg;

    public Text selectTip;
    // Use this for initialization
    OnBtnSelectDlg mShowCall;
    /// <summary>
    /// Remembered so the next ShowSelect can remove the previous listener instead of stacking them.
    /// </summary>
    UnityEngine.Events.UnityAction mCallY;
    UnityEngine.Events.UnityAction mCallN;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void SetTitle(string title)
    {
        if (title != null)
        {
            textTitle.text = title;
        }


        // A null title hides the title line; the old text stays but is not visible.
        textTitle.gameObject.SetActive(title != null);
    }

    public void SetContent(string content)
    {
        textContent.text = content;
    }

    public void Show(string content, bool needAudio = true)
    {
        Show(null, content, needAudio);
    }

    public void Show(string title, string content, bool needAudio = true)
    {
        if (needAudio)
            AudioManager.GetInstance().Play("tip");

        msgTipTr.gameObject.SetActive(true);
        this.gameObject.SetActive(true);
        SetTitle(title);
        SetContent(content);
    }

    public void Show(string title, string content, OnBtnSelectDlg call)
    {
        // Set before Show so the tap that dismisses this tip also triggers it.
        mShowCall = call;
        Show(title, content, true);
    }



    public void ShowSelectTip(string tip)
    {
        AudioManager.GetInstance().Play("tip");
        selectTip.gameObject.SetActive(true);
        selectTip.text = tip;
    }

    public void Show(string title, string content, float time)
    {
        this.gameObject.SetActive(true);

        // Background stays hidden during the delay and is turned back on in Wait just before the
        // tip appears.
        imgBg.enabled = false;
        StartCoroutine(Wait(title, content, time));
    }

    IEnumerator Wait(string title, string content, float time)
    {
        yield return new WaitForSeconds(time);
        imgBg.enabled = true;
        Show(title, content, true);

    }



    public void ShowSelect(string content, string yStr, string nStr, OnBtnSelectDlg callY, OnBtnSelectDlg callN)
    {
        ShowSelect(content, callY, callN);
        // Runs after the inner ShowSelect, which resets the labels to their defaults, so the
        // custom labels win.
        this.btnY.GetComponentInChildren<Text>().text = yStr;
        this.btnN.GetComponentInChildren<Text>().text = nStr;


    }

    public void ShowSelect(string content, OnBtnSelectDlg callY, OnBtnSelectDlg callN)
    {
        gameObject.SetActive(true);
        msgSelectTr.gameObject.SetActive(true);
        btnY.GetComponentInChildren<Text>().text = "是";
        btnN.GetComponentInChildren<Text>().text = "否";
        msgSelectTr.Find("TextContent").GetComponent<Text>().text = content;
        if (mCallY != null)
        {
            btnY.onClick.RemoveListener(mCallY);
        }
        if (mCallN != null)
        {
            btnN.onClick.RemoveListener(mCallN);
        }

        btnY.onClick.AddListener(mCallY = () =>
        {

            AudioManager.GetInstance().Play("button");
            // A callback returning true keeps the dialog open; a null callback or a false result
            // closes everything.
            if (callY == null || callY() == false)
            {
                Close(true);
            }
        });

        btnN.onClick.AddListener(mCallN = () =>
        {

            AudioManager.GetInstance().Play("button");
            if (callN == null || callN() == false)
            {
                Close(true);
            }
        });

    }

    void Close(bool force = false)
    {
        // Without force, when both parts are open only the tip part closes, leaving the selection
        // visible.
        if (!force && msgTipTr.gameObject.activeSelf && msgSelectTr.gameObject.activeSelf)
        {
            msgTipTr.gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(false);
        msgTipTr.gameObject.SetActive(false);
        msgSelectTr.gameObject.SetActive(false);
        selectTip.gameObject.SetActive(false);
    }

    public void OnTap(Gesture ges)
    {
        // Taps only close the dialog while the tip part is open, but a stored callback runs on any
        // tap.
        if (msgTipTr.gameObject.activeSelf)
            Close(false);
        if (mShowCall != null)
        {
            mShowCall();
            mShowCall = null;
        }
    }

}
