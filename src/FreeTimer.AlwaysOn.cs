public partial class FreeTimer : Entity {
    void Awake() {
        // Always-on mode makes Entity.FixedUpdate advance the game clock every tick, whether or
        // not an action runs.
        mIsAwalys = true;
    }
}
