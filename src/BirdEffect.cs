/// <summary>
/// Gives a floor its break, hit and landing feedback: Bird01Particle at this position with 14 when
/// a StageSkyInfo instance exists, and one fixed clip per sound.
/// </summary>
public class BirdEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if (StageSkyInfo.Instance)
        {
            StageSkyInfo.Instance.Bird01Particle(transform.position, 14);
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
