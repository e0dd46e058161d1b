/// <summary>
/// Armor item with a float value; its constructor marks it unusable in battle.
/// </summary>
public class ArmorItems : Items
{
    public float value;

    public ArmorItems() {
        canBattle = false;
    }

}
