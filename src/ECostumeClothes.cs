/// <summary>
/// Clothes costumes; the numbers are saved. Normal is granted on the first run.
/// </summary>
public enum ECostumeClothes
{
    Normal = 0,
    Knight,
    Ninja,
    Pirate,
    Wizard
}
