/// <summary>
/// Tower kinds: NORMAL builds its listed floors, RANDOM stacks a random count, ITEM does not hurt
/// on landing, BOSS has strong floors.
/// </summary>
public enum EBuilding
{
    NORMAL,
    RANDOM,
    ITEM,
    BOSS
}
