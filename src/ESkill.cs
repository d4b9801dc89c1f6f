/// <summary>
/// Weapon skills, one per weapon family: sword, axe, spear, staff.
/// </summary>
public enum ESkill
{
    CRITICAL_BUFF,
    ONEPUNCHMAN,
    GIGANTIC,
    SPELL_FLAME
}
