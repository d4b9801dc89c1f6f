/// <summary>
/// Hat costumes; the numbers are saved. NONE (no hat) is granted on the first run.
/// </summary>
public enum ECostumeHat
{
    NONE = 0,
    HELMET,
    CROWN,
    WIZARD,
    PIRATE
}
