using System;
using UnityEngine;

/// <summary>
/// One clothes costume with its body part sprites; price as in CostumeHeadData.
/// </summary>
[Serializable]
public class CostumeClothesData
{
    public ECostumeClothes key;
    public string name;
    public EGetCostumeType type;
    public int price;
    public Sprite icon;
    public Sprite body;
    public Sprite neck;
    public Sprite left_arm;
    public Sprite left_elbow;
    public Sprite left_hand;
    public Sprite right_arm;
    public Sprite right_elbow;
    public Sprite right_hand;
}
