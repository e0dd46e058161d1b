/// <summary>
/// Base item data shared by every item kind; Use does nothing and returns false unless a subclass
/// overrides it.
/// </summary>
public class Items
{
    public string name;
    public int count = 1;
    public int obbs;
    public float percent;
    public int value;
    public int round;
    public int price;
    public bool canBattle = true;
    public bool canAttack;
    public string des;
    public ItemsType type;
    public Items() {
    }

    public virtual bool Use(BattleGroupEntity e, bool isBattle) {
        return false;
    }
}
