/*
 * One breakable segment of a Building. Awake caches the renderers, gives each a flashing shader,
 * finds the model, animator and break effect, and may swap in an alternate sprite. Hit lowers
 * nowHp and shows damage numbers, particles, shake and flash. When HP reaches zero it awards score
 * and coins and hands the floor to its building's DestroyMe, and it returns true so callers know
 * the floor died.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Floor : MonoBehaviour
{
    #region Variables
    [HideInInspector] public Building myBuilding;
    #endregion

    #region Public Fields
    public BigInteger maxHp;
    public EFloorType myType;
    [HideInInspector] public SpriteRenderer[] spriteRenderer;
    [HideInInspector] public FloorBreakEffect fbe;
    #endregion

    #region Private Fields
    private Shader shaderSpriteCustom;
    private Animator anim;
    /// <summary>
    /// Checked after isOnePunch, so a one-punch floor still breaks while invincible.
    /// </summary>
    public bool isInvincible = false;
    [SerializeField] private Transform modelTrans;
    [SerializeField] private Sprite[] sprites;
    #endregion

    #region Public Property
    #endregion

    #region Public Field
    /// <summary>
    /// Makes any hit break the floor at once, with no score, coins or building hooks.
    /// </summary>
    public bool isOnePunch;
    /// <summary>
    /// Scales the HP passed to SetHp(BigInteger) in whole percents.
    /// </summary>
    public float hpRatio = 1f;
    public bool isFlipXRandom = true;
    #endregion

    #region Private Property
    public BigInteger nowHp { get; private set; }
    #endregion

    #region MonoBehaviour Method
    protected virtual void Awake()
    {
        shaderSpriteCustom = Shader.Find("Sprites/DefaultColorFlash");
		spriteRenderer = GetComponentsInChildren<SpriteRenderer>();

		foreach (SpriteRenderer sr in spriteRenderer)
		{
            // Reading material gives each renderer its own instance, so the flash in
            // HitColorCoroutine affects only this floor.
            sr.material.shader = shaderSpriteCustom;
		}
		modelTrans = transform.Find("Sprite");

		anim = GetComponentInChildren<Animator>();

		fbe = GetComponent<FloorBreakEffect>();

		if (sprites.Length > 0)
        {
            // A 30 percent chance replaces the first renderer's sprite with a random entry from
            // sprites.
            float ratio = Random.Range(0, 100f);
            if (ratio <= 30f)
            {
				spriteRenderer[0].sprite = sprites[Random.Range(0, sprites.Length)];
			}
        }
    }

    public void AnimatorAction()
    {
        if (anim)
        {
            anim.SetTrigger("Action");
        }
    }

    public void Skill()
    {
        if (anim)
        {
			anim.SetBool("Skill", true);
		}

		if (anim)
        {
            anim.SetTrigger("SkillAction");
		}
    }

    public void SkillOver()
    {
        if (anim)
        {
            anim.SetBool("Skill", false);
		}
    }
	#endregion

	/// <summary>
	/// Relies on spriteRenderer being filled in Awake; each enable has an even chance to mirror
	/// every renderer.
	/// </summary>
	private void OnEnable()
	{
		if (!isFlipXRandom)
			return;

		if(Random.value <= 0.5f)
		{
			foreach(SpriteRenderer sp in spriteRenderer)
			{
				sp.flipX = true;
			}
		}
	}
	public void SetHp(BigInteger hp)
    {
        // Whole-percent scaling keeps the BigInteger math in integers: hpRatio 1.5 and hp 200 give
        // 150 * 200 / 100 = 300 for both current and maximum HP.
        nowHp = maxHp = (int)(hpRatio * 100f) * hp / 100;
    }

    public void SetHp(BigInteger hp, BigInteger maxHp)
    {
        nowHp = hp;
        this.maxHp = maxHp;
    }

    #region Action
    private void ShakePosition()
    {
        // Killing running tweens and recentring first stops repeated shakes from leaving the model
        // offset.
        modelTrans.DOKill();
        modelTrans.localPosition = Vector3.zero;

        modelTrans.DOShakePosition(0.3f, 0.4f, 20, 90f);
    }

    public void BouncePosition()
    {
        modelTrans.DOShakePosition(0.15f, 0.2f, 30, 90f);
    }

    public bool Hit(BigInteger damage, bool isCritical = false, float ratio = 1, bool isPetCritical = false, bool isBonusDamage = false)
    {
        if (isOnePunch)
        {
            Destroy();
            DestroyEffect();
            return true;
        }
        if (myBuilding == null) return false;

        if (isInvincible) return false;

		myBuilding.BeforeHit();
        bool isDie = false;

        // NEVERBREAK floors skip this block and keep their HP, but still go through the landing
        // check and hooks below.
        if (myType != EFloorType.NEVERBREAK)
        {
            nowHp -= damage;
            if (nowHp <= 0) nowHp = 0;

            AnimatorAction();

            Vector3 pos = transform.position;
            pos.x = PlayerController.Instance.transform.position.x;


            // Shown numbers are scaled by ratio while HP drops by the raw damage; ratio 1.2 and
            // damage 500 show 600.
            if (isBonusDamage)
            {
                UIGameManager.Instance.BonusDamageUI(pos, (int)(ratio * 100) * damage / 100);
            }
            else
            {
                if (isCritical)
                {
                    UIGameManager.Instance.CriticalDamageUI(pos, (int)(ratio * 100) * damage / 100);
                }
                else
				{
					UIGameManager.Instance.DamageUI(pos, (int)(ratio * 100) * damage / 100);
				}
			}
			if (isPetCritical)
			{
				GameManager.Instance.HitCriticalParticle(pos, Quaternion.identity);
			}
			else
			{
				GameManager.Instance.HitParticle(pos, Quaternion.identity);
			}

			ShakePosition();
        }

        // 남은 체력은 사라져버림
        if (PlayerController.Instance.character.isBuildingOnGround)
        {
            // Once a building has landed on the player, non-boss floors break on any hit, and a
            // boss is knocked upward instead.
            if (myBuilding.myBuildingType != EBuilding.BOSS)
            {
                nowHp = 0;
            }
            else
			{
				myBuilding.BounceBuilding(1);
            }
        }
        // 체력이 0 -> 부순다.
        if (nowHp <= 0)
        {
            if (isDie == false)
            {
                isDie = true;

                int score = 0;
                int curScore = 50;
                int stageLev = BuildingManager.Instance.BUILDINGLEVEL;
                // Score is 50 per building level, so level 7 gives 350.
                score = curScore * stageLev;

                GameManager.Instance.AddScore(score);

                Destroy();
                DestroyEffect();
                DestroyGetCoin();

            }
        }
        else
        {
            // UIEffect
            HitColor();

			if (fbe)
			{
				fbe.HitSound();
			}
		}

        myBuilding.AfterHit();
        return isDie;
    }

    public void HitColor()
    {
        // Stopping by name first makes each hit restart the flash instead of running two fades
        // together.
        StopCoroutine("HitColorCoroutine");
        StartCoroutine("HitColorCoroutine");
    }

    IEnumerator HitColorCoroutine()
    {
        float time = 0;
        float maxTime = 0.2f;

        foreach (SpriteRenderer sr in spriteRenderer)
        {
            sr.sharedMaterial.SetFloat("_FlashAmount", 1);
        }

        float percent;
        float flashAmount;

        while (true)
        {
            // Unscaled time keeps the 0.2 s fade running even when timeScale is 0 or lowered.
            time += Time.unscaledDeltaTime;
            percent = time / maxTime;
            flashAmount = 1 - percent;
            flashAmount = Mathf.Clamp01(flashAmount);

            foreach (SpriteRenderer sr in spriteRenderer)
            {
                sr.sharedMaterial.SetFloat("_FlashAmount", flashAmount);
            }

            if (percent >= 1) break;

            yield return null;
        }
    }

    /// <summary>
    /// A floor owned by a building goes through DestroyMe so it leaves floorList first; a floor
    /// without one is just destroyed.
    /// </summary>
    public void Destroy()
    {
        if (myBuilding)
        {
            myBuilding.DestroyMe(this);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void DestroyEffect()
    {
        if (fbe)
        {
            fbe.BrokenEffect();
        }

        if (fbe)
        {
            fbe.BrokenSound();
        }
    }

    public void DestroyGetCoin()
    {
        // Coins are the level times 11 to 15, doubled for isDoubleCoin, then raised by
        // petGoldBonus. For example, level 4 with a roll of 12 gives 48, doubled to 96, and a 0.5
        // bonus makes 144.
        int getCoin = BuildingManager.Instance.BUILDINGLEVEL * Random.Range(11, 16);
		if (PlayerInfo.Instance.myData.isDoubleCoin)
			getCoin *= 2;
        if (PlayerController.Instance.petGoldBonus != 0)
        {
            getCoin += (int)(getCoin * PlayerController.Instance.petGoldBonus);
        }

		PlayerInfo.Instance.AddCoin(getCoin, false, 0, 0.2f);

		UIGameManager.Instance.GetCoin(getCoin);
        GameManager.Instance.CoinEffect(this.transform.position);

        if(myType == EFloorType.ITEM)
        {
			// ITEM floors also grant 8 to 12 diamonds.
			int getDiamond = Random.Range(8, 13);
			PlayerInfo.Instance.AddDiamond(getDiamond, true, 1.6f, 0.6f);
			GameManager.Instance.DiamondEffect(this.transform.position);
			UIGameManager.Instance.GetDiamond(getDiamond);
			UIGameManager.Instance.getItemDirectionManager.GetDiamond();
		}

        
    }

    void ItemDrop()
    {
        int lev = BuildingManager.Instance.BUILDINGLEVEL;
    }
    #endregion
}
