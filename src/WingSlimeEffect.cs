/*
 * Break effect for a sky block. On breaking it spawns WingSlime01Particle at the block's position
 * with 14, and skips this when no StageSkyInfo instance exists. It plays named sounds for hits,
 * breaking and landing.
 */
using UnityEngine;

public class WingSlimeEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if(StageSkyInfo.Instance)
        {
            StageSkyInfo.Instance.WingSlime01Particle(transform.position, 14);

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
