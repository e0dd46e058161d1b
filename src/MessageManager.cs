/*
 * Lazily created singleton message bus. Listeners register a MessageDelegate, and SendMessage
 * calls each one with a Type value and an optional payload.
 */
using System.Collections.Generic;

public class MessageManager {
    private List<MessageDelegate> mDelegates;
    private static MessageManager mManager;

    private MessageManager() {
        mDelegates = new List<MessageDelegate>();
    }

    public static MessageManager GetInstance() {
        if (mManager == null) {
            mManager = new MessageManager();
        }
        return mManager;
    }

    public void SendMessage(Type type, object obj) {
        // Runs from the last listener to the first, so newer listeners hear a message first. A
        // listener added during dispatch is not called until the next message, and one that
        // removes itself does not make the loop skip the others.
        for (int i = mDelegates.Count - 1; i >= 0; i--) {
            MessageDelegate dlg = mDelegates[i];
            dlg(type, obj);
        }
    }

    public void AddListener(MessageDelegate dlg) {
        // Duplicates are allowed and each one is called; RemoveListener drops only the first
        // match.
        mDelegates.Add(dlg);
    }

    public void RemoveListener(MessageDelegate dlg) {
        mDelegates.Remove(dlg);
    }

    public enum Type {
        Action_StartSearch,
        Action_PreBattle,
        Action_PreSingleBattle,
        Action_StartBattle,
        Action_PreTiGuan,
        Action_ShowResult,
        Action_EndBattle,
        Action_GoToCity,
        Action_ForceStop,
        Pack_AddItems,
        Pack_UseItems,
        Pack_Open,
        Pack_CountChange,
        Shop_Open,
        Team_Open,
        UnitInfo_Open,
        UnitInfo_Open_Look,
        City_Leave,
        City_GetTo,
        Status_Hunger,
        Status_Gold,
        Status_Medicine,
        Status_Food,

        Round_End,
        Game_Over,
        Game_Next
    }
}
