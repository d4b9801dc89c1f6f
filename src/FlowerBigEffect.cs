/// <summary>
/// Break and hit feedback for a floor: FlowerBigParticle at this position with 14 on
/// StageForestInfo, and one fixed clip per sound.
/// </summary>
public class FlowerBigEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageForestInfo.Instance.FlowerBigParticle(transform.position, 14);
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
