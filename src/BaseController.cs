using UnityEngine;

/// <summary>
/// A controller that listens to MessageManager from Awake on.
/// </summary>
public class BaseController : MonoBehaviour {

    protected void Awake() {
        MessageManager.GetInstance().AddListener(OnMsgReceive);
    }

    protected virtual void OnMsgReceive(MessageManager.Type type, object obj) {
    }
}
