/// <summary>
/// Break and hit feedback for a floor: Squid01Particle at this position with 14 on
/// StageDeepSeatInfo, and one fixed clip per sound.
/// </summary>
public class SquidEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageDeepSeatInfo.Instance.Squid01Particle(transform.position, 14);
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
