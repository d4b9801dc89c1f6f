/*
 * Uses the inspector renderer, or else the first SpriteRenderer found on this object or its
 * children.
 */
using UnityEngine;

[System.Serializable]
public class ShieldBase : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;

    private void Awake()
    {
        if(spriteRenderer == null) { 
            spriteRenderer = GetComponentInChildren<SpriteRenderer>(); 
        }
    }
}
