/// <summary>
/// Store packs; a member's name is its saved "BOUGHT" key. No pack is named by the code yet.
/// </summary>
public enum EStorePack
{
}
