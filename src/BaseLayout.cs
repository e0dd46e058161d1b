using UnityEngine;
using HedgehogTeam.EasyTouch;

public class BaseLayout : MonoBehaviour {
    public GameController gameCtl;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Subclasses override this to react to messages. The base version ignores every message.
    /// </summary>
    public virtual void OnMsgReciver(MessageManager.Type type, object obj)
    {

    }

    public void OnTap(Gesture ges)
    {
        gameObject.SetActive(false);
    }

    
}
