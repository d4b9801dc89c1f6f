/// <summary>
/// Pet bonuses read by PlayerController.SetPetData.
/// </summary>
public enum EPetAbility
{
    ATTACKPOWER,
    CRITICAL,
    GOLDBONUS,
    SHIELDCOOLTIME,
    BONUSHEART
}
