/*
 * Spawns one of four effect prefabs at this object's current position, unparented and unrotated,
 * with one public method per prefab.
 */
using UnityEngine;

public class EffectController : MonoBehaviour
{
	[SerializeField]
	private GameObject idleAttackEffectObj = null;
	[SerializeField]
	private GameObject attack01EffectObj = null;
	[SerializeField]
	private GameObject attack02EffectObj = null;
	[SerializeField]
	private GameObject attack03EffectObj = null;

	/// <summary>
	/// Each call creates a new instance; nothing in this class removes it afterwards.
	/// </summary>
	public void IdleAttackEffect()
	{
		Instantiate(idleAttackEffectObj, transform.position, Quaternion.identity);
	}

	public void Attack01Effect()
	{
		Instantiate(attack01EffectObj, transform.position, Quaternion.identity);
	}

	public void Attack02Effect()
	{
		Instantiate(attack02EffectObj, transform.position, Quaternion.identity);
	}

	public void Attack03Effect()
	{
		Instantiate(attack03EffectObj, transform.position, Quaternion.identity);
	}
}
