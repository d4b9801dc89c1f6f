/*
 * Boss building whose attacks are set off by its health falling past thresholds. AfterHit compares
 * the first floor's health fraction with targetRatio and, while no pattern runs, starts one. The
 * first pattern is a sprite-swap phase that lifts the boss to targetY and holds it there. Every
 * later pattern is a slam that hovers at targetY and then drops at speed 50. AfterBounce ends a
 * slam, lowers targetRatio below the current fraction and tweens the boss back up, while
 * BeforeDestroy awards diamonds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class BuildingBossSphinx : Building
{
    bool isStop = false;
    float prevGravityScale;

    [SerializeField] Sprite originalSphinxSprite = null;
    [SerializeField] Sprite goldSphinxSprite = null;
    [SerializeField] Sprite invinsibleSphinxSprite = null;
    /// <summary>
    /// Set while a pattern runs. AfterHit ignores hits while it is true, and the climb tween
    /// restores physics only when it is false.
    /// </summary>
    bool isSkilling = false;
    /// <summary>
    /// Set by the first pattern, so PatternStart runs the sprite-swap phase once and slams on every
    /// later call.
    /// </summary>
    bool isInvinsible = false;

    bool isDropDown = false;
    bool isDownSkill = false;
    /// <summary>
    /// Health fraction at or below which the next pattern starts. It is lowered, in steps of
    /// decreaseTargetRatio, only after a slam lands.
    /// </summary>
    float targetRatio = 0.9f;
    float decreaseTargetRatio = 0.2f;
    
    float targetY = 7.0f;


    void Start()
    {

    }
    protected override void BeforeDestroy()
    {
        // The int overload of Random.Range excludes its upper bound, so this awards 55 to 64
        // diamonds.
        int dia = UnityEngine.Random.Range(55, 65);
        PlayerInfo.Instance.AddDiamond(dia, true, 1.6f, 0.6f);
        GameManager.Instance.DiamondEffect(transform.position);
        UIGameManager.Instance.GetDiamond(dia);
        UIGameManager.Instance.getItemDirectionManager.GetDiamond();
    }
    protected override void Fixed_Update()
    {
    }
    public override void AfterBounce()
    {
        if (!isDownSkill) return;
        // A bounce before the drop has begun only halts the body and leaves the slam running.
        if (!isDropDown)
        {
            rigidbody2D.isKinematic = true;
            rigidbody2D.velocity = Vector2.zero;
            return;
        }
        isDropDown = false;
        isSkilling = false;
        float ratio = (floorList[0].nowHp * 100 / floorList[0].maxHp).IntValue() / 100f;
        if (ratio <= targetRatio)
        {
            targetRatio -= decreaseTargetRatio;
            // For example, with targetRatio 0.9 and a fraction of 0.45 at landing, the threshold
            // steps to 0.7, then 0.5, then about 0.3 and stops, so one slam can pass several
            // thresholds.
            while (ratio <= targetRatio)
            {
                Debug.Log(targetRatio);
                targetRatio -= decreaseTargetRatio;
            }
        }

        // The climb back is the tween's alone: the body is held still until it ends, then falls
        // again unless a new pattern has begun.
        rigidbody2D.isKinematic = true;
        rigidbody2D.velocity = Vector2.zero;
        transform.DOMoveY(targetY, 0.6f).OnComplete(() => { if (!isSkilling) rigidbody2D.isKinematic = false; });
        isDownSkill = false;
        floorList[0].spriteRenderer[2].DOColor(new Color(1, 1, 1, 0.0f), 0.3f);
    }


    /// <summary>
    /// Halts the body and tweens it to targetY over 0.4 s; the coroutine ends after one frame.
    /// </summary>
    IEnumerator DeleteGravityVelocity()
    {
        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.isKinematic = true;
        transform.DOMoveY(targetY, 0.4f);
        yield return null;
    }

    public override void AfterHit()
    {
        if (floorList.Count > 0 && isSkilling == false)
        {
            Debug.Log("여기에 또 들어오면 안됨");
            // For example, 850 of 1000 health gives 85, or 0.85, which is at or below 0.9 and
            // starts a pattern. Because targetRatio only drops in AfterBounce, a hit made after
            // the sprite-swap phase frees isSkilling still meets the same threshold and starts a
            // slam.
            float ratio = (floorList[0].nowHp * 100 / floorList[0].maxHp).IntValue() / 100f;
            if (ratio <= targetRatio)
            {
                PatternStart();
            }
        }
    }

    void PatternStart()
    {
        if (!isInvinsible)
        {
            StartCoroutine(PatternInvinsibleCoroutine());
        }
        else
        {
            StartCoroutine(PatternCoroutine());
        }
    }
    IEnumerator PatternCoroutine()
    {
        isDownSkill = true;
        isSkilling = true;
        rigidbody2D.isKinematic = true;
        transform.DOMoveY(targetY, 0.6f);
        // Fades the third renderer in by 1.1 s, when the slow descent begins; AfterBounce fades it
        // out again.
        floorList[0].spriteRenderer[2].DOColor(new Color(1, 1, 1, 1), 0.3f).SetDelay(0.8f);
        yield return new WaitForSeconds(1.1f);
        rigidbody2D.velocity = (Vector3.up * -0.2f);
        yield return new WaitForSeconds(0.3f);
        // isDropDown is set before gravity returns, so the landing bounce ends the slam instead of
        // only halting the body.
        isDropDown = true;
        rigidbody2D.isKinematic = false;
        // Raised to 50, the same size as the launch speed below.
        limitVelocity = 50f;
        rigidbody2D.velocity = (Vector3.up * -50f);
    }

    IEnumerator PatternInvinsibleCoroutine()
    {
        isInvinsible = true;
        isSkilling = true;
        isInvinsible = true;
        Debug.Log("스킬 시작함");
        transform.DOMoveY(targetY, 0.6f);
        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.isKinematic = true;
        // Hides the first renderer and shows the second at half alpha; both fades finish at 1.5 s.
        floorList[0].spriteRenderer[0].DOColor(new Color(1, 1, 1, 0), 0.8f).SetDelay(0.7f);
        floorList[0].spriteRenderer[1].DOColor(new Color(1, 1, 1, 0.5f), 0.8f).SetDelay(0.7f);
        yield return new WaitForSeconds(2f);
        rigidbody2D.isKinematic = false;
        // Freed after 2 s, so hits can start slams during the 7 s hold that follows.
        isSkilling = false;
        yield return new WaitForSeconds(7f);
        // Waits for any slam that is falling to land before the boss is lifted again.
        yield return new WaitUntil(() => { return !isDropDown; });
        isSkilling = true;

        transform.DOMoveY(targetY, 0.6f);
        rigidbody2D.isKinematic = true;
        rigidbody2D.velocity = Vector2.zero;
        floorList[0].spriteRenderer[0].DOColor(new Color(1, 1, 1, 1), 0.8f).SetDelay(0.7f);
        floorList[0].spriteRenderer[1].DOColor(new Color(1, 1, 1, 0), 0.8f).SetDelay(0.7f);
        yield return new WaitForSeconds(2f);
        rigidbody2D.isKinematic = false;
        isSkilling = false;
    }
}
