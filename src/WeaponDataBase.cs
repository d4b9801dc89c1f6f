using System;
using UnityEngine;

/// <summary>
/// Fixed data of one weapon; weaponName is also its LanguageManager word id.
/// </summary>
[Serializable]
public class WeaponDataBase
{
    public EWeapon weaponKey;
    public string weaponName;
    public EObjectClass weaponClass;
    public int weaponDefaultDamage;
    public ESkill weaponSkill;
    public Sprite weaponSprite;
}
