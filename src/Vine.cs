/*
 * Hazard whose 2D trigger collider starts disabled and is toggled by public methods; a trigger
 * contact hurts the character, shakes the camera and disables the collider again.
 */
using UnityEngine;

public class Vine : MonoBehaviour
{
	[SerializeField]
	Collider2D col;

	private void Awake()
	{
		if (col)
			col.enabled = false;
	}

	public void EnableCollider()
	{
		if (col)
			col.enabled = true;
	}

	public void DisableCollider()
	{
		if (col)
			col.enabled = false;
	}

	/// <summary>
	/// Scale is 1 when the parent's y scale is at least 2 and 0.5 otherwise, so a parent y scale of
	/// 1.5 gives 0.5; a parent transform is required.
	/// </summary>
	public void ParticlePlay()
	{
		float scale = 1.0f;
		if (transform.parent.localScale.y >= 2)
		{
			scale = 1.0f;
		}
		else
		{
			scale = 0.5f;
		}
		StageForestInfo.Instance.VineParticle(transform.position, transform.up, scale);
	}

	/// <summary>
	/// The parameter shadows the field, hence this.col; switching it off makes one contact count
	/// once until EnableCollider runs.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		UIGameManager.Instance.HitCharacter();
		UIGameManager.Instance.HitBloodScreen();
		GameManager.Instance.ShakeRotateCamera(2.5f, 0.4f);
		if (this.col)
			this.col.enabled = false;
	}
}
