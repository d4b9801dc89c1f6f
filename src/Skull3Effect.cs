/*
 * Break feedback that asks StageHellInfo, when one exists, for its Level03Particle burst with
 * argument 14, plus wood sounds.
 */
using UnityEngine;

public class Skull3Effect : FloorBreakEffect
{
	public override void BrokenEffect()
	{
		if (StageHellInfo.Instance)
			StageHellInfo.Instance.Level03Particle(transform.position, 14);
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
