using System;
using UnityEngine;

/// <summary>
/// One pet. petAbilityValues runs parallel to petAbilitys: ATTACKPOWER and GOLDBONUS are fractions
/// (0.1 = 10%), CRITICAL is a chance out of 100, SHIELDCOOLTIME is seconds off the 1.3 s shield
/// cooldown, BONUSHEART is a count of hearts.
/// </summary>
[Serializable]
public class PetData
{
    public EPet key;
    public string name;
    public string content;
    public EObjectClass grade;
    public Sprite icon;
    public GameObject petPrefabs;
    public EPetAbility[] petAbilitys;
    public float[] petAbilityValues;
}
