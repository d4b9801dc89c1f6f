/// <summary>
/// Weapon class and pet grade; the names are shown as they are.
/// </summary>
public enum EObjectClass
{
    S,
    A,
    B,
    C
}
