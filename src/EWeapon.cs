/// <summary>
/// Weapon ids: four families of four tiers (_01 class C up to _04 class S), one family per row of
/// the four-wide grid, then the legendary weapon that is never shown in the grid. The numbers
/// are saved, so the order must not change.
/// </summary>
public enum EWeapon
{
    SWORD_01 = 0,
    SWORD_02,
    SWORD_03,
    SWORD_04,
    AXE_01,
    AXE_02,
    AXE_03,
    AXE_04,
    SPEAR_01,
    SPEAR_02,
    SPEAR_03,
    SPEAR_04,
    STICK_01,
    STICK_02,
    STICK_03,
    STICK_04,
    ROYALBLADE = 16
}
