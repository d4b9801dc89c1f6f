/*
 * Break, hit and landing feedback for a floor: a Fish02Particle burst at this position when a
 * StageDeepSeatInfo instance exists, plus fixed break and landing clips.
 */
using UnityEngine;

public class Fish2Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if (StageDeepSeatInfo.Instance)
        {
            StageDeepSeatInfo.Instance.Fish02Particle(transform.position, 14);
        }
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("wood_break1");
    }

    public override void HitSound()
    {
        // Random.Range with int bounds excludes the top, so 0, 1 and 2 each come up about a third
        // of the time, which varies the hit clip.
        switch (UnityEngine.Random.Range(0, 3))
        {
            case 0:
                AudioManager.Instance.PlaySFX("wood_hit1");
                break;
            case 1:
                AudioManager.Instance.PlaySFX("wood_hit2");
                break;
            case 2:
                AudioManager.Instance.PlaySFX("wood_hit3");
                break;
        }
    }

    public override void OnGroundSound()
    {
        AudioManager.Instance.PlaySFX("building_down");
    }
}
