/// <summary>
/// Weapon item; its constructor marks it unusable in battle.
/// </summary>
public class WeaponItems : Items
{
    public WeaponItems()
    {
        canBattle = false;
    }
}
