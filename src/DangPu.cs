/*
 * A building whose click listener is empty, so tapping it does nothing.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

public class DangPu : BuildEntity {
    void Start() {
        base.Start();
        SetListener(() => {
        });
    }

    void Update() { }
}
