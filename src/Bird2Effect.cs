/// <summary>
/// Gives a floor its break, hit and landing feedback: Bird02Particle at this position with 14 when
/// a StageSkyInfo instance exists, and one fixed clip per sound.
/// </summary>
public class Bird2Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if (StageSkyInfo.Instance)
        {
            StageSkyInfo.Instance.Bird02Particle(transform.position, 14);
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
