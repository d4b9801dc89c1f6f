/// <summary>
/// Pants costumes; the numbers are saved. Normal is granted on the first run.
/// </summary>
public enum ECostumePants
{
    Normal = 0,
    Knight,
    Ninja,
    Pirate,
    Wizard
}
