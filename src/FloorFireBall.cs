/*
 * Makes a spinning fireball floor. It is destroyed on its first trigger contact, which also
 * flashes the hit UI and shakes the camera, or once its lower edge passes y -2.9. Either way the
 * break effect and sound play if a FloorBreakEffect is attached.
 */
using UnityEngine;

public class FloorFireBall : Floor
{
	[HideInInspector]
	public Rigidbody2D rigidbody2D;
	[HideInInspector]
	public Transform transform;
	[HideInInspector]
	public Transform pivotTrans;
	FloorBreakEffect effect;
	Collider2D collider2D;
	CircleCollider2D circleCollider;

	protected override void Awake()
	{

		base.Awake();
		effect = GetComponent<FloorBreakEffect>();
		transform = GetComponent<Transform>();
		rigidbody2D = GetComponent<Rigidbody2D>();
		collider2D = GetComponentInChildren<Collider2D>();
		circleCollider = GetComponentInChildren<CircleCollider2D>();
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// Destroy takes effect at the end of the frame, so Effect can still read this position.
		Destroy(gameObject);
		Effect();
		UIGameManager.Instance.HitCharacter();
		UIGameManager.Instance.HitBloodScreen();
		GameManager.Instance.ShakeRotateCamera(2.5f, 0.4f);
	}

	void Update()
	{
		// 1080 degrees a second is three turns a second.
		transform.Rotate(0, 0, 1080 * Time.deltaTime);
	}

	void FixedUpdate()
	{
		var pos = transform.position;
		// Radius times x scale, halved, sets the edge, e.g. radius 0.5 at scale 1 removes the ball
		// once its centre is below -2.65.
		if (pos.y - circleCollider.radius * transform.localScale.x / 2f < -2.9f)
		{
			Destroy(gameObject);
			Effect();
			GameManager.Instance.ShakeRotateCamera(2.5f, 0.4f);
		}

	}

	void Effect()
	{
		if (effect)
		{
			effect.BrokenEffect();
			effect.BrokenSound();
		}
	}
}
