/*
 * Break effect for a steampunk block. On breaking it spawns Type03Particle at the block's position
 * with 14, and skips this when no StageSteamPunkInfo instance exists. It plays named sounds for
 * hits, breaking and landing.
 */
using UnityEngine;

public class AirShip1Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if(StageSteamPunkInfo.Instance)
        {
            StageSteamPunkInfo.Instance.Type03Particle(transform.position, 14);
        }
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("wood_break1");
    }

    public override void HitSound()
    {
        AudioManager.Instance.PlaySFX("wood_hit1");
    }

    public override void OnGroundSound()
    {
        AudioManager.Instance.PlaySFX("building_down");
    }
}
