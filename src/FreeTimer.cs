/*
 * Declares a partial Entity subclass with RewardTime set to 10; its Update here does nothing.
 */
using UnityEngine;

public partial class FreeTimer : Entity {
    public int RewardTime = 10;

    void Update() {
    }
}
