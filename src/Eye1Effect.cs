/*
 * Break feedback that asks StageHellInfo, when one exists, for its Type02Particle burst with
 * argument 14, plus wood sounds.
 */
using UnityEngine;

public class Eye1Effect : FloorBreakEffect
{
	public override void BrokenEffect()
	{
		if (StageHellInfo.Instance)
			StageHellInfo.Instance.Type02Particle(transform.position, 14);
	}
	public override void BrokenSound()
	{
		AudioManager.Instance.PlaySFX("wood_break1");
	}
	public override void HitSound()
	{
		AudioManager.Instance.PlaySFX("wood_hit1");
	}
}
