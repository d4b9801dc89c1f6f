/*
 * A boss made of floors that falls in until its first floor reaches height 8, then hovers at y 4.
 * Once it is hovering, each hit compares the first floor's hp fraction with targetRatio. Crossing
 * that threshold starts a dive: a 1.2 s wind-up, then a fall at speed 50. The bounce that ends the
 * dive lowers targetRatio in 0.2 steps until it is below the current fraction, then lifts the boss
 * back to y 4, so each threshold starts one dive. Destruction awards 45 to 54 diamonds.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class BuildingBossEagle : Building
{
    /// <summary>
    /// Taken from the first floor's children in Start, so floorList must already hold a floor when
    /// Start runs.
    /// </summary>
    private Animator eagleAnim;

    [SerializeField] private GameObject eggSrc;
    [SerializeField] private Transform spawnPosTrans;

    private bool isStop;
    private float prevGravityScale;

    /// <summary>
    /// True from the start of a dive until the bounce that ends it, which keeps AfterHit from
    /// starting another dive.
    /// </summary>
    private bool isSkilling;

    /// <summary>
    /// Marks the next AfterBounce as the end of a dive rather than an ordinary bounce.
    /// </summary>
    private bool isDropDown;

    /// <summary>
    /// Hover height the boss tweens to when it arrives and after each dive.
    /// </summary>
    private float targetY = 4f;

    /// <summary>
    /// Hp fraction at or below which the next hit starts a dive; it is lowered by
    /// decreaseTargetRatio after each dive.
    /// </summary>
    private float targetRatio = 0.9f;
    private float decreaseTargetRatio = 0.2f;

    private void Start()
    {
        eagleAnim = floorList[0].GetComponentInChildren<Animator>();
    }

    protected override void BeforeDestroy()
    {
        // Random.Range with int bounds excludes the top, so the reward is 45 to 54.
        var randDiamond = Random.Range(45, 55);
        PlayerInfo.Instance.AddDiamond(randDiamond, true, 1.6f, 0.6f);
        GameManager.Instance.DiamondEffect(this.transform.position);
        UIGameManager.Instance.GetDiamond(randDiamond);
        UIGameManager.Instance.getItemDirectionManager.GetDiamond();
    }

    protected override void Fixed_Update()
    {
        if (isStop)
            return;

        if (floorList.Count > 0)
        {
            // isStop makes this run once: the first physics step with the first floor at or below
            // 8 stops the fall and starts the hover tween.
            if (floorList[0].transform.position.y <= 8)
            {
                StartCoroutine(DeleteGravityVelocity());
                isStop = true;
            }
        }
    }

    public override void AfterBounce()
    {
        // Outside a dive, every bounce just pins the boss in place.
        if (!isDropDown)
        {
            rigidbody2D.isKinematic = true;
            rigidbody2D.velocity = Vector2.zero;
            return;
        }

        isDropDown = false;
        isSkilling = false;
        // The percentage goes through IntValue and back to a fraction: 550 of 1000 hp gives 55,
        // then 0.55.
        float currentRatio = (floorList[0].nowHp * 100 / floorList[0].maxHp).IntValue() / 100f;

        // Lowers the threshold step by step until it is below the current fraction, skipping
        // levels already passed. From 0.9 with a fraction of 0.55 it goes to 0.7, then 0.5.
        if (currentRatio <= targetRatio)
        {
            targetRatio -= decreaseTargetRatio;
            while (currentRatio <= targetRatio)
            {
                Debug.Log(targetRatio);
                targetRatio -= decreaseTargetRatio;
            }
        }

        // Kinematic so that gravity does not fight the tween back to hover height.
        transform.DOMoveY(targetY, 0.6f);
        rigidbody2D.isKinematic = true;
        rigidbody2D.velocity = Vector2.zero;
        eagleAnim.Play("SkillOver");
    }

    IEnumerator DeleteGravityVelocity()
    {
        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.isKinematic = true;
        // Finishes in its first step; the yield only makes it a coroutine.
        transform.DOMoveY(targetY, 0.4f);
        yield return null;
    }

    private void EggSpawn(out Transform bombTrans)
    {
        GameObject temp = Instantiate(eggSrc, spawnPosTrans.position, Quaternion.identity);
        temp.transform.localScale = Vector3.zero;
        Building tempBuilding = temp.GetComponent<Building>();
        tempBuilding.GetComponent<Rigidbody2D>().isKinematic = true;
        tempBuilding.GetComponent<Rigidbody2D>().gravityScale = 2f;
        tempBuilding.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        tempBuilding.AllSetHp(1);

        bombTrans = temp.transform;
    }

    IEnumerator PatternSpawnEggCoroutine()
    {
        isSkilling = true;
        rigidbody2D.isKinematic = true;
        eagleAnim.Play("Skill");

        yield return new WaitForSeconds(1.2f);

        for (int i = 0; i < 12; i++)
        {
            Transform tempTrans;

            EggSpawn(out tempTrans);
            tempTrans.DOScale(1, 0.4f);
            yield return new WaitForSeconds(0.3f);
            tempTrans.GetComponent<Rigidbody2D>().isKinematic = false;
            yield return new WaitForSeconds(0.2f);
        }

        eagleAnim.Play("SkillOver");
        isSkilling = false;
    }

    public override void AfterHit()
    {
        // Hits taken before the boss reaches its hover do not count toward dives.
        if (!isStop)
            return;

        if (floorList.Count > 0 && !isSkilling)
        {
            Debug.Log("여기에 또 들어오면 안됨");
            float currentRatio = (floorList[0].nowHp * 100 / floorList[0].maxHp).IntValue() / 100f;

            // isSkilling stays true until the dive's bounce, so hits during the wind-up or the
            // fall cannot start a second dive.
            if (currentRatio <= targetRatio)
            {
                PatternStart();
            }
        }
    }

    private void PatternStart()
    {
        StartCoroutine(PatternCoroutine());
    }

    IEnumerator PatternCoroutine()
    {
        isSkilling = true;
        rigidbody2D.isKinematic = true;
        // A kinematic body still moves by its velocity, so this gives a slow sink during the 1.2 s
        // wind-up.
        rigidbody2D.velocity = Vector3.up * -0.2f;
        eagleAnim.Play("Skill");

        yield return new WaitForSeconds(1.2f);

        // Set before physics returns, so AfterBounce treats the landing bounce as the end of the
        // dive.
        isDropDown = true;
        rigidbody2D.isKinematic = false;

        // The inherited limitVelocity is raised to 50 to match the dive speed set on the next
        // line.
        limitVelocity = 50;
        rigidbody2D.velocity = Vector3.up * (-limitVelocity);
    }

}
