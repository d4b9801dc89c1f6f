/*
 * Runs a boss building that falls until its first floor reaches y 8, then stops and slides to the
 * hover height targetY. Each hit that drops the first floor's HP fraction to targetRatio starts
 * one random attack: a rain of fireballs from a magic circle, or a teleport dive onto the player.
 * The dive sets isDownSkill and later isDropDown, so the next AfterBounce is taken as the landing
 * and sends the boss back to hovering. OnDisable removes any circle and fireballs still alive, and
 * BeforeDestroy grants a random diamond reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BuildingBossDevil : Building
{
	/// <summary>
	/// Set once the hover height is reached; after that Fixed_Update does nothing.
	/// </summary>
	bool isStop = false;
	float prevGravityScale = 0;
	Animator anim;
	[SerializeField]
	GameObject fireballSrc;
	[SerializeField]
	GameObject magicCirlceSrc;
	[SerializeField]
	GameObject teleportSmokeSrc;
	GhostSprites myGhostSprite;
	SpriteRenderer attackSprite;
	[SerializeField]
	GameObject[] sparkParticles;

	/// <summary>
	/// True from the start of the dive until its landing in AfterBounce; AfterHit starts no pattern
	/// while it is set.
	/// </summary>
	private bool isSkilling = false;

	/// <summary>
	/// Circle from the fireball pattern, kept so OnDisable can remove it if the boss is disabled
	/// mid-pattern.
	/// </summary>
	GameObject magicObj;

	void Start()
	{
		// The animator, ghost trail and "Sprite/Attack" child all come from the first floor, so
		// Start needs floorList to have an entry and that child path to exist.
		anim = floorList[0].GetComponentInChildren<Animator>();

		myGhostSprite = floorList[0].GetComponentInChildren<GhostSprites>();
		myGhostSprite.trailSize = 20;
		var tmpTrans = floorList[0].transform.Find("Sprite").Find("Attack");
		Debug.Log(tmpTrans);
		attackSprite = tmpTrans.GetComponent<SpriteRenderer>();
		// The attack sprite starts fully transparent; PatternCoroutine shows it and AfterBounce
		// hides it again.
		attackSprite.color = new Color(1, 1, 1, 0);
		Debug.Log("attackSprite loading success");
	}

	protected override void BeforeDestroy()
	{
		// The int overload of Random.Range excludes its maximum, so the reward is 75 to 84.
		var randDiamond = Random.Range(75, 85);
		PlayerInfo.Instance.AddDiamond(randDiamond, true, 1.6f, 0.6f);
		GameManager.Instance.DiamondEffect(transform.position);
		UIGameManager.Instance.GetDiamond(randDiamond);
		UIGameManager.Instance.getItemDirectionManager.GetDiamond();
	}

	protected override void Fixed_Update()
	{
		if (isStop)
			return;

		if (floorList.Count > 0)
		{
			if (floorList[0].transform.position.y <= 8.0f)
			{
				// isStop is set in the same step, so the hover tween and the spawn sound start
				// only once.
				StartCoroutine(DeleteGravityVelocity());
				AudioManager.Instance.PlaySFX("devil_boss_spawn");
				isStop = true;
			}
		}
	}

	bool isDownSkill = false;
	bool isDropDown = false;
	float targetY = 2.6f;

	/// <summary>
	/// A bounce outside a dive, or during the dive's teleport wait, only stops the body. A bounce
	/// while dropping is the landing: smoke, idle pose, attack sprite and trail off, then a jump to
	/// y 16 and a 1.1 s glide back to targetY.
	/// </summary>
	public override void AfterBounce()
	{
		if (!isDownSkill)
		{
			rigidbody2D.isKinematic = true;
			rigidbody2D.velocity = Vector2.zero;
			return;
		}

		if (!isDropDown)
		{
			rigidbody2D.isKinematic = true;
			rigidbody2D.velocity = Vector2.zero;
			return;
		}

		isDropDown = false;
		isSkilling = false;

		rigidbody2D.isKinematic = true;
		rigidbody2D.velocity = Vector2.zero;
		Instantiate(teleportSmokeSrc, transform.position, Quaternion.identity);
		anim.Play("Idle");
		attackSprite.color = new Color(1, 1, 1, 0);
		myGhostSprite.isEnable = false;
		transform.position = new Vector3(0, 16, 0);
		transform.DOMoveY(targetY, 1.1f);

		isDownSkill = false;

	}
	/// <summary>
	/// Zeroes velocity and makes the body kinematic so physics does not fight the 0.4 s tween.
	/// </summary>
	IEnumerator DeleteGravityVelocity()
	{
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.isKinematic = true;
		transform.DOMoveY(targetY, 0.4f);
		yield return null;
	}

	/// <summary>
	/// Every spawned fireball goes here so OnDisable can destroy the ones still alive; destroyed
	/// entries compare equal to null and are skipped.
	/// </summary>
	List<GameObject> spawnFireballs = new List<GameObject>();

	/// <summary>
	/// targetRatio is the next HP fraction that triggers a pattern, and each trigger lowers it by
	/// decreaseTargetRatio.
	/// </summary>
	float targetRatio = 0.8f;
	float decreaseTargetRatio = 0.25f;

	public override void AfterHit()
	{
		if (floorList.Count > 0 && !isSkilling)
		{
			// HP left as a fraction in hundredths, e.g. 450 of 1000 HP gives 0.45.
			var ratio = (floorList[0].nowHp * 100 / floorList[0].maxHp).IntValue() / 100f;

			if (ratio <= targetRatio)
			{
				PatternStart();
				// Lowers the threshold past every step already crossed, so one big hit starts only
				// one pattern. Example: at ratio 0.30 with target 0.8, the target becomes 0.55,
				// then 0.30, then 0.05, and the loop stops there.
				if (ratio <= targetRatio)
				{
					targetRatio -= decreaseTargetRatio;
					while (ratio <= targetRatio)
					{
						targetRatio -= decreaseTargetRatio;
					}
				}
			}
		}
	}

	void PatternStart()
	{
		// Random.Range(0, 2) returns 0 or 1, so each pattern is picked half the time.
		if (Random.Range(0, 2) == 0)
		{
			StartCoroutine(FireBallCoroutine());
		}
		else
		{
			StartCoroutine(PatternCoroutine());
		}
	}


	/// <summary>
	/// Keeps the first floor invincible for the whole pattern. It fades the circle in over 0.6 s
	/// and waits 1.2 s, drops ten fireballs 0.4 s apart, then fades the circle out over 0.6 s
	/// before removing it.
	/// </summary>
	IEnumerator FireBallCoroutine()
	{
		anim.CrossFade("Magic", 0.3f);
		floorList[0].isInvincible = true;
		rigidbody2D.velocity = Vector3.zero;
		rigidbody2D.isKinematic = true;
		yield return null;

		transform.DOMoveY(targetY, 1);
		magicObj = Instantiate(magicCirlceSrc, new Vector3(0, 6.3f, 0), Quaternion.identity);

		var circleRenderers = magicObj.GetComponentsInChildren<SpriteRenderer>();

		foreach (var sr in circleRenderers)
		{
			sr.color = new Color(1, 1, 1, 0);
			sr.DOColor(Color.white, 0.6f);
		}

		yield return new WaitForSeconds(1.2f);
		// Started by name so the StopCoroutine("MagicSpark") at the end of this pattern can stop
		// it.
		StartCoroutine("MagicSpark");
		var waitForSeconds = new WaitForSeconds(0.4f);
		for (int i = 0; i < 10; i++)
		{
			// Random.Range(0, 3) gives 0, 1 or 2, so each fireball starts in one of three lanes: x
			// -2.8, 0 or 2.8, at y 14.
			var fireball = Instantiate(fireballSrc, new Vector3(-2.8f + 2.8f * Random.Range(0, 3), 14, 0), Quaternion.identity);
			var cs = fireball.GetComponent<FloorFireBall>();
			spawnFireballs.Add(fireball);
			cs.transform.localScale = Vector3.one;
			cs.rigidbody2D.velocity = Vector3.down * 20.0f;
			yield return waitForSeconds;
		}

		foreach (var sr in circleRenderers)
		{
			sr.DOColor(new Color(1, 1, 1, 0), 0.6f);
		}

		yield return new WaitForSeconds(0.6f);
		Destroy(magicObj);
		anim.CrossFade("Idle", 0.3f);
		floorList[0].isInvincible = false;

		StopCoroutine("MagicSpark");


		yield break;
	}

	/// <summary>
	/// Loops until stopped, spawning two random spark prefabs 0.8 left and right of the boss and
	/// 2.2 above it, each at a random rotation.
	/// </summary>
	IEnumerator MagicSpark()
	{
		while (true)
		{
			AudioManager.Instance.PlaySFX("player_lightning");
			var i = Random.Range(0, sparkParticles.Length);
			Instantiate(sparkParticles[i], transform.position + new Vector3(-0.8f, 2.2f, 0), Quaternion.Euler(0, 0, Random.Range(0f, 360f)));
			i = Random.Range(0, sparkParticles.Length);
			Instantiate(sparkParticles[i], transform.position + new Vector3(0.8f, 2.2f, 0), Quaternion.Euler(0, 0, Random.Range(0f, 360f)));
			yield return new WaitForSeconds(Random.Range(0.6f, 0.3f));
		}
	}

	/// <summary>
	/// Clears the objects left by an unfinished fireball pattern, so none outlive the boss.
	/// </summary>
	private void OnDisable()
	{
		if (magicObj != null)
		{
			Destroy(magicObj);
		}

		for (int i = 0; i < spawnFireballs.Count; i++)
		{
			if (spawnFireballs[i] != null)
			{
				Destroy(spawnFireballs[i]);
			}
		}

		spawnFireballs.Clear();

	}

	/// <summary>
	/// The first floor is invincible while the boss hides at y 2222 with the attack sprite and
	/// trail shown. After 0.8 s it reappears 9 above the player and falls at 40 under physics.
	/// isDropDown marks the next bounce as the landing, and invincibility ends as the fall begins.
	/// </summary>
	IEnumerator PatternCoroutine()
	{
		floorList[0].isInvincible = true;
		isDownSkill = true;
		isSkilling = true;
		rigidbody2D.isKinematic = true;

		yield return new WaitForSeconds(0.4f);
		anim.Play("Attack");

		Instantiate(teleportSmokeSrc, transform.position, Quaternion.identity);
		transform.position = new Vector3(0, 2222, 0);
		attackSprite.color = Color.white;
		myGhostSprite.isEnable = true;

		yield return new WaitForSeconds(0.8f);
		transform.position = PlayerController.Instance.transform.position + new Vector3(0, 9, 0);

		rigidbody2D.velocity = Vector2.down * 40f;
		rigidbody2D.isKinematic = false;
		limitVelocity = 50;

		isDropDown = true;
		floorList[0].isInvincible = false;
	}
}
