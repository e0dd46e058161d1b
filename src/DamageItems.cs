/// <summary>
/// Item subtype carrying a float damage amount.
/// </summary>
public class DamageItems : Items
{
    public float damage;
}
