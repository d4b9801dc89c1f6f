using System;
using UnityEngine;

/// <summary>
/// One pants costume with its leg sprites; price as in CostumeHeadData.
/// </summary>
[Serializable]
public class CostumePantsData
{
    public ECostumePants key;
    public string name;
    public EGetCostumeType type;
    public int price;
    public Sprite icon;
    public Sprite butt;
    public Sprite left_foot;
    public Sprite left_leg1;
    public Sprite left_leg2;
    public Sprite right_foot;
    public Sprite right_leg1;
    public Sprite right_leg2;
}
