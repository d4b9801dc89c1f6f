using UnityEngine;

/// <summary>
/// Break effect that calls StageSkyInfo's BossParticle at the block's position with 22 when the
/// block breaks, and plays named sounds for breaking and hits.
/// </summary>
public class EagleEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageSkyInfo.Instance.BossParticle(transform.position, 22);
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
