/// <summary>
/// The five costume slots, numbered 0 to 4: head, clothes, pants, hat and shield.
/// </summary>
public enum ECostumeType
{
    Head,
    Clothes,
    Pants,
    HAT,
    SHIELD
}
