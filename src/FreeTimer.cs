using UnityEngine;

public class FreeTimer : MonoBehaviour {
    public int RewardTime = 10;

    void Update() {
    }
}
