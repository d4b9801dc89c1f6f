using System;
using UnityEngine;

/// <summary>
/// Colours of a costume slot for one way of obtaining it.
/// </summary>
[Serializable]
public struct SlotColor
{
    public Color outlineColor;
    public Color insideHaveColor;
    public Color insideHaveNotColor;
}
