/*
 * Hides the boss object and plays every assigned particle system when Bomb is called.
 */
using UnityEngine;

public class DevilDestroyEffect : MonoBehaviour
{
	[SerializeField]
	ParticleSystem[] particles;
	[SerializeField]
	GameObject bossObj;

	public void Bomb()
	{
		bossObj.SetActive(false);
		foreach (var item in particles)
		{
			item.Play();
		}
	}
}
