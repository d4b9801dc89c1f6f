/*
 * Break feedback that asks StageHellInfo, when one exists, for its Type03Particle burst with
 * argument 14. It plays wood sounds, and a "building_down" sound on ground.
 */
using UnityEngine;

public class Spider1Effect : FloorBreakEffect
{
	public override void BrokenEffect()
	{
		if (StageHellInfo.Instance)
			StageHellInfo.Instance.Type03Particle(transform.position, 14);
	}
	public override void BrokenSound()
	{
		AudioManager.Instance.PlaySFX("wood_break1");
	}
	public override void HitSound()
	{
		AudioManager.Instance.PlaySFX("wood_hit1");
	}
	public override void OnGroundSound()
	{
		AudioManager.Instance.PlaySFX("building_down");
	}
}
