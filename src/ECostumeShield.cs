/// <summary>
/// Shield costumes; the numbers are saved. DEFAULT is granted on the first run.
/// </summary>
public enum ECostumeShield
{
    DEFAULT = 0,
    WOOD,
    IRON,
    GOLD,
    DRAGON
}
