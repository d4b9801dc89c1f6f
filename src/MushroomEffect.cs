/// <summary>
/// Break and hit feedback for a floor: MushroomParticle at this position with 6 on StageForestInfo,
/// and one fixed clip per sound.
/// </summary>
public class MushroomEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageForestInfo.Instance.MushroomParticle(transform.position, 6);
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
