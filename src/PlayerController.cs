/*
 * Turns keyboard or UI input into the player's actions: moves between three lanes, jumps, upward
 * attacks on floors, a timed shield and skills. The input methods share the same guards (game
 * over, hitSpastic) and then call into Character for movement and physics. Floor damage is
 * computed here from the weapon's damage, the weapon's critical and dragon modes and the pet
 * bonuses, then passed to Floor.Hit. The shield runs as two coroutines started by name: one
 * watches for a floor above, the other counts the cooldown that blocks the next shield. Flash
 * effects write _FlashAmount on the shared materials of the child renderers found in Start, and
 * the pet bonuses stay 0 until SetPetData fills them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; SkillSlash and WingControl reach the player through it, so one live player is
    /// assumed.
    /// </summary>
    public static PlayerController Instance;

    [HideInInspector]
    public Transform transform;

    [HideInInspector]
    public WeaponBase myWeapon;
    private ShieldBase myShield;
    /// <summary>
    /// Seconds into the current shield cooldown; Shield() resets it to 0 and ShieldCoolTime
    /// advances it.
    /// </summary>
    private float shieldCoolTotaltime;
    /// <summary>
    /// True while the cooldown runs; Shield() returns early while it is set.
    /// </summary>
    private bool isShieldBlock;
    /// <summary>
    /// Becomes true only once ShieldCheck has seen the character grounded, and false again when the
    /// shield ends.
    /// </summary>
    [HideInInspector]
    public bool isShielding;
    /// <summary>
    /// The Floor layer mask, shared by the attack raycast and the shield raycast.
    /// </summary>
    private int floorLayerMask;

    [SerializeField]
    private Material[] ghostMaterials;

    private PetData myPetData;

    /// <summary>
    /// SlideJumpSkill empties this and shows jumpGauge / jumpMaxGauge as the slide button's fill.
    /// </summary>
    public int jumpGauge;
    public int jumpMaxGauge = 3;

    [HideInInspector]
    public Transform modelTrans;
    [HideInInspector]
    public SpriteRenderer[] spriteRenderers;

    [SerializeField]
    private GameObject lightningPaGicPaGicObj;

    [SerializeField]
    public GameObject hitParticle01Src;
    [SerializeField]
    public GameObject hitParticle02Src;
    [SerializeField]
    public GameObject hitParticle03Src;

    [SerializeField]
    public ParticleSystem spearChangeParticle;

    [SerializeField]
    private GameObject skillEffectSrc;

    public Character character { get; private set; }

    private float shieldCoolTime = 1.3f;
    /// <summary>
    /// Cooldown progress: a base of 1.3 s with a 0.3 s pet reduction gives a 1.0 s cooldown, so 0.5
    /// s in reads 0.5; it can land slightly past 1 because the cooldown loop stops on the first
    /// frame at or over the limit.
    /// </summary>
    public float SHIELDCOOLTIMERATIO
    {
        get
        {
            return shieldCoolTotaltime / (shieldCoolTime - petShieldCoolTime);
        }
    }

    /// <summary>
    /// Length of the upward attack ray in world units, before rangeRatio scales it.
    /// </summary>
    public float attackRange = 4.8f;
    /// <summary>
    /// Lane index 0, 1 or 2, kept equal to myPosAnchor by casting; Awake pairs index 1 with Mid.
    /// </summary>
    private int positionIndex = 1;
    public EFloorAnchor myPosAnchor { get; private set; }

    /// <summary>
    /// One GhostSprites trail per child sprite renderer, filled in Start and switched on and off
    /// together.
    /// </summary>
    private List<GhostSprites> ghostSpritesList = new List<GhostSprites>();

    public BigInteger MyDamage
    {
        get
        {
            return myWeapon.MyDamage;
        }
    }

    /// <summary>
    /// Pet bonuses; Awake zeroes them and SetPetData sets them from the pet's abilities.
    /// </summary>
    public float petShieldCoolTime { get; private set; }
    public int petBonusHeart { get; private set; }
    public double petAttackPowerPercent { get; private set; }
    public float petCriticalPercent { get; private set; }
    public float petGoldBonus { get; private set; }

    [SerializeField]
    public bool isInvincible { get; private set; }
    /// <summary>
    /// True only while AttackAutoSkill is running.
    /// </summary>
    [SerializeField]
    public bool isAutoAttackSkillMode { get; private set; }

    private void Awake()
    {
        Instance = this;

        transform = GetComponent<Transform>();

        // Computed once and reused by both raycasts.
        floorLayerMask = LayerMask.GetMask("Floor");

        positionIndex = 1;
        myPosAnchor = EFloorAnchor.Mid;

        isInvincible = false;
        isAutoAttackSkillMode = false;

        // Looked up by child name, so it is null when no child is called "Model".
        modelTrans = transform.Find("Model");
        petShieldCoolTime = 0;
        petAttackPowerPercent = 0;
        petCriticalPercent = 0;
        petGoldBonus = 0;
        petBonusHeart = 0;
    }

    private void OnDestroy()
    {
        SetCharacterWhite(0);
    }

    private void Start()
    {
        character = GetComponent<Character>();

        // The weapon supplies damage, the critical and dragon modes and the skill gauge used
        // below.
        myWeapon = GetComponentInChildren<WeaponBase>();
        myShield = GetComponentInChildren<ShieldBase>();

        // The renderers are gathered here, not in Awake, so the flash methods and SkillCoroutine
        // use the list found at Start.
        spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        // Clears any flash value left on the shared materials.
        SetCharacterWhite(0);

        for (int i = 0; i < spriteRenderers.Length; i++)
        {
            // Each trail starts disabled, tinted cyan, with trailSize 16 and spacing 2, and gets
            // every material in ghostMaterials; GhostOn enables them during lane moves.
            GhostSprites ghostSprites = spriteRenderers[i].gameObject.AddComponent<GhostSprites>();
            ghostSprites.color = Color.cyan;
            ghostSprites.isEnable = false;
            ghostSprites.trailSize = 16;
            ghostSprites.spacing = 2;
            for (int j = 0; j < ghostMaterials.Length; j++)
            {
                ghostSprites.AddToMaterialList(ghostMaterials[j]);
            }
            ghostSpritesList.Add(ghostSprites);
        }
    }

    public void GhostOn()
    {
        for (int i = 0; i < ghostSpritesList.Count; i++)
        {
            ghostSpritesList[i].isEnable = true;
        }
    }

    public void GhostOff()
    {
        // While the weapon is in critical mode, the trails stay on, so a finished lane move or
        // SkillSlash's delayed call does not hide them.
        if (myWeapon.isCriticalMode)
            return;

        for (int i = 0; i < ghostSpritesList.Count; i++)
        {
            ghostSpritesList[i].isEnable = false;
        }
    }

    public void Attack()
    {
        if (GameManager.Instance.isGameOver)
            return;

        if (UIGameManager.Instance.hitSpastic)
            return;

        // During the auto-attack skill, attacks pause while a shield is up instead of cancelling
        // it.
        if (isAutoAttackSkillMode && isShielding)
            return;

        // Floors take damage first, then the character plays its attack.
        AttackFloorRayCast();
        character.Attack();

        Instance.character.isBuildingOnGround = false;
        // Attacking drops an active shield, which starts its cooldown.
        if (character.isShield)
            ShieldOff();
    }

    /// <summary>
    /// Calls Attack repeatedly for 3 seconds, with isAutoAttackSkillMode set for that span.
    /// </summary>
    IEnumerator AttackAutoSkill()
    {
        isAutoAttackSkillMode = true;
        float totalTime = 0;
        float delayTime = 0;
        float maxTime = 3;
        float attackDelayTime = 0.04347826f;

        while (true)
        {
            totalTime += Time.deltaTime;
            delayTime += Time.deltaTime;

            if (totalTime >= maxTime)
                break;

            // At most one attack per frame; subtracting the interval rather than zeroing keeps the
            // leftover time, so the rate evens out over frames of different length.
            if (delayTime >= attackDelayTime)
            {
                delayTime -= attackDelayTime;
                Attack();
            }

            yield return null;
        }
        isAutoAttackSkillMode = false;
    }

    public void AttackFloorRayCast(double damageRatio = 1, float rangeRatio = 1)
    {
        // The ray starts 0.5 below the player and runs straight up for attackRange × rangeRatio
        // (4.8 by default), collecting every Floor-layer collider, so stacked floors can all be
        // hit by one attack.
        RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position + new Vector3(0, -0.5f, 0), Vector2.up, attackRange * rangeRatio, floorLayerMask);

        // Shake and flash happen once per call, not per floor, and only when something was hit in
        // weapon critical mode.
        if (hits.Length > 0 && myWeapon != null && myWeapon.isCriticalMode)
        {
            GameManager.Instance.ShakePositionCamera(0.3f, 0.4f);
            UIGameManager.Instance.FlashScreen(0.25f, 0);
        }

        for (int i = 0; i < hits.Length; i++)
        {
            var floor = hits[i].collider.gameObject.GetComponentInParent<Floor>();
            if (floor != null)
            {
                // The int overload of Random.Range excludes its maximum, so the spread is −20 to
                // +19 percent: a MyDamage of 100 gives 80 to 119.
                var dmg = MyDamage + (UnityEngine.Random.Range(-20, 20) * MyDamage / 100);
                // Critical mode triples the damage and dragon mode then adds half: 100 → 300 →
                // 450.
                if (myWeapon.isCriticalMode)
                {
                    dmg *= 3;
                }

                if (myWeapon.IsDragonMode == true)
                {
                    dmg += dmg / 2;
                }



                // The ratio is applied as a whole percent: 0.5 becomes 50, which halves the
                // damage, and the int cast drops finer parts, so 0.555 becomes 55.
                dmg = (int)(damageRatio * 100) * dmg / 100;
                FloorAttack(floor, dmg);
            }
            else
            {
                UnityEngine.Debug.LogError("floor is null");
            }
        }
    }

    public void FloorAttack(Floor floor, BigInteger damage)
    {
        // Pet critical roll: with petCriticalPercent 25, a value in [0, 100) is below 25 about a
        // quarter of the time; at 0 it never succeeds.
        float rand = UnityEngine.Random.Range(0, 100f);
        bool isCritical = false;
        if (rand < petCriticalPercent)
        {
            isCritical = true;
            AudioManager.Instance.PlaySFX("player_critical");

            // The doubled value is also the base of the pet bonus hit below.
            damage *= 2;
            GameManager.Instance.ShakePositionCamera(0.6f, 0.2f);
        }

        // The second argument is true in weapon critical or dragon mode and otherwise follows the
        // pet roll; the fourth always carries the pet roll. The character's Velocity is applied
        // when Hit returns true.
        if (floor.Hit(damage, myWeapon.isCriticalMode || myWeapon.IsDragonMode ? true : isCritical, 1, isCritical))
        {
            character.Velocity();
        }

        if (petAttackPowerPercent > 0)
        {
            // Bonus hit as a share of the damage: 0.3 becomes 30, so a 1000 damage hit adds 300.
            BigInteger subDamage = (int)(petAttackPowerPercent * 100) * damage / 100;

            if (floor.Hit(subDamage, false, 1, false, true))
            {
                character.Velocity();
            }
        }

        // Each FloorAttack raises the skill gauge and the combo once, including calls made by
        // SkillSlash.
        myWeapon.SkillGaugeUp();

        GameManager.Instance.AddCombo();

        if (myWeapon.isCriticalMode)
        {
            GameObject particleObj = null;
            // Spawns one of each of the three hit particles, offset by x in ±3.5 and y in 0–3 from
            // the floor, with a random z rotation, and plays a lightning sound for each.
            for (int i = 0; i < 3; i++)
            {
                if (i == 0)
                {
                    particleObj = hitParticle01Src;
                }
                else if (i == 1)
                {
                    particleObj = hitParticle02Src;
                }
                else if (i == 2)
                {
                    particleObj = hitParticle03Src;
                }

                float randX = UnityEngine.Random.Range(-3.5f, 3.5f);
                float randY = UnityEngine.Random.Range(0, 3f);
                Vector3 pos = new Vector3(randX, randY, 0);
                Instantiate(particleObj, floor.transform.position + pos, Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0f, 360f)));

                AudioManager.Instance.PlaySFX("player_lightning");
            }
        }
    }

    public void Jump()
    {
        if (GameManager.Instance.isGameOver)
            return;

        if (UIGameManager.Instance.hitSpastic)
            return;

        character.Jump();
    }

    public void JumpReady()
    {
        if (GameManager.Instance.isGameOver)
            return;

        if (UIGameManager.Instance.hitSpastic)
            return;

        character.JumpReady();
    }

    public void Shield()
    {
        if (GameManager.Instance.isGameOver)
            return;

        if (UIGameManager.Instance.hitSpastic)
            return;

        // While the cooldown runs, the shield cannot be raised again.
        if (isShieldBlock)
            return;

        // ShieldCheck is started by name so that StopCoroutine("ShieldCheck") can stop it;
        // restarting it drops any earlier watcher. Resetting the progress here lets ShieldCoolTime
        // count from zero once the shield ends.
        character.ShieldOn();
        StopCoroutine("ShieldCheck");
        StartCoroutine("ShieldCheck");
        shieldCoolTotaltime = 0;
    }

    public void ShieldOff()
    {
        // Does nothing without an active character shield, so releasing Down or attacking
        // unshielded starts no cooldown.
        if (!character.isShield)
            return;

        character.ShieldOff();
        isShielding = false;
        // The watcher stops and the cooldown restarts from the progress Shield() reset; the UI is
        // told to show the cooldown.
        StopCoroutine("ShieldCheck");
        StopCoroutine("ShieldCoolTime");
        StartCoroutine("ShieldCoolTime");

        UIGameManager.Instance.ShieldCoolTimeOn();
    }

    public void Skill()
    {
        if (GameManager.Instance.isGameOver)
            return;

        if (UIGameManager.Instance.hitSpastic)
            return;

        if (myWeapon == null)
        {
            UnityEngine.Debug.LogError("weapon is null");
            return;
        }

        // The character plays its attack only when the weapon accepts the skill.
        if (myWeapon.SkillActive())
            character.Attack();
    }

    IEnumerator ShieldCoolTime()
    {
        isShieldBlock = true;

        while (true)
        {
            shieldCoolTotaltime += Time.deltaTime;
            // The cooldown lasts the base time minus the pet reduction, 1.3 − 0.3 = 1.0 s; a
            // reduction of 1.3 or more ends it on the first frame.
            if (shieldCoolTotaltime >= shieldCoolTime - petShieldCoolTime)
                break;

            yield return null;
        }
        isShieldBlock = false;
    }

    IEnumerator ShieldCheck()
    {
        // The shield only counts as active once the character is grounded.
        while (!character.isGround)
        {
            yield return null;
        }

        WaitForFixedUpdate waitForFixedUpdate = new WaitForFixedUpdate();

        float distance = 2.4f;

        isShielding = true;
        while (true)
        {
            // Every physics step, checks for a Floor-layer collider within 2.4 units above a point
            // 0.5 below the player; the debug ray lasts one fixed step.
            Ray2D ray = new Ray2D(transform.position + new Vector3(0, -0.5f, 0), Vector2.up);
            Debug.DrawRay(ray.origin, ray.direction * distance, Color.red, Time.fixedDeltaTime);

            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, distance, floorLayerMask);

            if (hit.collider != null)
            {
                // A poison floor is moved aside; otherwise any Building in the parents bounces.
                // Either way the player bounces down and the shield ends.
                FloorPoison floorPoison = hit.collider.GetComponentInParent<FloorPoison>();
                if (floorPoison != null)
                {
                    floorPoison.MoveSide();
                    Debug.Log("!");
                }
                else
                {
                    var building = hit.collider.gameObject.GetComponentInParent<Building>();
                    if (building)
                        building.BounceBuilding();
                }

                character.DownBounce();
                ShieldOff();
                AudioManager.Instance.PlaySFX("player_shield");

                // The combo resets only when the block happens outside a jump.
                if (!character.isJump)
                    GameManager.Instance.ResetCombo();

                isShielding = false;
                character.Velocity();
                break;
            }
            else
            {
                yield return waitForFixedUpdate;
            }
        }
    }

    public void SlideJumpSkill()
    {
        if (GameManager.Instance.isGameOver)
            return;

        if (UIGameManager.Instance.hitSpastic)
            return;

        // The gauge is emptied and the button fill becomes 0 / 3 = 0.
        jumpGauge = 0;
        UIGameManager.Instance.jumpSlideCustomButton.SlideFillAmount((float)Instance.jumpGauge / Instance.jumpMaxGauge);
        UIGameManager.Instance.jumpSlideCustomButton.SlideOff();

        CameraFollow.Instance.CameraIdentity();
        AudioManager.Instance.PlaySFX("player_skill_left");

        StartCoroutine(SkillCoroutine());
    }

    IEnumerator SkillCoroutine()
    {
        yield return new WaitForSeconds(0.05f);
        // The slash spawns 1.8 above the player after 0.05 s. Instantiate runs its Awake and
        // OnEnable at once, so SetHp lands before any physics trigger.
        GameObject skillEffect = Instantiate(skillEffectSrc, PlayerController.Instance.transform.position + new Vector3(0, 1.8f), Quaternion.identity);

        SkillSlash skill = skillEffect.GetComponent<SkillSlash>();
        // The slash gets 8 times the current damage as its HP budget.
        skill.SetHp(MyDamage * 8);

        // The player's sprites go fully transparent; SkillSlash sets alpha back to 1 when it ends.
        var ren = PlayerController.Instance.spriteRenderers;
        for (int i = 0; i < ren.Length; i++)
            ren[i].color = new Color(1, 1, 1, 0);
    }

    public void CharacterPositionReset()
    {
        // Places the player at x 0, y −2.9 and stops the rigidbody's motion.
        transform.position = new Vector3(0, -2.9f, 0);
        character.rigidbody2D.velocity = Vector3.zero;
    }

    void Update()
    {
        // Holding X attacks every frame; Up arrow press prepares a jump and release performs it;
        // Down press and release raise and drop the shield.
        if (Input.GetKey(KeyCode.X))
        {
            Attack();
        }

        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            JumpReady();
        }

        if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            Jump();
        }

        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            Shield();
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            MoveLeft();
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            MoveRight();
        }

        if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            ShieldOff();
        }
    }

    public void WeaponTimer()
    {
    }

    public void WeaponPassive()
    {

    }

    public void MoveLeft()
    {
        // A move is refused at the leftmost lane or while crossing a building.
        if (myPosAnchor == EFloorAnchor.Left)
            return;

        if (character.isCrossBuilding)
            return;

        GhostOn();
        positionIndex--;
        // The clamp keeps the index in 0–2, and the cast keeps myPosAnchor in step with it.
        positionIndex = Mathf.Clamp(positionIndex, 0, 2);
        myPosAnchor = (EFloorAnchor)positionIndex;

        PositionMove();
    }

    public void MoveRight()
    {
        if (myPosAnchor == EFloorAnchor.Right)
            return;

        if (character.isCrossBuilding)
            return;

        GhostOn();
        positionIndex++;
        positionIndex = Mathf.Clamp(positionIndex, 0, 2);
        myPosAnchor = (EFloorAnchor)positionIndex;

        PositionMove();
    }

    private void PositionMove()
    {
        // Kills any running tween on the transform, so quick presses retarget instead of stacking
        // moves.
        DOTween.Kill(transform, false);
        AudioManager.Instance.PlaySFX("player_move");
        Vector3 pos = transform.position;
        // Lanes 0, 1 and 2 sit at x −2.8, 0 and 2.8; only x is tweened, over 0.15 s, and the
        // trails switch off at the end.
        pos.x = -2.8f + (2.8f * positionIndex);
        transform.DOMoveX(pos.x, 0.15f)
            .OnComplete(() =>
            {
                GhostOff();
            });
    }

    public void SetCharacterWhite(float alpha)
    {
        foreach(var spriteRenderer in spriteRenderers)
        {
            // Writing the shared material changes every renderer that uses it; Start and OnDestroy
            // put it back to 0.
            spriteRenderer.sharedMaterial.SetFloat("_FlashAmount", alpha);
        }
    }

    public void CharacterFlash()
    {
        // Restarting by name lets a new flash replace one in progress.
        StopCoroutine("FlashCoroutine");
        StartCoroutine("FlashCoroutine");
    }

    IEnumerator FlashCoroutine()
    {
        float runTime = 0;
        float maxTime = 1.3f;

        while (true)
        {
            // Unscaled time keeps the flash running when timeScale is slowed or 0. Strength goes
            // from 1 down to 0 over 1.3 s, so 0.65 s gives 0.5, and the final 0 is written before
            // the loop breaks.
            runTime += Time.unscaledDeltaTime;
            float ratio = runTime / maxTime;
            float shader = 1 - Mathf.Clamp01(ratio);

            var ren = spriteRenderers;
            for (int i = 0; i < ren.Length; i++)
            {
                ren[i].sharedMaterial.SetFloat("_FlashAmount", shader);
            }

            if (runTime >= maxTime)
                break;

            yield return null;
        }
    }

    public void CharacterBlink()
    {
        // The lightning object stays active until StopCharacterBlink.
        lightningPaGicPaGicObj.SetActive(true);

        StopCoroutine("BlinkLoopCoroutine");
        StartCoroutine("BlinkLoopCoroutine");
    }

    public void StopCharacterBlink()
    {
        lightningPaGicPaGicObj.SetActive(false);

        // Stopping mid-cycle would leave a partial value, so every material is reset to 0.
        StopCoroutine("BlinkLoopCoroutine");

        foreach (var spriteRenderer in spriteRenderers)
        {
            spriteRenderer.sharedMaterial.SetFloat("_FlashAmount", 0);
        }
    }

    IEnumerator BlinkLoopCoroutine()
    {
        float runTime = 0;
        float maxTime = 0.5f;
        bool hitOn = false;

        while (true)
        {
            // Half-cycles last 0.5 s; subtracting maxTime keeps the overshoot and hitOn flips each
            // half. The loop never ends on its own, so StopCharacterBlink must stop it.
            runTime += Time.unscaledDeltaTime;
            float ratio = runTime / maxTime;
            float shader;
            // 처음은 흰색, 다음은 원래색
            if (!hitOn)
                shader = 1 - ratio;
            else
                shader = ratio;

            shader = Mathf.Clamp01(shader);
            var ren = spriteRenderers;
            for (int i = 0; i < ren.Length; i++)
            {
                ren[i].sharedMaterial.SetFloat("_FlashAmount", shader);
            }

            if (runTime >= maxTime)
            {
                runTime -= maxTime;
                hitOn = !hitOn;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Reads petAbilitys and petAbilityValues as parallel arrays by index, after zeroing every
    /// bonus so the previous pet's values do not remain; ability types not listed are ignored.
    /// </summary>
    public void SetPetData(PetData data)
    {
        myPetData = data;
        petAttackPowerPercent = 0;
        petCriticalPercent = 0;
        petShieldCoolTime = 0;
        petGoldBonus = 0;
        petBonusHeart = 0;

        // Only the last value of each ability type is kept.
        for (int i = 0; i < myPetData.petAbilitys.Length; i++)
        {
            switch (myPetData.petAbilitys[i])
            {
                case EPetAbility.ATTACKPOWER:
                    petAttackPowerPercent = myPetData.petAbilityValues[i];
                    break;
                case EPetAbility.CRITICAL:
                    petCriticalPercent = myPetData.petAbilityValues[i];
                    break;
                case EPetAbility.GOLDBONUS:
                    petGoldBonus = myPetData.petAbilityValues[i];
                    break;
                case EPetAbility.SHIELDCOOLTIME:
                    petShieldCoolTime = myPetData.petAbilityValues[i];
                    break;
                case EPetAbility.BONUSHEART:
                    // The cast truncates, so 2.9 gives 2 bonus hearts.
                    petBonusHeart = (int)myPetData.petAbilityValues[i];
                    break;
                default:
                    break;
            }
        }
    }
}
