/// <summary>
/// Pet ids; the numbers are saved. 1 to 10 can be drawn, PEGASUS (11) comes only from owning
/// DRAGONREAPER and ANGELCAT, and END marks the end.
/// </summary>
public enum EPet
{
    NONE = 0,
    PUPPY,
    KITTY,
    CHICK,
    BUNNY,
    PENGUIN,
    FOX,
    OWL,
    PANDA,
    DRAGONREAPER,
    ANGELCAT,
    PEGASUS = 11,
    END
}
