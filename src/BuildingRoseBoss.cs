/*
 * Boss building that pays 25 to 34 diamonds when destroyed and attacks with vines when its lowest
 * floor's HP share falls to targetRatio. AfterHit starts the attack, and isSkilling blocks new
 * starts until it ends. During the attack the body ignores gravity, is driven upward, spawns three
 * warned vines and holds still. Afterwards targetRatio is lowered below the current HP share and
 * physics is restored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuildingRoseBoss : Building
{
    #region Public
	bool isStop;
    float prevGravityScale;
	bool isSkilling;
	/// <summary>
	/// HP share of floor 0 that triggers the next attack; each attack lowers it in
	/// decreaseTargetRatio steps.
	/// </summary>
	float targetRatio = 0.85f;
	float decreaseTargetRatio = 0.25f;
    #endregion

    #region Private
    [SerializeField] private GameObject vineSrc;

    #endregion

    #region Override
    protected override void BeforeDestroy()
	{
		int getDiamond = UnityEngine.Random.Range(25, 35);
		PlayerInfo.Instance.AddDiamond(getDiamond, true, 1.6f, 0.6f);
		GameManager.Instance.DiamondEffect(transform.position);
		UIGameManager.Instance.GetDiamond(getDiamond);
		UIGameManager.Instance.getItemDirectionManager.GetDiamond();
	}

	#endregion


	private void PatternStart()
    {
        isSkilling = true;
        StartCoroutine(PatternCoroutine());
    }

    IEnumerator PatternCoroutine()
    {
        prevGravityScale = rigidbody2D.gravityScale;
        // Gravity is zeroed and the body made kinematic so the scripted velocity alone moves it;
        // both are restored at the end.
        rigidbody2D.gravityScale = 0;

        float startVelocity = rigidbody2D.velocity.y;


        float targetVelocity = 20;

        float time = 0;
        float maxTime = 0.2f;

        rigidbody2D.isKinematic = true;

        WaitForFixedUpdate windup = new WaitForFixedUpdate();
        while (true)
        {
            time += Time.fixedDeltaTime;

            // Velocity eases from the current fall speed to 20 upward over 0.2 s of physics steps,
            // for example ten steps of 0.02 s.
            float ratio = time / maxTime;

            rigidbody2D.velocity = new Vector2(0, Mathf.Lerp(startVelocity, targetVelocity, ratio));

            if (ratio >= 1) break;
            yield return windup;
        }


        SpawnVine();

        yield return new WaitForSeconds(0.2f);

        rigidbody2D.velocity = Vector3.zero;
        yield return new WaitForSeconds(1.5f);

		// Whole percent of remaining HP: 500 of 1000 gives 50, so 0.5. A target of 0.85 then drops
		// to 0.6 and then to 0.35, the first step below 0.5, one step per frame.
		float percent = (floorList[0].nowHp * 100 / floorList[0].maxHp).IntValue() / 100f;
		if(percent <= targetRatio)
		{
			targetRatio -= decreaseTargetRatio;
			
			while (percent <= targetRatio)
			{
				// 감소
				targetRatio -= decreaseTargetRatio;
				
				yield return null;
			}
		}
		isSkilling = false;

		rigidbody2D.isKinematic = false;
        rigidbody2D.gravityScale = prevGravityScale;
    }

    public override void AfterHit()
	{
        if (floorList.Count <= 0)
            return;
        if (isSkilling)
            return;

        // Same whole-percent share as the attack's end check; an attack starts only when none is
        // running.
        float percent = (floorList[0].nowHp * 100 / floorList[0].maxHp).IntValue() / 100f;

        if(percent <= targetRatio)
		{
            PatternStart();
		}

		
	}
    #region Vine2
    private void SpawnVine()
    {
        StartCoroutine(SpawnFloorVineCoroutine());
    }

    IEnumerator SpawnFloorVineCoroutine()
    {
        int index = UnityEngine.Random.Range(0, 3);

        Vector3 warningOffset = Vector3.up * 0.7f;

        Vector3[] warningPos = new Vector3[3];
        for(int i = 0; i < 3; i++)
        {
            // Three lanes sit at x -2.8, 0 and 2.8 on y -3. Warnings appear 0.7 higher, and vines
            // follow 1.5 s later at the lane points.
            warningPos[i] = new Vector3(-2.8f + 2.8f * i, -3, 0f);

            GameManager.Instance.WarningGenerate(warningPos[i] + warningOffset);
        }

		yield return new WaitForSeconds(1.5f);
        
        for (int i = 0; i < 3; i++)
        {
            VineGenerate(warningPos[i], Quaternion.identity);
        }
    }

    private void VineGenerate(Vector3 pos, Quaternion rot, float scaleX = 1, float scaleY = 1, float scaleZ = 1)
    {
        GameObject newVine;
        if (GenerateVine(out newVine))
        {
            Transform vineTransform = newVine.transform;
            vineTransform.position = pos;
            vineTransform.rotation = rot;
            vineTransform.localScale = new Vector3(scaleX, scaleY, scaleZ);
        }
    }

    private bool GenerateVine(out GameObject obj)
    {
        obj = Instantiate(vineSrc);
        if (obj == null)
        {
            return false;
        }

        return true;
    }
    #endregion
}
