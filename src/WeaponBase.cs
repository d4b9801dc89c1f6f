/*
 * Equips a weapon's data and damage, fills a skill gauge on each call to SkillGaugeUp, and fires
 * one of four skills when the gauge is full. SetWeaponBaseData must run first, since it fills
 * weaponData, MyDamage and the gauge size that every skill and the gauge read. SkillActive calls
 * Skill, which hands the matching private skill method to GameManager.SkillAction. The attack
 * skills then run as realtime coroutines, and the buffs end through Invoke after a timer. Every
 * skill sets skillGaugeStop when it starts and clears it when it ends, so the gauge cannot refill
 * while a skill is running.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponBase : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    /// <summary>
    /// The base damage serialized in the Inspector. The code here does not read it; MyDamage, taken
    /// from weaponData, is used instead.
    /// </summary>
    [SerializeField]
    protected float weaponDamage = 1f;
    [SerializeField]
    [Range(2.3f, 10f)]
    public float weaponRange = 2.3f;
    /// <summary>
    /// The gauge size needed to fire a skill. SetWeaponBaseData overwrites it for classes C, B, A
    /// and S, so this serialized value stays only for any other class.
    /// </summary>
    [SerializeField]
    protected float skillGauge = 2f;
    /// <summary>
    /// The current gauge fill, held between 0 and skillGauge by the clamp in SkillGaugeUp.
    /// </summary>
    protected float skillGaugeNow;
    public MyWeaponData weaponData;
    /// <summary>
    /// True while a skill is running; SkillGaugeUp adds nothing while it is set.
    /// </summary>
    private bool skillGaugeStop;
    [SerializeField]
    private GameObject magicCircleSrc;
    [SerializeField]
    private GameObject magicBombSrc;
    [SerializeField]
    private GameObject axeMan01Src;
    [SerializeField]
    private GameObject axeMan02Src;
    [SerializeField]
    private GameObject axeMan03Src;
    [SerializeField]
    private GameObject axeMan04Src;
    [SerializeField]
    private GameObject thunderBomb;
    [SerializeField]
    private GameObject redSparkSrc01;
    [SerializeField]
    private GameObject redSparkSrc02;
    [SerializeField]
    private GameObject redSparkSrc03;
    [SerializeField]
    private GameObject superExplosionSrc;
    [SerializeField]
    private GameObject dragonHeadObj;
    [SerializeField]
    private Sprite dragonSprite;
    /// <summary>
    /// The weapon sprite saved when the dragon sprite replaces it, put back by SkillGianticBuffOff.
    /// </summary>
    private Sprite prevSprite;
    [SerializeField]
    private GameObject thunderParticleObj;

    /// <summary>
    /// The fill fraction sent to the UI. For example, 15 of a 30-point gauge gives 0.5.
    /// </summary>
    public float SKILLGAUGERATIO =>
        skillGaugeNow / skillGauge;

    /// <summary>
    /// The equipped damage with the inventory bonus added. Every skill's damage is derived from it.
    /// </summary>
    public BigInteger MyDamage { get; private set; }

    public bool isCriticalMode { get; private set; }

    /// <summary>
    /// Must run before any skill or gauge call, because those read weaponData and the skillGauge
    /// set here.
    /// </summary>
    public void SetWeaponBaseData(MyWeaponData data)
    {
        weaponData = data;
        spriteRenderer.sprite = weaponData.baseData.weaponSprite;
        MyDamage = weaponData.Damage;
        // Adds the percent bonus by multiplying before dividing. For example, damage 200 with a 10
        // bonus gives 200 * 10 / 100 = 20, so MyDamage is 220.
        MyDamage += MyDamage * InventoryManager.Instance.GetBonusPercent() / 100;
        // A better class needs fewer points: S fills at 30, against 60 for C.
        switch (weaponData.baseData.weaponClass)
        {
            case EObjectClass.C:
                skillGauge = 60f;
                break;

            case EObjectClass.B:
                skillGauge = 50f;
                break;

            case EObjectClass.A:
                skillGauge = 40f;
                break;

            case EObjectClass.S:
                skillGauge = 30f;
                break;
        }
    }

    /// <summary>
    /// Returns whether a skill fired. The gauge must be full, which the clamp in SkillGaugeUp
    /// allows by letting skillGaugeNow reach skillGauge exactly.
    /// </summary>
    public bool SkillActive()
    {
        if (skillGaugeNow >= skillGauge)
        {
            Skill();
            // The reset runs even when Skill matches no case, so an unhandled skill value still
            // uses up the full gauge.
            skillGaugeNow = 0f;
            UIGameManager.Instance.SetSkillFillAmount(SKILLGAUGERATIO);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Called once per gauge step. The amount grows with GameManager's combo.
    /// </summary>
    public void SkillGaugeUp()
    {
        if (!skillGaugeStop)
        {
            float gaugeAmount = 1f;
            // Tiers by combo: below 10 adds 1, below 20 adds 1.5, below 30 adds 2, below 50 adds
            // 2.5, and any higher combo adds 3. At combo 25, an S gauge of 30 fills in 15 calls.
            if (GameManager.Instance.combo < 10)
            {
                gaugeAmount = 1f;
            }
            else if (GameManager.Instance.combo < 20)
            {
                gaugeAmount = 1.5f;
            }
            else if (GameManager.Instance.combo < 30)
            {
                gaugeAmount = 2f;
            }
            else if (GameManager.Instance.combo < 50)
            {
                gaugeAmount = 2.5f;
            }
            else
            {
                gaugeAmount = 3f;
            }
            skillGaugeNow += gaugeAmount;
            // The clamp stops overfill, so the ratio sent to the UI never goes past 1.
            skillGaugeNow = Mathf.Clamp(skillGaugeNow, 0f, skillGauge);
            UIGameManager.Instance.SetSkillFillAmount(SKILLGAUGERATIO);
        }
    }

    /// <summary>
    /// Picks the skill from weaponData. The two attack skills show the red effect and pass true to
    /// SkillAction; the two buffs show the blue effect and pass false.
    /// </summary>
    protected virtual void Skill()
    {
        switch (weaponData.baseData.weaponSkill)
        {
            case ESkill.SPELL_FLAME:
                GameManager.Instance.RedActiveEffect();
                GameManager.Instance.SkillAction(new Action(SkillMagicSpell), true);
                break;

            case ESkill.ONEPUNCHMAN:
                GameManager.Instance.RedActiveEffect();
                GameManager.Instance.SkillAction(new Action(SkillOnePunchMan), true);
                break;

            case ESkill.GIGANTIC:
                GameManager.Instance.BlueActiveEffect();
                GameManager.Instance.SkillAction(new Action(SkillGianticBuff), false);
                break;

            case ESkill.CRITICAL_BUFF:
                GameManager.Instance.BlueActiveEffect();
                GameManager.Instance.SkillAction(new Action(SkillCriticalBuff), false);
                break;
        }
    }

    /// <summary>
    /// Blocks gauge gain and sets how long GameManager waits for the skill to end. The coroutine
    /// clears the block at its end.
    /// </summary>
    private void SkillMagicSpell()
    {
        skillGaugeStop = true;
        GameManager.Instance.SkillOverWaitTime = 4.7f;
        StartCoroutine(SkillMagicCoroutine());
    }

    /// <summary>
    /// All waits are WaitForSecondsRealtime and all tweens use SetUpdate(true). Both run on
    /// unscaled time, so the sequence keeps going whatever Time.timeScale is.
    /// </summary>
    private IEnumerator SkillMagicCoroutine()
    {
        Vector3 circlePosition = CameraFollow.Instance.transform.position;
        circlePosition.z = 0f;
        // The circle spawns at the camera's position with z forced to 0, so it appears in the 2D
        // plane on screen.
        GameObject magicCircleObj = UnityEngine.Object.Instantiate(magicCircleSrc, circlePosition, Quaternion.identity);
        Transform circleTransform = magicCircleObj.transform;
        MagicCircle magicCircle = magicCircleObj.GetComponent<MagicCircle>();
        circleTransform.localScale = Vector3.one * 0.8f;
        circleTransform.DOScale(1f, 0.2f).SetUpdate(true);
        SpriteRenderer[] spriteRenderers = magicCircle.spriteRenderers;
        for (int i = 0; i < spriteRenderers.Length; i++)
        {
            SpriteRenderer circleRenderer = spriteRenderers[i];
            circleRenderer.color = new Color(1f, 1f, 1f, 0f);
            circleRenderer.DOColor(Color.white, 0.2f).SetUpdate(true);
        }
        // After a 0.5 s delay the circle moves 2 units above the player and tilts 88 degrees on X.
        // Both tweens end at 1 s, when the realtime wait below ends.
        circleTransform.DOMove(PlayerController.Instance.transform.position + (Vector3.up * 2f), 0.5f, false).SetUpdate(true).SetDelay<Tweener>(0.5f);
        circleTransform.DORotate(new Vector3(88f, 0f, 0f), 0.5f, RotateMode.Fast).SetUpdate(true).SetDelay<Tweener>(0.5f);
        yield return new WaitForSecondsRealtime(1f);
        GameObject magicBombObj = UnityEngine.Object.Instantiate(magicBombSrc, circleTransform.position, Quaternion.identity);
        Animator bombAnimator = magicBombObj.GetComponent<Animator>();
        yield return new WaitForSecondsRealtime(0.7f);
        AudioManager.Instance.PlaySFX("magic_bomb");
        GameManager.Instance.ShakeRotateCamera(3f, 3f);
        // Hits scale with class: S 40, A 30, B 21, C 15. The value 5 stays only for any other
        // class.
        int hitCount = 5;
        switch (this.weaponData.baseData.weaponClass)
        {
            case EObjectClass.S:
                hitCount = 40;
                break;

            case EObjectClass.A:
                hitCount = 30;
                break;

            case EObjectClass.B:
                hitCount = 21;
                break;

            case EObjectClass.C:
                hitCount = 15;
                break;
        }
        // All hits share 2.5 s of realtime. For example, S gives 2.5 / 40 = 0.0625 s between hits.
        float hitInterval = 2.5f / hitCount;
        // Unity's integer Random.Range excludes its maximum, so the roll is -20 to 19 percent. For
        // example, damage 100 with roll -20 gives 100 - 20 = 80, and 80 / 5 = 16 per hit.
        BigInteger bigPower = (MyDamage + ((UnityEngine.Random.Range(-20, 20) * MyDamage) / 100)) / 5;
        // Keeps each hit at least 1 even when a small MyDamage divides down to 0.
        if (bigPower <= 0L)
        {
            bigPower = 1L;
        }
        List<Building> spawnBuildingList = BuildingManager.Instance.spawnBuildingList;
        // Copies the list once, so the loop hits only buildings present at this moment. A
        // destroyed Unity object compares equal to null, and the check below skips it.
        Building[] buildingArray = new Building[spawnBuildingList.Count];
        for (int j = 0; j < spawnBuildingList.Count; j++)
        {
            buildingArray[j] = spawnBuildingList[j];
        }
        // Each round hits every building, then waits one interval.
        for (int k = 0; k < hitCount; k++)
        {
            for (int m = 0; m < buildingArray.Length; m++)
            {
                if (buildingArray[m] != null)
                {
                    buildingArray[m].AllHit(bigPower);
                }
            }
            yield return new WaitForSecondsRealtime(hitInterval);
        }
        // The bomb's "End" animation and the 0.2 s fade, delayed 0.3 s, both finish within the 0.5
        // s wait before the objects are destroyed.
        bombAnimator.Play("End");
        SpriteRenderer[] fadeRenderers = magicCircle.spriteRenderers;
        for (int n = 0; n < fadeRenderers.Length; n++)
        {
            SpriteRenderer fadeRenderer = fadeRenderers[n];
            fadeRenderer.DOColor(new Color(1f, 1f, 1f, 0f), 0.2f).SetUpdate(true).SetDelay<Tweener>(0.3f);
        }
        yield return new WaitForSecondsRealtime(0.5f);
        Destroy(magicBombObj);
        Destroy(magicCircleObj);
        // Clears the gauge block last, after the spawned objects are gone.
        skillGaugeStop = false;
        BgReset();
    }

    /// <summary>
    /// Freezes the player in place by making the body kinematic with zero velocity, and hides the
    /// player by setting every sprite's alpha to 0. The coroutine undoes both.
    /// </summary>
    private void SkillOnePunchMan()
    {
        skillGaugeStop = true;
        GameManager.Instance.SkillOverWaitTime = 4.8f;
        PlayerController.Instance.character.rigidbody2D.isKinematic = true;
        PlayerController.Instance.character.rigidbody2D.velocity = Vector2.zero;
        foreach (SpriteRenderer renderer in PlayerController.Instance.spriteRenderers)
        {
            renderer.color = new Color(1f, 1f, 1f, 0f);
        }
        StartCoroutine(SkillOnePunchManCoroutine());
    }

    /// <summary>
    /// Finds the nearest floor above the player and plays a combo on it. The whole damage total is
    /// applied in one hit at the end; with no floor in reach, only visuals play.
    /// </summary>
    private IEnumerator SkillOnePunchManCoroutine()
    {
        // The cast starts 0.5 below the player and reaches 0.5 past the top edge of the screen, so
        // it can hit a floor just above the player or one just off screen.
        LayerMask mask = LayerMask.GetMask(new string[] { "Floor" });
        Vector3 screenTop = Camera.main.ViewportToWorldPoint(new Vector2(0.5f, 1f));
        float distance = (screenTop.y - base.transform.position.y) + 0.5f;
        RaycastHit2D hit = Physics2D.Raycast(base.transform.position + new Vector3(0f, -0.5f, 0f), Vector3.up, distance, mask);
        Vector3 targetPosition = Vector3.zero;
        if (hit.collider != null)
        {
            Floor floor = hit.collider.gameObject.GetComponentInParent<Floor>();
            List<Floor> floorList = floor.myBuilding.floorList;
            // Blackens every other floor of the same building, so the target floor stands out.
            for (int j = 0; j < floorList.Count; j++)
            {
                if (floorList[j] != floor)
                {
                    foreach (SpriteRenderer otherRenderer in floorList[j].spriteRenderer)
                    {
                        otherRenderer.color = Color.black;
                    }
                }
            }
            CameraFollow.Instance.isPause = true;
            CameraFollow.Instance.transform.DOMoveY(floor.transform.position.y + 1.5f, 0.5f, false).SetUpdate(true).SetEase(Ease.OutQuart);
            SpriteRenderer[] spriteRenderers = floor.spriteRenderer;
            for (int index = 0; index < spriteRenderers.Length; index++)
            {
                SpriteRenderer floorRenderer = spriteRenderers[index];
                // Lifts the target floor's draw order by 100 for the combo. It is lowered by 100
                // again after the combo, but only if the floor still exists.
                floorRenderer.sortingOrder += 100;
            }
            targetPosition = floor.transform.position;
            yield return new WaitForSecondsRealtime(0.2f);
            float totalTime = 0f;
            // One rolled damage, from -20 to 19 percent. Each class multiplies it into the total:
            // S gives 30 times over 26 hits, and C gives 10 times over 10 hits.
            BigInteger damage = MyDamage + ((UnityEngine.Random.Range(-20, 20) * MyDamage) / 100);
            BigInteger totalDamage = 0L;
            int hitCount = 10;
            switch (weaponData.baseData.weaponClass)
            {
                case EObjectClass.S:
                    hitCount = 26;
                    totalDamage = damage * 30L;
                    break;

                case EObjectClass.A:
                    hitCount = 18;
                    totalDamage = damage * 20L;
                    break;

                case EObjectClass.B:
                    hitCount = 14;
                    totalDamage = damage * 15L;
                    break;

                case EObjectClass.C:
                    hitCount = 10;
                    totalDamage = damage * 10L;
                    break;
            }
            for (int i = 0; i < hitCount; i++)
            {
                // The wait shrinks by 0.035 s per hit, down to a floor of 0.07 s from the eleventh
                // hit on. Ten hits take 2.425 s; an S combo of 26 adds 16 × 0.07, for 3.545 s.
                float waitTime = 0.4f - (i * 0.035f);
                waitTime = Mathf.Max(waitTime, 0.07f);
                totalTime += waitTime;
                yield return new WaitForSecondsRealtime(waitTime);
                float offsetX = UnityEngine.Random.Range(-3f, 3f);
                float offsetY = UnityEngine.Random.Range(0f, 3f);
                GameManager.Instance.ShakePositionCamera(0.8f, 0.15f);
                Vector3 offset = new Vector3(offsetX, offsetY, 0f);
                GameObject axeMan = null;
                switch (i % 4)
                {
                    case 0:
                        axeMan = UnityEngine.Object.Instantiate(axeMan01Src, targetPosition + offset, Quaternion.identity);
                        break;

                    case 1:
                        axeMan = UnityEngine.Object.Instantiate(axeMan02Src, targetPosition + offset, Quaternion.identity);
                        break;

                    case 2:
                        axeMan = UnityEngine.Object.Instantiate(axeMan03Src, targetPosition + offset, Quaternion.identity);
                        break;

                    case 3:
                        axeMan = UnityEngine.Object.Instantiate(axeMan04Src, targetPosition + offset, Quaternion.identity);
                        break;
                }
                if (axeMan != null)
                {
                    Animator animator = axeMan.GetComponent<Animator>();
                    if (animator != null)
                    {
                        // Mathf.Lerp clamps t, so the animation speed rises from 0.3 on the first
                        // hit to 1 from the sixth hit onward.
                        animator.speed = Mathf.Lerp(0.3f, 1f, i / 5f);
                    }
                }
                GameObject sparkPrefab = null;
                for (int sparkIndex = 0; sparkIndex < 3; sparkIndex++)
                {
                    if (sparkIndex == 0)
                    {
                        sparkPrefab = redSparkSrc01;
                    }
                    else if (sparkIndex == 1)
                    {
                        sparkPrefab = redSparkSrc02;
                    }
                    else if (sparkIndex == 2)
                    {
                        sparkPrefab = redSparkSrc03;
                    }
                    float sparkX = UnityEngine.Random.Range(-3.5f, 3.5f);
                    float sparkY = UnityEngine.Random.Range(0f, 3f);
                    Vector3 sparkOffset = new Vector3(sparkX, sparkY, 0f);
                    UnityEngine.Object.Instantiate(sparkPrefab, targetPosition + sparkOffset, Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0f, 360f)));
                    AudioManager.Instance.PlaySFX("player_lightning");
                }
                // Shows half an equal share of the total. For example, with C it shows damage × 10
                // / 10 / 2, which is damage / 2. Nothing here deals damage per hit.
                UIGameManager.Instance.DamageUI(targetPosition, totalDamage / hitCount / 2L);
                if (floor != null)
                {
                    floor.fbe.HitSound();
                    floor.HitColor();
                }
                GameManager.Instance.PlayTempParticle(targetPosition + (Vector3.up * 1.5f));
            }
            Debug.Log("total Time = " + totalTime);
            // Shows the player again by restoring full alpha.
            SpriteRenderer[] characterRenderer = PlayerController.Instance.spriteRenderers;
            int rendererIndex = 0;
            while (rendererIndex < characterRenderer.Length)
            {
                SpriteRenderer characterSprite = characterRenderer[rendererIndex];
                characterSprite.color = new Color(1f, 1f, 1f, 1f);
                rendererIndex++;
            }
            // Gives the other floors back their white colour, matching the blackening done before
            // the combo.
            for (int k = 0; k < floorList.Count; k++)
            {
                if (floorList[k] != floor)
                {
                    foreach (SpriteRenderer otherRenderer in floorList[k].spriteRenderer)
                    {
                        otherRenderer.color = Color.white;
                    }
                }
            }
            // A floor broken during the combo is gone with its renderers; only a live one is touched.
            if (floor != null)
            {
                SpriteRenderer[] floorRenderers = floor.spriteRenderer;
                for (int k = 0; k < floorRenderers.Length; k++)
                {
                    SpriteRenderer floorRenderer = floorRenderers[k];
                    floorRenderer.sortingOrder -= 100;
                }
                floor.myBuilding.rigidbody2D.velocity = Vector2.zero;
                UIGameManager.Instance.FlashScreen(0.1f, 0.1f);
                GameManager.Instance.ShakePositionCamera(0.3f, 0.8f);
                // The full total lands here as a single hit.
                floor.Hit(totalDamage, true, 0.5f, false, false);
                if (PlayerController.Instance.petAttackPowerPercent > 0.0)
                {
                    // The pet share takes the percent to a whole number first. For example, 0.25
                    // becomes 25, and with damage 400 it gives 25 × 400 / 100 = 100. It is based
                    // on one roll of damage, not the total.
                    BigInteger petDamage = ((int)(PlayerController.Instance.petAttackPowerPercent * 100.0)) * damage / 100L;
                    floor.Hit(petDamage, false, 1f, false, true);
                }
                UnityEngine.Object.Instantiate(superExplosionSrc, targetPosition + (Vector3.up * 1.5f), Quaternion.identity);
                AudioManager.Instance.PlaySFX("player_skill_thunder_bomb");
            }
            CameraFollow.Instance.isPause = false;
            // The camera follows again before the 0.4 s pause, and then the player is dropped 2
            // units below the target floor.
            yield return new WaitForSecondsRealtime(0.4f);
            PlayerController.Instance.character.collider2D.isTrigger = false;
            PlayerController.Instance.character.rigidbody2D.isKinematic = false;
            PlayerController.Instance.character.rigidbody2D.velocity = Vector3.zero;
            PlayerController.Instance.character.InAir();
            PlayerController.Instance.transform.position = targetPosition + (Vector3.down * 2f);
        }
        else
        {
            // With no floor in reach, the axe men spawn around a point 2.5 above the player, and
            // no damage is dealt.
            targetPosition = PlayerController.Instance.transform.position + (Vector3.up * 2.5f);
            Debug.Log("floor is null");
            yield return new WaitForSecondsRealtime(0.2f);
            for (int i = 0; i < 7; i++)
            {
                yield return new WaitForSecondsRealtime(0.1f);
                float offsetX = UnityEngine.Random.Range(-3f, 3f);
                float offsetY = UnityEngine.Random.Range(0f, 3f);
                Vector3 offset = new Vector3(offsetX, offsetY, 0f);
                Vector3 position = targetPosition + offset;
                switch (i % 4)
                {
                    case 0:
                        UnityEngine.Object.Instantiate(axeMan01Src, position, Quaternion.identity);
                        break;

                    case 1:
                        UnityEngine.Object.Instantiate(axeMan02Src, position, Quaternion.identity);
                        break;

                    case 2:
                        UnityEngine.Object.Instantiate(axeMan03Src, position, Quaternion.identity);
                        break;

                    case 3:
                        UnityEngine.Object.Instantiate(axeMan04Src, position, Quaternion.identity);
                        break;
                }
            }
            SpriteRenderer[] characterRenderer = PlayerController.Instance.spriteRenderers;
            for (int rendererIndex = 0; rendererIndex < characterRenderer.Length; rendererIndex++)
            {
                SpriteRenderer characterSprite = characterRenderer[rendererIndex];
                characterSprite.color = new Color(1f, 1f, 1f, 1f);
            }
        }
        // Both branches end here. Physics comes back and the player is put into the air state, the
        // time scale is set to 1, and then the gauge block is cleared and the skill is ended
        // through GameManager.
        PlayerController.Instance.character.collider2D.isTrigger = false;
        PlayerController.Instance.character.rigidbody2D.isKinematic = false;
        PlayerController.Instance.character.rigidbody2D.velocity = Vector3.zero;
        PlayerController.Instance.character.InAir();
        Time.timeScale = 1f;
        skillGaugeStop = false;
        BgReset();
        UIGameManager.Instance.TouchBlockOff();
        GameManager.Instance.SkillCancel();
    }

    /// <summary>
    /// True while the dragon buff is running; set by SkillGianticBuff and cleared by
    /// SkillGianticBuffOff.
    /// </summary>
    public bool IsDragonMode { get; private set; }

    /// <summary>
    /// Adds a fixed 5.6 to the attack range and swaps in the dragon sprite. SkillGianticBuffOff
    /// takes away the same amount and puts the saved sprite back.
    /// </summary>
    private void SkillGianticBuff()
    {
        PlayerController.Instance.GhostOn();
        skillGaugeStop = true;
        GameManager.Instance.SkillOverWaitTime = 0.8f;
        PlayerController.Instance.attackRange += 5.6f;
        prevSprite = spriteRenderer.sprite;
        spriteRenderer.sprite = dragonSprite;
        Vector3 position = CameraFollow.Instance.transform.position;
        position.z = 0f;
        UnityEngine.Object.Instantiate(dragonHeadObj, position, Quaternion.identity);
        UIGameManager.Instance.FlashScreen(0.2f, 0.1f);
        AudioManager.Instance.PlaySFX("player_skill_thunder_bomb");
        for (int i = 0; i < 3; i++)
        {
            GameObject prefab = null;
            if (i == 0)
            {
                prefab = redSparkSrc01;
            }
            else if (i == 1)
            {
                prefab = redSparkSrc02;
            }
            else if (i == 2)
            {
                prefab = redSparkSrc03;
            }
            float x = UnityEngine.Random.Range(-3.5f, 3.5f);
            float y = UnityEngine.Random.Range(0f, 3f);
            Vector3 offset = new Vector3(x, y, 0f);
            UnityEngine.Object.Instantiate(prefab, PlayerController.Instance.transform.position + offset, Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0f, 360f)));
            AudioManager.Instance.PlaySFX("player_lightning");
        }
        PlayerController.Instance.CharacterFlash();
        IsDragonMode = true;
        GameManager.Instance.ShakeRotateCamera(2.5f, 0.4f);
        PlayerController.Instance.spearChangeParticle.gameObject.SetActive(true);
        PlayerController.Instance.spearChangeParticle.Play();
        // The buff lasts by class: S 12 s, A 8 s, B 5 s, C 3 s. The value 3 stays only for any
        // other class.
        float duration = 3f;
        switch (this.weaponData.baseData.weaponClass)
        {
            case EObjectClass.S:
                duration = 12f;
                break;

            case EObjectClass.A:
                duration = 8f;
                break;

            case EObjectClass.B:
                duration = 5f;
                break;

            case EObjectClass.C:
                duration = 3f;
                break;
        }
        // Invoke finds the method by its name string, so renaming SkillGianticBuffOff breaks this
        // call. Its timer runs on scaled time.
        Invoke("SkillGianticBuffOff", duration);
    }

    /// <summary>
    /// Ends the dragon buff. It runs only through the Invoke in SkillGianticBuff.
    /// </summary>
    private void SkillGianticBuffOff()
    {
        PlayerController.Instance.attackRange -= 5.6f;
        Time.timeScale = 0f;
        UIGameManager.Instance.TouchBlockOn();
        spriteRenderer.sprite = prevSprite;
        // StartCoroutine runs the body up to its first yield at once. So the touch block is lifted
        // and the time scale is set back to 1 during this same call.
        StartCoroutine(SkillGianticBuffOffReal());
        PlayerController.Instance.spearChangeParticle.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the gauge block and the dragon flag, and turns off the ghost effect.
    /// </summary>
    private IEnumerator SkillGianticBuffOffReal()
    {
        UIGameManager.Instance.TouchBlockOff();
        skillGaugeStop = false;
        Time.timeScale = 1f;
        BgReset();
        PlayerController.Instance.GhostOff();
        IsDragonMode = false;
        yield return null;
    }

    /// <summary>
    /// Sets isCriticalMode for the buff's length, with the same class durations as the dragon buff.
    /// SkillCirticalBuffOff clears it.
    /// </summary>
    private void SkillCriticalBuff()
    {
        PlayerController.Instance.GhostOn();
        GameManager.Instance.SkillOverWaitTime = 0.85f;
        skillGaugeStop = true;
        isCriticalMode = true;
        UnityEngine.Object.Instantiate(thunderParticleObj, PlayerController.Instance.transform.position, Quaternion.identity);
        AudioManager.Instance.PlaySFX("player_skill_thunder");
        float duration = 3f;
        switch (this.weaponData.baseData.weaponClass)
        {
            case EObjectClass.S:
                duration = 12f;
                break;

            case EObjectClass.A:
                duration = 8f;
                break;

            case EObjectClass.B:
                duration = 5f;
                break;

            case EObjectClass.C:
                duration = 3f;
                break;
        }
        // The string must match the method's name exactly as written, SkillCirticalBuffOff, or the
        // buff never ends.
        Invoke("SkillCirticalBuffOff", duration);
    }

    /// <summary>
    /// Ends the critical buff and lets the gauge fill again.
    /// </summary>
    private void SkillCirticalBuffOff()
    {
        isCriticalMode = false;
        skillGaugeStop = false;
        PlayerController.Instance.StopCharacterBlink();
        BgReset();
        PlayerController.Instance.GhostOff();
    }

    /// <summary>
    /// Turns off GameManager's black background. Every skill that ends calls this.
    /// </summary>
    private void BgReset()
    {
        GameManager.Instance.BlackBGOff();
    }
}
