using System;
using UnityEngine;

/// <summary>
/// One hat costume; a null hat sprite hides the hat. price as in CostumeHeadData.
/// </summary>
[Serializable]
public class CostumeHatData
{
    public ECostumeHat key;
    public string name;
    public EGetCostumeType type;
    public int price;
    public Sprite icon;
    public Sprite hat;
}
