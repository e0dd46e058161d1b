/*
 * Builds a list of dialog items (lines, one-, two- and three-way choices, and place entries) that
 * can be read in order with Next or taken from the front with Pop. The public constructor also
 * creates a child StoryTask through the other constructor and keeps the player team's pack; that
 * child gets neither a child nor a pack. PreBattle and PreSingleBattle record a battle name and
 * broadcast the matching team through MessageManager.
 */
using System.Collections.Generic;
using UnityEngine.Events;

public class StoryTask
{
    protected ChapterDialogView mChapterDialog;
    protected int mCurrPos;
    protected StoryTask mChildTask;
    protected GameController mGameCtl;
    protected string mCurrentBattle;
    protected Pack mPack;

    protected List<DialogItem> mDialogList = new List<DialogItem>();

    /// <summary>
    /// isChild is not read; this constructor only sets the controller and the dialog view, leaving
    /// mChildTask and mPack null.
    /// </summary>
    public StoryTask(bool isChild, GameController gameCtl)
    {
        mGameCtl = gameCtl;
        mChapterDialog = gameCtl.chapterView;
    }

    public StoryTask(GameController gameCtl)
    {
        mGameCtl = gameCtl;
        mChapterDialog = gameCtl.chapterView;
        SetChildStoryTask(new StoryTask(true,gameCtl));
        mPack = gameCtl.GetPlayerTeam().GetPack();
    }

    public void SetChildStoryTask(StoryTask child)
    {
        this.mChildTask = child;
    }

    public StoryTask GetChildTask()
    {
        return mChildTask;
    }

    /// <summary>
    /// Unlike AddDialog, shows the line at once through the chapter view and does not queue it.
    /// </summary>
    public NormalDlgItem ShowDialog(string roleName,string content)
    {
        NormalDlgItem item = new NormalDlgItem();
        item.roleName = roleName;
        item.content = content;
        mChapterDialog.ShowDialog(item);
        return item;
    }

    public NormalDlgItem AddDialog(string roleName, string content)
    {
        NormalDlgItem item = new NormalDlgItem();
        item.roleName = roleName;
        item.content = content;
        mDialogList.Add(item);
        return item;
    }

    public NormalDlgItem AddDialog(string roleName,string content,OnDailogClickDlg click)
    {
        // The click handler is set on the same item object that was just queued, so the list entry
        // carries it.
        NormalDlgItem item = AddDialog(roleName,content);
        item.click = click;
        return item;
    }

    public SelectDlgItem AddSltDlg(string str,OnBtnClickDlg call)
    {
        SelectDlgItem item = new SelectDlgItem();
        item.str = str;
        item.call = call;
        mDialogList.Add(item);
        return item;
    }

    public Select2DlgItem AddSlt2Dlg(string strL,string strR,OnBtnClickDlg callL,OnBtnClickDlg callR)
    {
        Select2DlgItem item = new Select2DlgItem();
        item.strL = strL;
        item.strR = strR;
        item.callL = callL;
        item.callR = callR;
        mDialogList.Add(item);
        return item;
    }

    public Select3DlgItem AddSlt3Dlg(string strL,string strM,string strR, OnBtnClickPosDlg call)
    {
        Select3DlgItem item = new Select3DlgItem();
        item.strL = strL;
        item.strM = strM;
        item.strR = strR;
        item.call = call;
        mDialogList.Add(item);
        return item;
    }

    public void AddPlace(string keyName, UnityAction call)
    {
        PlaceDlgItem item = new PlaceDlgItem();
        item.keyName = keyName;
        item.call = call;
        mDialogList.Add(item);
    }

    public List<DialogItem> GetDialogList()
    {
        return mDialogList;
    }

    /// <summary>
    /// Reads forward with a cursor and does not remove items; with 2 items, the third call returns
    /// null.
    /// </summary>
    public DialogItem Next()
    {
        if(mCurrPos >= mDialogList.Count)
        {
            return null;
        }
        else
        {
            return mDialogList[mCurrPos++];
        }
    }

    /// <summary>
    /// Removes from the front and does not move mCurrPos, so after a Pop the cursor that Next uses
    /// points at shifted items.
    /// </summary>
    public DialogItem Pop()
    {
        if(mDialogList.Count == 0)
        {
            return null;
        }
        DialogItem item =  mDialogList[0];
        mDialogList.RemoveAt(0);
        return item;
    }

    /// <summary>
    /// Empty here; subclasses override it to react to messages.
    /// </summary>
    public virtual void OnMsgReceive(MessageManager.Type type, object obj)
    {
    }

    public void PreBattle(string name)
    {
        mCurrentBattle = name;
        // The team is looked up by name in TeamManager and sent as the message payload.
        MessageManager.GetInstance().SendMessage(MessageManager.Type.Action_PreBattle, TeamManager.GetInstance().GetTeam(mCurrentBattle));
    }

    public void PreSingleBattle(string name)
    {
        mCurrentBattle = name;
        MessageManager.GetInstance().SendMessage(MessageManager.Type.Action_PreSingleBattle, TeamManager.GetInstance().GetTeam(mCurrentBattle));
    }
}
