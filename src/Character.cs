/*
 * Drives the player figure's jump, shield, attack and landing through a Rigidbody2D and a child
 * Animator. Jump sets isJump and starts JumpCorou, which either cancels the jump while
 * isCrossBuilding is set or makes the collider solid, waits a frame, then makes the body dynamic
 * and applies an upward impulse and advances the jump gauge. FixedUpdate caps falling speed unless
 * DownBounce is in progress and snaps the body back onto the floor, making it kinematic with a
 * trigger collider again. Collisions briefly adopt the other body's gravity scale, which a delayed
 * Velocity call restores to 1.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Character : MonoBehaviour
{
	private Animator anim;
	[HideInInspector]
	public new Transform transform;
	[HideInInspector]
	public new Rigidbody2D rigidbody2D;
	[HideInInspector]
	public new Collider2D collider2D;
	public bool isCrossBuilding;
	public bool isBuildingOnGround;

	public bool isJump { get; private set; }
	public bool isShield { get; private set; }
	public bool isGround { get; private set; }

	/// <summary>
	/// World y below which FixedUpdate treats the body as landed and clamps it back to exactly this
	/// value.
	/// </summary>
	private const float floorHeight = -2.9f;

	public Action jumpAction;

	[SerializeField]
	private GameObject jumpParticleSrc;
	public float limitVelocity = 5f;
	public float jumpForcePower = 1500f;
	public float downForcePower = 500f;

	[HideInInspector]
	public bool isShieldSuccess;

	private bool velocityZero;

	/// <summary>
	/// Starts true so the first floor contact plays no landing sound; every later landing plays it.
	/// </summary>
	private bool landingFirstTimeDontSound = true;

	#region System
	private void Awake()
	{
		anim = GetComponentInChildren<Animator>();
		rigidbody2D = GetComponent<Rigidbody2D>();
		collider2D = GetComponent<Collider2D>();
		transform = GetComponent<Transform>();
		isJump = false;
		isShield = false;

		// The collider stays a trigger while grounded; JumpCorou makes it solid for the jump and
		// landing in FixedUpdate turns it back into a trigger.
		collider2D.isTrigger = true;
	}
	#endregion
	public void Attack()
	{
		anim.SetTrigger("Attack");
		// The int overload excludes the upper bound, so this yields 0 or 1 and each sound plays
		// about half the time.
		switch (UnityEngine.Random.Range(0, 2))
		{
			case 0:
				AudioManager.Instance.PlaySFX("player_weapon1");
				break;
			case 1:
				AudioManager.Instance.PlaySFX("player_weapon2");
				break;
		}
	}
	public void Jump()
	{
		// Blocks a second jump while airborne; isJump is cleared only on landing or by the
		// isCrossBuilding branch of JumpCorou.
		if (isJump)
			return;
		isJump = true;
		anim.SetTrigger("Jump");
		anim.SetBool("isJump", isJump);
		anim.SetBool("JumpReady", false);
		StartCoroutine(JumpCorou());
	}
	public void JumpReady()
	{
		if (isJump)
			return;
		anim.SetBool("JumpReady", true);
		CameraFollow.Instance.CameraZoomIn();
	}

	private IEnumerator JumpCorou()
	{
		// 카메라 줌
		CameraFollow.Instance.CameraIdentity();

		// While crossing a building the jump is cancelled: the animation returns to Idle, isJump
		// is cleared and no force is applied.
		if (isCrossBuilding)
		{
			anim.ResetTrigger("Jump");
			anim.Play("Idle");
			isJump = false;
			anim.SetBool("isJump", isJump);
		}
		else
		{
			AudioManager.Instance.PlaySFX("player_jump");

			Instantiate(jumpParticleSrc, this.transform.position, Quaternion.identity);

			anim.ResetTrigger("Jump");
			collider2D.isTrigger = false;

			// The collider turns solid one frame before the body becomes dynamic and receives its
			// impulse.
			yield return null;

			rigidbody2D.isKinematic = false;
			isGround = false;
			rigidbody2D.AddForce(Vector2.up * jumpForcePower, ForceMode2D.Impulse);
			jumpAction?.Invoke();

			// Each real jump adds one to the gauge; the slider gets the ratio, e.g. 3 of 10 fills
			// 0.3, and SlideOn fires only on the jump that makes the gauge equal jumpMaxGauge.
			PlayerController.Instance.jumpGauge++;
			UIGameManager.Instance.jumpSlideCustomButton.SlideFillAmount((float)PlayerController.Instance.jumpGauge / PlayerController.Instance.jumpMaxGauge);
			if (PlayerController.Instance.jumpGauge == PlayerController.Instance.jumpMaxGauge)
			{
				UIGameManager.Instance.jumpSlideCustomButton.SlideOn();
			}
		}
	}
	/// <summary>
	/// Sets the airborne state and animation without any force, coroutine or gauge change.
	/// </summary>
	public void InAir()
	{
		isJump = true;
		isGround = false;
		anim.SetTrigger("Jump");
		anim.SetBool("isJump", isJump);
		anim.SetBool("JumpReady", false);
	}
	public void ShieldOn()
	{
		isShield = true;
		anim.SetBool("Shield", isShield);
	}
	public void ShieldOff()
	{
		isShield = false;
		anim.SetBool("Shield", isShield);
	}
	private void FixedUpdate()
	{
		// Caps the fall at limitVelocity: with the default 5, a velocity of (2, -8) becomes (0,
		// -5), so horizontal speed is also dropped. DownBounce lifts the cap until landing.
		if (rigidbody2D.velocity.y < -limitVelocity && isShieldSuccess == false)
			rigidbody2D.velocity = Vector2.down * limitVelocity;

		if (transform.position.y < floorHeight)
		{
			// Once snapped to floorHeight the body is kinematic and no longer below the floor, so
			// this block runs once per landing.
			if (landingFirstTimeDontSound == false)
			{
				AudioManager.Instance.PlaySFX("player_land");
			}
			else
			{
				landingFirstTimeDontSound = false;
			}

			rigidbody2D.gravityScale = 1f;
			rigidbody2D.velocity = Vector2.zero;
			rigidbody2D.isKinematic = true;
			Vector3 temp = transform.position;
			temp.y = floorHeight;
			transform.position = temp;
			anim.ResetTrigger("Jump");
			anim.Play("Landing");
			Instantiate(jumpParticleSrc, transform.position, Quaternion.identity);
			isJump = false;
			isGround = true;
			anim.SetBool("isJump", isJump);
			collider2D.isTrigger = true;
			// Clearing the flag on landing restores the fall cap for the next jump.
			isShieldSuccess = false;
		}
	}
	/// <summary>
	/// Zeroes velocity and then applies a downward impulse; the flag keeps FixedUpdate from capping
	/// that speed.
	/// </summary>
	public void DownBounce()
	{
		isShieldSuccess = true;
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.AddForce(Vector3.down * downForcePower, ForceMode2D.Impulse);
	}
	private void OnCollisionEnter2D(Collision2D col)
	{
		// Collisions while falling faster than 15 units per second are ignored entirely.
		if (rigidbody2D.velocity.y < -15f)
			return;
		rigidbody2D.velocity = Vector3.zero;
		// Adopts the other body's gravity scale only above 0.4; Velocity later restores it to 1.
		if (col.rigidbody.gravityScale > 0.4f)
			rigidbody2D.gravityScale = col.rigidbody.gravityScale;
		// Velocity was just zeroed, so y is 0, InverseLerp(20, 0, 0) gives 1 and the delay always
		// comes out as 0.7 seconds.
		float t = Mathf.InverseLerp(20f, 0f, rigidbody2D.velocity.y);
		float time = Mathf.Lerp(0.4f, 0.7f, t);
		// Cancelling the pending call makes the newest collision restart the delay instead of
		// stacking a second restore.
		if (IsInvoking("Velocity"))
			CancelInvoke("Velocity");
		Invoke("Velocity", time);
	}
	public void Velocity()
	{
		if (IsInvoking("Velocity"))
			CancelInvoke("Velocity");
		rigidbody2D.gravityScale = 1f;
	}
	public void CharacterDance()
	{
		anim.Play("Dance");
	}
}
