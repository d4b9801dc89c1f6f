/*
 * Sets the assigned GhostSprites' isEnable flag to false when GhostOff is called.
 */
using UnityEngine;

public class AxeGhostTemp : MonoBehaviour
{
    [SerializeField]
    GhostSprites ghostSprite = null;

    public void GhostOff()
    {
        ghostSprite.isEnable = false;
    }
}
