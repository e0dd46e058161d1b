/// <summary>
/// 回血道具
/// </summary>
public class RecoveryItems : Items
{
    public int addHp;
    public float addHpPercent;

    public RecoveryItems() {
    }

    /// <summary>
    /// Heals the entity by addHp and shows green floating text, then returns true; zero or negative
    /// addHp leaves it untouched and returns false.
    /// </summary>
    public override bool Use(BattleGroupEntity e, bool isBattle) {
        bool isUse = false;
        if (addHp > 0) {
            //回血
            JumpText.Jump(e.transform, JumpTextColor.Green, 1, "生命+" + addHp);
            e.ChangeHp(addHp);
            isUse = true;
        }
        return isUse;
    }
}
