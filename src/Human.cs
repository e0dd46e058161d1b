/*
 * A plain Entity that only runs the base Start to find the game controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class Human : Entity {

    void Start() {
        base.Start();
    }

    void Update() { }
}
