using UnityEngine;

/// <summary>
/// Break effect that calls StageDesertInfo's Ammo01Particle at the block's position with 14 when
/// the block breaks, and plays named sounds for breaking and hits.
/// </summary>
public class AmmoniteEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageDesertInfo.Instance.Ammo01Particle(transform.position, 14);
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("slime_break");
    }

    public override void HitSound()
    {
        AudioManager.Instance.PlaySFX("forest_mushroom_hit");
    }
}
