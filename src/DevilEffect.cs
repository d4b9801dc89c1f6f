/*
 * Break feedback for the devil floor: spawns the effect prefab at its position, shakes the camera,
 * and plays wood break and hit sounds.
 */
using UnityEngine;

public class DevilEffect : FloorBreakEffect
{
	[SerializeField]
	GameObject effect;

	public override void BrokenEffect()
	{
		Instantiate(effect, transform.position, Quaternion.identity);
		GameManager.Instance.ShakePositionCamera(0.9f, 1.8f);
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
