/*
 * Holds a list of sorting layer names and the currently selected name.
 */
using UnityEngine;

public class MeshRendererSortingLayer : MonoBehaviour
{
    [SerializeField]
    public string[] sortingLayerNamess;
    [SerializeField]
    public string currentSortingLayer = string.Empty;

}
