/// <summary>
/// Break and hit feedback for a floor: IronMushroomParticle at this position with 6, and a hit clip
/// of its own instead of the shared one.
/// </summary>
public class MushroomIronEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageForestInfo.Instance.IronMushroomParticle(transform.position, 6);
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("slime_break");
    }
    public override void HitSound()
    {
        AudioManager.Instance.PlaySFX("stage_iron_hit");
    }
}
