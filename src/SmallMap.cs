/*
 * Layout with a content transform that ignores every message it receives.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmallMap : BaseLayout {
    public Transform contenTr;

    void Start() {
    }

    void Update() {
    }

    public override void OnMsgReciver(MessageManager.Type type, object obj) {

    }
}
