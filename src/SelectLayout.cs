/*
 * Two-button confirmation panel: Show activates it, sets title and content, and stores two
 * callbacks that the buttons call after playing a click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using HedgehogTeam.EasyTouch;
/*
 * 出现确定和取消按钮
 */
public class SelectLayout : MonoBehaviour
{
    public Text textTitle;
    public Text textContent;
    public Button btn1;
    public Button btn2;

    // Use this for initialization

    SelectDelegate mDlg1;
    /// <summary>
    /// Both callbacks are replaced on every Show; the buttons call whichever pair was set last.
    /// </summary>
    SelectDelegate mDlg2;
    public delegate void SelectDelegate();
    /// <summary>
    /// Listeners are attached once and read the delegate fields at click time, so later Show calls
    /// only swap the callbacks rather than adding listeners.
    /// </summary>
    void Awake()
    {
        btn1.onClick.AddListener(() =>
        {
            AudioManager.GetInstance().Play("button");
            mDlg1();
        });
        btn2.onClick.AddListener(() =>
        {
            AudioManager.GetInstance().Play("button");
            mDlg2();
        });
    }



    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {

    }

    public void SetTitle(string title)
    {
        textTitle.text = title;
    }

    public void SetContent(string content)
    {
        textContent.text = content;
    }


    public void Show(string title, string content, string btn1, string btn2, SelectDelegate dlg1, SelectDelegate dlg2)
    {
        gameObject.SetActive(true);
        SetTitle(title);
        SetContent(content);
        mDlg1 = dlg1;
        mDlg2 = dlg2;
    }


    /// <summary>
    /// Only hides the panel; the stored callbacks are kept.
    /// </summary>
    public void Dismiss()
    {
        gameObject.SetActive(false);
    }

    public void OnTap(Gesture ges)
    {
        Dismiss();
    }
}
