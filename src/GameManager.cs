/*
 * Runs the in-game scene's shared effects and state: camera shakes, particle bursts and prefab
 * spawns at given positions, score and combo counters pushed to UIGameManager, pausing, and the
 * timed skill-activation sequence. Instance is overwritten by each Awake, and this object is not
 * marked to survive scene loads. Pause and the skill sequence both write Time.timeScale, and the
 * shakes and the skill sequence use unscaled timing so they still run at time scale 0. SkillAction
 * starts a coroutine that flashes the backgrounds, calls the caller's callback and ends in
 * SkillActionOver, which restores touches and time scale.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    [SerializeField] private Transform cameraTrans; //카메라
    [SerializeField] private Transform cameraModelTrans; //카메라에 퍼팅
    [SerializeField] private ParticleSystem coinEffect;
    [SerializeField] private ParticleSystem diamondEffect;
    [SerializeField] private ParticleSystem floorBrokenEffect;
    [SerializeField] private GameObject floorDustParticleObjSrc;
    [SerializeField] private GameObject floorDustLeftParticleObjSrc;
    [SerializeField] private GameObject floorDustRightParticleObjSrc;
    [SerializeField] private GameObject hitSrc;
    [SerializeField] private GameObject fireHitSrc;
    [SerializeField] private GameObject criticalHitSrc;
    [SerializeField] private GameObject skillActiveSrc;
    [SerializeField] private GameObject skillActiveDustSrc;
    [SerializeField] private GameObject skillActiveRedSrc;
    [SerializeField] private GameObject skillActiveRedDustSrc;
    


    

    public bool isGameOver = false;
    /// <summary>
    /// This is the target total added up by AddScore. SCORE is the value shown, which counts toward
    /// this total over 0.25 s.
    /// </summary>
    int score = 0;



    [SerializeField] private GameObject shieldBounceEffectSrc;

    [SerializeField] private GameObject warningObj;


    //
    //스킬액티브 배경화면
    //
    [SerializeField] private GameObject whiteBGObj;
    [SerializeField] private GameObject blackBGObj;
    /// <summary>
    /// Real-time seconds the dark background stays up after the skill callback, before
    /// SkillActionOver runs.
    /// </summary>
    public float SkillOverWaitTime = 3f;
    /// <summary>
    /// Callback stored by SkillAction and invoked once by the skill coroutine, at a point chosen by
    /// isSameTime.
    /// </summary>
    private System.Action skillBgOffAction = null;


    //스킬 발동 코루틴
    private Coroutine skillCoroutine;

    public ParticleSystem tempRedGlowParticle;

    public int combo { get; private set; } = 0;

    public bool IsPaused { get; private set; } = false;

    public int SCORE { get; private set; }

    public bool IsGameStart { get; private set; } = false;

    private void Awake()
    {
        Instance = this;
        IsGameStart = false;
        IsPaused = false;
        

    }



    #region ShakeCamera
    /// <summary>
    /// 카메라흔들기
    /// </summary>
    /// <param name="shakePower"></param>
    /// <param name="duration"></param>
    public void ShakeRotateCamera(float shakePower = 2.5f, float duration = 0.4f)
    {
        if (cameraTrans)
        {
            // Killing the running shake and resetting rotation keeps overlapping shakes from
            // stacking onto an already rotated camera. SetUpdate(true) lets the shake run while
            // time scale is 0, as during a skill.
            cameraTrans.DOKill();
            cameraTrans.rotation = Quaternion.identity;
            cameraTrans.DOShakeRotation(duration, shakePower, 100, 90, true).SetUpdate(true).OnComplete(() =>
            {
                cameraTrans.rotation = Quaternion.identity;
            });
        }
    }

    /// <summary>
    /// 카메라흔들기
    /// </summary>
    /// <param name="shakePower"></param>
    /// <param name="duration"></param>
    public void ShakePositionCamera(float shakePower = 0.5f, float duration = 0.3f)
    {
        if (cameraModelTrans)
        {
            // Same reset for the child transform, clearing both local position and rotation before
            // the position shake.
            cameraModelTrans.DOKill();
            cameraModelTrans.localPosition = Vector3.zero;
            cameraModelTrans.localRotation = Quaternion.identity;
            cameraModelTrans.DOShakePosition(duration, shakePower, 100, 360, false, true).SetUpdate(true).OnComplete(()=>
            {
                cameraModelTrans.localPosition = Vector3.zero;
            });
        }
    }
    #endregion
    /// <summary>
    /// 바닥부셔지고 나오는 이펙트
    /// </summary>
    /// <param name="particle"></param>
    /// <param name="pos"></param>
    /// <param name="emitCount"></param>
    public void BrokenEffect(ParticleSystem particle, Vector3 pos, int emitCount = 14)
    {
        if (particle == null)
            return;
        // Moves the one shared particle system and emits a burst there, so no objects are spawned
        // per call.
        particle.transform.position = pos;
        particle.Emit(emitCount);
    }

    /// <summary>
    /// 코인이펙트 생성함수
    /// </summary>
    /// <param name="pos"></param>
    public void CoinEffect(Vector3 pos)
    {
        if (coinEffect == null)
            return;

        coinEffect.transform.position = pos;
        coinEffect.Emit(7);
    }

    public void DiamondEffect(Vector3 pos)
    {
        if (diamondEffect == null)
            return;

        diamondEffect.transform.position = pos;

        diamondEffect.Emit(14);
    }

    /// <summary>
    /// 앉았을 시 나오는 먼지 이펙트
    /// </summary>
    /// <param name="pos"></param>
    public void DustGroundParticle(Vector3 pos)
    {
        Instantiate(floorDustLeftParticleObjSrc, pos, Quaternion.identity);
        Instantiate(floorDustRightParticleObjSrc, pos, Quaternion.identity);
    }

    /// <summary>
    /// 게임 시작
    /// </summary>
    public void GameStart()
    {
        IsGameStart = true;
        BuildingManager.Instance.SpawnStart();
    }

    /// <summary>
    /// 스코어 추가
    /// </summary>
    /// <param name="addScore">추가할 스코어</param>
    public void AddScore(int addScore)
    {
        score += addScore;

        // Restarting by name makes the count start again from the currently shown SCORE toward the
        // new total. Name-based StopCoroutine only stops coroutines started with the same string
        // overload.
        StopCoroutine("ScoreCoroutine");
        StartCoroutine("ScoreCoroutine");
    }

    /// <summary>
    /// 점수 올리는 코루틴
    /// </summary>
    /// <returns></returns>
    private IEnumerator ScoreCoroutine()
    {
        float startTime = 0f;
        float duration = 0.25f;

        int startValue = this.SCORE;
        int endValue = this.score;

        float t;
        while (true)
        {
            // Uses scaled deltaTime, so the count stalls while time scale is 0. Example: with
            // SCORE 100 and score 140, after 0.125 s t is 0.5 and SCORE shows 120. Once t >= 1 it
            // shows 140 and the loop ends.
            startTime += Time.deltaTime;
            t = startTime / duration;

            SCORE = (int)Mathf.Lerp(startValue, endValue, t);
            UIGameManager.Instance.SetScore(SCORE);

            if (t >= 1f)
                break;
            else
                yield return null;
        }
    }

    /// <summary>
    /// 게임 일시정지
    /// </summary>
    /// <returns>일시정지 상태</returns>
    public bool GamePause()
    {
        // Toggles, so a second call resumes. IsPaused reflects only this method; SkillAction and
        // SkillActionOver change timeScale without touching it.
        IsPaused = !IsPaused;
        if (IsPaused == true)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;

        return IsPaused;
    }

    /// <summary>
    /// 보호막 생성시 보호막이 부픽일 때 보이는 효과
    /// </summary>
    /// <param name="pos"></param>
    public void ShieldEffect(Vector3 pos)
    {
        // Takes the player's x and z and only the height from pos, so the effect appears on the
        // player at the given level.
        Vector3 tempPos = PlayerController.Instance.transform.position;
        tempPos.y = pos.y;

        if (shieldBounceEffectSrc)
        {
            Instantiate(shieldBounceEffectSrc, tempPos, Quaternion.identity);
        }
    }

    /// <summary>
    /// 빌딩이 뛰어넘을 수 없을 때 넘을 수 없다는 표시를 보여주는 경고신호 생성
    /// </summary>
    /// <param name="pos"></param>
    public void WarningGenerate(Vector3 pos)
    {
        Instantiate(warningObj, pos, Quaternion.identity);
    }

    /// <summary>
    /// 공격 히트 때 나오는 파티클
    /// </summary>
    /// <param name="pos"></param>
    public void HitParticle(Vector3 pos, Quaternion rot)
    {
        var effectSrc = hitSrc;
        // A nonzero pet attack bonus switches to the fire variant and plays its sound. If the
        // chosen prefab is unset nothing spawns, but the sound still plays.
        if (PlayerController.Instance.petAttackPowerPercent != 0)
        {
            AudioManager.Instance.PlaySFX("fire");   
            effectSrc = fireHitSrc;
        }
        if(effectSrc)
        {
            var particle  = Instantiate(effectSrc, pos, rot);
            if(particle)
            {
                particle.transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// 공격 치명타 때 나오는 파티클
    /// </summary>
    /// <param name="pos"></param>
    public void HitCriticalParticle(Vector3 pos, Quaternion rot)
    {
        if (criticalHitSrc)
        {
            var particle = Instantiate(criticalHitSrc, pos, rot);
            if (particle)
            {
                particle.transform.localScale = Vector3.one * 2f;
            }
        }
    }

    #region 스킬 TimeScale + BgColor
    /// <summary>
    /// 스킬 발동할 때 화면 연출 형식
    /// </summary>
    /// <param name="skillOffAction">스킬 효과 종료 할 때 연출</param>
    public void SkillAction(System.Action skillOffAction, bool isSameTime = false)
    {
        UIGameManager.Instance.TouchBlockOn();

        AudioManager.Instance.PlaySFX("player_skill_active3");

        // Freezes scaled time for the whole sequence. The coroutine waits in real time, so it
        // still advances.
        Time.timeScale = 0;

        skillCoroutine = StartCoroutine(SkillActionBGCoroutine(isSameTime));

        // Assigned after the coroutine starts, which works because the coroutine first reads the
        // callback after its 0.1 s wait. A second SkillAction before that point replaces the
        // callback that both running sequences will call.
        skillBgOffAction = skillOffAction;
    }

    //레드 스킬 공격 이펙트
    public void RedActiveEffect()
    {
        var tempPos = Camera.main.transform.position;
        // Zeroing z places the dust at the camera's x and y with z at 0, not at the camera's
        // depth.
        tempPos.z = 0;
        Instantiate(skillActiveRedDustSrc, tempPos, Quaternion.identity);

        Instantiate(skillActiveRedSrc, PlayerController.Instance.transform.position + Vector3.up * 0.7f, Quaternion.identity);
    }

    //블루 스킬 공격 이펙트
    public void BlueActiveEffect()
    {
        var tempPos = Camera.main.transform.position;
        tempPos.z = 0;
        Instantiate(skillActiveDustSrc, tempPos, Quaternion.identity);
        Instantiate(skillActiveSrc, PlayerController.Instance.transform.position + Vector3.up * 0.7f, Quaternion.identity);
    }

    /// <summary>
    /// 스킬 화면 연출 코루
    /// </summary>
    /// <param name="isSameTime">스킬 발동 연출과 비동기 동기화</param>
    /// <returns></returns>
    private IEnumerator SkillActionBGCoroutine(bool isSameTime)
    {
        //화면 번쩍번쩍
        if (whiteBGObj)
        {
            whiteBGObj.SetActive(true);
        }

        // With defaults the timeline runs as follows: a 0.1 s white flash, then the black
        // background turns on, then the callback runs if isSameTime. After 0.5 s more the callback
        // runs here otherwise, then SkillOverWaitTime (3 s) passes before SkillActionOver, about
        // 3.6 s of real time in all.
        yield return new WaitForSecondsRealtime(0.1f);


        if (whiteBGObj)
        {
            whiteBGObj.SetActive(false);
        }

        if (blackBGObj)
        {
            blackBGObj.GetComponent<SpriteRenderer>().color = Color.black;
        }
        if (blackBGObj)
        {
            blackBGObj.SetActive(true);
        }

            // Only one of the two checks can pass for a given isSameTime, so the callback runs
            // once per sequence if it is set.
            if (isSameTime == true && skillBgOffAction != null)
        {
            skillBgOffAction();
        }

        yield return new WaitForSecondsRealtime(0.5f);

        if (isSameTime == false && skillBgOffAction != null)
        {
            skillBgOffAction();
        }

        yield return new WaitForSecondsRealtime(SkillOverWaitTime);

        SkillActionOver();
    }

    /// <summary>
    /// 스킬 발동 연출 끝나면 효과도 종료
    /// </summary>
    public void SkillActionOver()
    {
        UIGameManager.Instance.TouchBlockOff();

        if (blackBGObj)
        {
            // Leaves the background active at 80% black; hiding it is left to BlackBGOff.
            blackBGObj.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.8f);
        }
        if (blackBGObj)
        {
            blackBGObj.GetComponent<SpriteRenderer>().DOColor(new Color(0, 0, 0, 0.8f), 0.2f);
        }
        // Restores normal speed unconditionally, even if GamePause set it to 0 during the
        // sequence.
        Time.timeScale = 1;
    }

    /// <summary>
    /// 스킬 발동연출 캔슬
    /// </summary>
    public void SkillCancel()
    {
        // Only stops the coroutine. Time scale, touch block and backgrounds stay in whatever state
        // the sequence reached, and SkillActionOver is not called.
        if(skillCoroutine != null)
        {
            StopCoroutine(skillCoroutine);
        }
    }

    public void BlackBGOff()
    {
        if (blackBGObj)
        {
            // Fades alpha to 0 over 0.2 s of scaled time, then deactivates. At time scale 0 the
            // fade does not progress.
            blackBGObj.GetComponent<SpriteRenderer>().DOColor(new Color(0, 0, 0, 0f), 0.2f).OnComplete(()=> 
            { 
                blackBGObj.SetActive(false);
            });
        }
    }
    #endregion
    //붉은 이펙트
    public void PlayTempParticle(Vector3 pos)
    {
        tempRedGlowParticle.transform.position = pos;
        tempRedGlowParticle.Emit(30);
    }

    public void AddCombo()
    {
        combo++;

        // combo is only changed here and in ResetCombo, and both push the new value to the UI at
        // once.
        UIGameManager.Instance.SetCombo(combo);
    }

    public void ResetCombo()
    {
        combo = 0;
        UIGameManager.Instance.SetCombo(combo);
    }
}
