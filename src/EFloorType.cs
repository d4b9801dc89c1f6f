/// <summary>
/// NORMAL floors break, ITEM floors also give diamonds, NEVERBREAK floors take no damage.
/// </summary>
public enum EFloorType
{
    NORMAL,
    ITEM,
    NEVERBREAK
}
