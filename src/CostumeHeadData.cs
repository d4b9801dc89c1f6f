using System;
using UnityEngine;

/// <summary>
/// One head costume. price is gold or diamonds, or for ADVERTISEMENT the number of ads to watch.
/// </summary>
[Serializable]
public class CostumeHeadData
{
    public ECostumeHead key;
    public string name;
    public EGetCostumeType type;
    public int price;
    public Sprite icon;
    public Sprite head;
}
