/// <summary>
/// How a costume is obtained. Gem is the same value as DIAMOND.
/// </summary>
public enum EGetCostumeType
{
    DIAMOND = 0,
    GOLD,
    ADVERTISEMENT,
    Gem = DIAMOND
}
