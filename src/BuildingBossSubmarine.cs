/*
 * A boss made of floors that reacts each time the first floor's hp fraction falls to targetRatio:
 * it rises briefly, stops, and releases three poison hazards one at a time. Gravity and physics
 * are suspended for the whole pattern. At the end, targetRatio drops in 0.25 steps until it is
 * below the current fraction, and the saved gravity scale is restored. Destruction awards 35 to 44
 * diamonds.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class BuildingBossSubmarine : Building
{
    [SerializeField] private GameObject poisonBuildSrc;
    [SerializeField] private Transform spawnPosTrans;

    private bool isStop;
    private float prevGravityScale;

    private bool isSkilling;

    /// <summary>
    /// Hp fraction at or below which a hit starts the pattern; 0.85 at first, then lowered past
    /// each fraction reached.
    /// </summary>
    private float targetRatio = 0.85f;
    private float decreaseTargetRatio = 0.25f;

    private void PatternBomb(out Transform bombTrans)
    {
        GameObject temp = Instantiate(poisonBuildSrc, spawnPosTrans.position, Quaternion.identity);
        temp.transform.localScale = Vector3.zero;
        FloorPoison tempFloor = temp.GetComponent<FloorPoison>();
        tempFloor.GetComponent<Rigidbody2D>().isKinematic = true;
        tempFloor.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
        tempFloor.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        bombTrans = temp.transform;
    }

    protected override void BeforeDestroy()
    {
        // Random.Range with int bounds excludes the top, so the reward is 35 to 44 diamonds.
        var randDiamond = Random.Range(35, 45);
        PlayerInfo.Instance.AddDiamond(randDiamond, true, 1.6f, 0.6f);
        GameManager.Instance.DiamondEffect(this.transform.position);
        UIGameManager.Instance.GetDiamond(randDiamond);
        UIGameManager.Instance.getItemDirectionManager.GetDiamond();
    }


    public override void AfterHit()
    {
        // There is no arrival gate here, so any hit outside the pattern can trigger it.
        if (floorList.Count > 0 && !isSkilling)
        {
            float currentRatio = ((floorList[0].nowHp * 100) / floorList[0].maxHp).IntValue() / 100f;

            if (currentRatio <= targetRatio)
            {
                PatternStart();
            }
        }
    }

    private void PatternStart()
    {
        // Set before the coroutine starts, so a second hit in the same frame cannot start the
        // pattern twice.
        isSkilling = true;
        StartCoroutine(PatternCoroutine());
    }

    IEnumerator PatternCoroutine()
    {
        // Saved here and restored when the pattern ends.
        prevGravityScale = rigidbody2D.gravityScale;
        rigidbody2D.gravityScale = 0;

        float startRate = rigidbody2D.velocity.y;
        float endRate = 20f;
        float t = 0f;
        float duration = 0.2f;
        rigidbody2D.isKinematic = true;

        // Lerps the vertical speed from its current value to 20 over 0.2 s in fixed steps, which
        // is 10 steps at a 0.02 s fixed step; the body is then stopped dead.
        while (true)
        {
            t += Time.fixedDeltaTime;
            float lerpT = Mathf.Clamp01(t / duration);
            rigidbody2D.velocity = new Vector2(0f, Mathf.Lerp(startRate, endRate, lerpT));
            if (lerpT >= 1f)
                break;
            yield return new WaitForFixedUpdate();
        }
        rigidbody2D.velocity = Vector3.zero;
        yield return new WaitForSeconds(0.2f);

        for (int i = 0; i < 3; i++)
        {
            Transform tempTrans;
            PatternBomb(out tempTrans);
            tempTrans.DOScale(1, 0.4f);
            yield return new WaitForSeconds(1.2f);
            // The hazard can be destroyed by a trigger during the 1.2 s wait; Unity's null check
            // then skips releasing it.
            if (tempTrans != null)
                tempTrans.GetComponent<Rigidbody2D>().isKinematic = false;
            yield return new WaitForSeconds(0.8f);
        }

        float currentRatio = ((floorList[0].nowHp * 100) / floorList[0].maxHp).IntValue() / 100f;

        // From 0.85 with a fraction of 0.4, the threshold goes to 0.6, then 0.35, and stops below
        // 0.4; each step waits one frame.
        if (currentRatio <= targetRatio)
        {
            targetRatio -= decreaseTargetRatio;
            Debug.Log(targetRatio);
            while (currentRatio <= targetRatio)
            {
                Debug.Log(targetRatio);
                targetRatio -= decreaseTargetRatio;
                yield return null;
            }
        }

        isSkilling = false;
        // Physics and gravity return only after the threshold is lowered, so the boss holds still
        // for the whole pattern.
        rigidbody2D.isKinematic = false;
        rigidbody2D.gravityScale = prevGravityScale;
    }

}
