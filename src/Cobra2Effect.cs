/*
 * Break effect for a desert block. On breaking it spawns Cobra02Particle at the block's position
 * with 14, and skips this when no StageDesertInfo instance exists. It plays named sounds for hits,
 * breaking and landing.
 */
using UnityEngine;

public class Cobra2Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if (StageDesertInfo.Instance)
        {
            StageDesertInfo.Instance.Cobra02Particle(transform.position, 14);
        }
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("slime_break");
    }

    public override void HitSound()
    {
        AudioManager.Instance.PlaySFX("forest_mushroom_hit");
    }

    public override void OnGroundSound()
    {
        AudioManager.Instance.PlaySFX("building_down");
    }
}
