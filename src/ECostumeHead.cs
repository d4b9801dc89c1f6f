/// <summary>
/// Head costumes; the numbers are saved. Normal is granted on the first run.
/// </summary>
public enum ECostumeHead
{
    Normal = 0,
    Blond,
    Elf,
    Skull,
    Robot
}
