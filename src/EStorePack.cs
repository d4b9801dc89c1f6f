/// <summary>
/// Store packs; a member's name is its saved "BOUGHT" key.
/// </summary>
public enum EStorePack
{
    REMOVE_ADS,
    DOUBLE_COIN,
    DIAMOND
}
