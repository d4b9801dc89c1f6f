/// <summary>
/// Break and hit feedback for a floor: FlowerParticle at this position with 8 on StageForestInfo,
/// and one fixed clip per sound.
/// </summary>
public class FlowerEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageForestInfo.Instance.FlowerParticle(transform.position, 8);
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
