using System;
using UnityEngine;

/// <summary>
/// One shield costume; a null shield sprite keeps the previous one. price as in CostumeHeadData.
/// </summary>
[Serializable]
public class CostumeShieldData
{
    public ECostumeShield key;
    public string name;
    public EGetCostumeType type;
    public int price;
    public Sprite icon;
    public Sprite shield;
}
