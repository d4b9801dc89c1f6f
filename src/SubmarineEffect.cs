/// <summary>
/// Break and hit feedback for the submarine boss floor: BossParticle at this position with 22, and
/// one fixed clip per sound.
/// </summary>
public class SubmarineEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageDeepSeatInfo.Instance.BossParticle(transform.position, 22);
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
