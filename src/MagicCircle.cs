/*
 * Collects every child sprite renderer on wake into a public array for other code.
 */
using UnityEngine;
using DG.Tweening;

public class MagicCircle : MonoBehaviour
{
    public SpriteRenderer[] spriteRenderers;

    // Use this for initialization
    void Awake()
    {
        spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
    }
}
