using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
/// <summary>
/// Boss building that slams when its health falls past thresholds. AfterHit compares the first
/// floor's health fraction with targetRatio and, while no pattern runs, starts PatternCoroutine.
/// That coroutine lifts the boss to targetY, plays the Attack animation and then drops the boss at
/// speed 50. AfterBounce treats the landing as the end of the slam: it lowers targetRatio in 0.15
/// steps, lifts the boss back and returns the animation to Idle. BeforeDestroy awards diamonds.
/// </summary>
public class BuildingBossTrain : Building
{
    bool isStop = false;
    float prevGravityScale;
    Animator anim;

    bool isSkilling = false;

    bool isDropDown = false;
    bool isDownSkill = false;
    float targetRatio = 0.9f;
    float decreaseTargetRatio = 0.15f;

    float targetY = 7.0f;


    void Start()
    {
        // Takes the Animator from the first floor's children, so floorList must already hold a
        // floor when Start runs.
        anim = floorList[0].GetComponentInChildren<Animator>();
    }
    protected override void BeforeDestroy()
    {
        // The upper bound of the int Random.Range is excluded, so this awards 65 to 74 diamonds.
        int dia = UnityEngine.Random.Range(65, 75);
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
        // A bounce during the hover, before the drop begins, only freezes the body.
        if (!isDropDown)
        {
            rigidbody2D.isKinematic = true;
            rigidbody2D.velocity = Vector2.zero;
            return;
        }
        isDropDown = false;
        isSkilling = false;
        float ratio = (floorList[0].nowHp * 100 / floorList[0].maxHp).IntValue() / 100f;
        if(ratio <= targetRatio)
        {
            targetRatio -= decreaseTargetRatio;
            // For example, with targetRatio 0.9 and a fraction of 0.5 at landing, the threshold
            // steps to 0.75, then 0.6, then about 0.45 and stops there.
            while(ratio <= targetRatio)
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
        // Returns the animation to Idle after the Attack that PatternCoroutine started.
        anim.CrossFade("Idle", 0.3f);
    }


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
            // starts a slam.
            float ratio = (floorList[0].nowHp * 100 / floorList[0].maxHp).IntValue() / 100f;
            if (ratio <= targetRatio)
            {
                PatternStart();
            }
        }
    }

    void PatternStart()
    {
        StartCoroutine(PatternCoroutine());
    }
    IEnumerator PatternCoroutine()
    {
        isDownSkill = true;
        isSkilling = true;
        rigidbody2D.isKinematic = true;
        transform.DOMoveY(targetY, 0.6f);
        
        anim.CrossFade("Attack", 0.3f);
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
}
