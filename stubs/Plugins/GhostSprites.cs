// Stand-in for an asset-store afterimage (ghost trail) script: holds its settings, draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class GhostSprites : MonoBehaviour
{
    public Color color;
    public bool isEnable;
    public int trailSize;
    public int spacing;

    private readonly List<Material> materialList = new List<Material>();

    public void AddToMaterialList(Material material)
    {
        materialList.Add(material);
    }
}
