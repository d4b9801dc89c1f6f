/*
 * Break, hit and landing feedback for a floor: a WoodParticle burst at this position with 22 when
 * a StageForestInfo instance exists, plus fixed break and landing clips.
 */
using UnityEngine;

public class WoodEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if (StageForestInfo.Instance)
        {
            StageForestInfo.Instance.WoodParticle(transform.position, 22);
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
