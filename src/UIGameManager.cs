/*
 * Drives the in-game HUD from scene load to the end screen. Awake resets the overlays and applies
 * the saved sound and music settings, and Start runs a coroutine that sets up the skill button,
 * drops the player in, shows the stage banner and then calls GameManager.GameStart. During play,
 * other code pushes values in through public methods: hearts, floor HP, score, combo, progress,
 * damage numbers, coins and screen effects. Losing the last heart either opens a timed one-more
 * offer or goes to GameOverUI, which computes a random coin multiplier and swaps the main panel
 * for the score panel behind a black fade. GameClear plays a timed ending and then reaches the
 * same GameOverUI, whose isGameOver check makes it run only once per game.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIGameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at the most recently awakened instance and is usable by
    /// other scripts once that Awake has run.
    /// </summary>
    public static UIGameManager Instance;

    // Shield 쿨타임 이미지
    [SerializeField]
    public Image shieldCooltimeImage;

    [SerializeField]
    Transform heartPivotTrans;
    [SerializeField]
    Transform heartTargetTrans;
    [SerializeField]
    GameObject heartSrc;

    [SerializeField]
    private CustomButton shieldCustomButton;
    /// <summary>
    /// While true, the touchblockObj overlay is active; TouchBlockOn and TouchBlockOff are the only
    /// writers.
    /// </summary>
    public bool isTouchBlock { get; private set; }
    [SerializeField]
    GameObject touchblockObj;

    [SerializeField]
    CustomButton attackSlideCustomButton;
    [SerializeField]
    public CustomButton jumpSlideCustomButton;
    [SerializeField]
    public CustomButton shieldSlideCustomButton;

    [SerializeField]
    private Color criticalSkillColor;
    [SerializeField]
    private Sprite criticalSkillSliderSprite;
    [SerializeField]
    private Sprite criticalSkillSprite;

    [SerializeField]
    private Color onePunchSkillColor;
    [SerializeField]
    private Sprite onePunchSkillSliderSprite;
    [SerializeField]
    private Sprite onePunchSkillSprite;

    [SerializeField]
    private Color giganTicSkillColor;
    [SerializeField]
    private Sprite giganTicSkillSliderSprite;
    [SerializeField]
    private Sprite giganTicSkillSprite;

    [SerializeField]
    private Color magicSpellSkillColor;
    [SerializeField]
    private Sprite magicSpellSkillSliderSprite;
    [SerializeField]
    private Sprite magicSpellSkillSprite;


    [SerializeField]
    Image gameProgressTopImage;
    [SerializeField]
    Image bloodScreenImage;
    [SerializeField]
    Image whiteScreenImage;
    [SerializeField]
    Image blackScreenImage;

    Canvas myCanvas;

    #region MAIN
    [Header("main")]
    [SerializeField]
    GameObject mainObj;
    [SerializeField]
    GameObject pausePopupObj;
    [SerializeField]
    Transform coinUITrans;
    [SerializeField]
    Transform diamondUITrans;
    [SerializeField]
    RectTransform leftMoveBtnTrans;
    [SerializeField]
    RectTransform rightMoveBtnTrans;
    [SerializeField]
    GameObject getCoinMsgObjSrc;
    /// <summary>
    /// Index i of hearts pairs with index i of blanks in SetHeart: a filled heart for each point of
    /// characterHp, and the blank in that slot otherwise.
    /// </summary>
    [SerializeField]
    GameObject[] hearts;
    [SerializeField]
    GameObject[] blanks;
    [SerializeField]
    Sprite attackOriginalSprite;
    [SerializeField]
    Sprite skillSprite;
    /// <summary>
    /// KillIconRefresh activates one icon per completed block of ten building levels, counting from
    /// the start of this array.
    /// </summary>
    [SerializeField]
    GameObject[] bossKillIconObj;

    [SerializeField]
    Transform floorHpBarTrans;
    [SerializeField]
    Image floorHpTopImage;
    [SerializeField]
    Text floorHpText;
    [SerializeField]
    GameObject floorHpObj;

    [SerializeField]
    Text scoreText;

    [SerializeField]
    CanvasGroup stageNameCanvasGroup;
    [SerializeField]
    RectTransform stageNameTrans;
    [SerializeField]
    RectTransform gameStartTextTrans;

    [SerializeField]
    Text waveTextText; // 第5波
    [SerializeField]
    Text stageNameText;

    public GetItemDirection getItemDirectionManager;
    [SerializeField]
    RectTransform bossMessageTrans;
    [SerializeField]
    RectTransform bossMessageShadowTrans;

    [SerializeField]
    ParticleSystem particle;
    #endregion MAIN

    #region progressAnimCurve
    [Header("progressAnimCurve")]
    [SerializeField]
    AnimationCurve myCurve;
    /// <summary>
    /// Handle of the running progress animation, kept so that SetGameProgress can stop it before
    /// starting a new one.
    /// </summary>
    Coroutine progress = null;
    [SerializeField]
    RectTransform waveArrowRectTransform;
    [SerializeField]
    Text waveNumText;
    #endregion progressAnimCurve

    /// <summary>
    /// Sum of every GetCoin amount in this scene; GameOverUI shows it and bases the reward offer on
    /// it.
    /// </summary>
    int getCoinTotal;
    public bool hitSpastic;
    #region ScoreUI
    [Header("ScoreUI")]
    [SerializeField]
    GameObject scoreObj;
    [SerializeField]
    Text endScoreText;
    [SerializeField]
    Text getCoinTotalText;
    [SerializeField]
    Text getCoinADSRatioText;
    [SerializeField]
    Text getCoinADSRatioText2;
    [SerializeField]
    Text getCoinADSValueText;

    [SerializeField]
    GameObject getAdsCoinBtnObj;
    [SerializeField]
    GameObject getAdsCoinBtnObjNoAds;
    [SerializeField]
    GameObject gotAdsCoinBtnObj;

    [SerializeField]
    GameObject getCoinDouble; // 자연광고
    [SerializeField]
    GameObject getCoinNotDouble; // 구매2배

    /// <summary>
    /// Overwritten with 2, 3 or 4 when GameOverUI runs; the 1 only holds until then.
    /// </summary>
    int getCoinRatio = 1;
    /// <summary>
    /// Extra coins on top of getCoinTotal, set in GameOverUI and paid out by ShowADSuccess.
    /// </summary>
    int getCoinAdsValue;
    #endregion ScoreUI

    [SerializeField]
    EventSystem eventSystem;

    #region damageText
    [Header("damage Text")]
    [SerializeField]
    GameObject damageTextSrc;
    [SerializeField]
    GameObject damageBonusTextSrc;
    [SerializeField]
    GameObject damageCriticalTextSrc;
    [SerializeField]
    Transform damagePosTrans;
    #endregion damageText

    /// <summary>
    /// Guards SideMoveOn and SideMoveOff so that each only acts when the side buttons are in the
    /// opposite state.
    /// </summary>
    bool isSideOn = false;

    #region Combo
    [SerializeField]
    CanvasGroup comboCanvas;
    [SerializeField]
    Text comboText;
    [SerializeField]
    Transform comboTrans;
    [SerializeField]
    Color[] gradientLeftColor;
    [SerializeField]
    Color[] gradientRightColor;
    [SerializeField]
    Color[] outlineColor;
    [SerializeField]
    TextMeshProUGUI comboTextPro;

    /// <summary>
    /// Last combo shown. SetCombo only animates when the value changes, and a combo of 0 resets it
    /// so the next count animates again.
    /// </summary>
    int prevCombo = 0;
    #endregion Combo

    #region PopupSetting
    [SerializeField]
    GameObject soundOn;
    [SerializeField]
    GameObject soundOff;
    [SerializeField]
    GameObject musicOn;
    [SerializeField]
    GameObject musicOff;
    [SerializeField]
    GameObject CreditObj;
    #endregion PopupSetting

    #region GameClear
    [Header("GameClear")]
    [SerializeField]
    CanvasGroup mainCanvasGroup;
    [SerializeField]
    CanvasGroup gameclearCanvasGroup;
    [SerializeField]
    GameObject fireworksParticleObj;
    [SerializeField]
    RectTransform creditTrans;
    [SerializeField]
    Sprite clearCharSprite;
    [SerializeField]
    Image otlImage;
    [SerializeField]
    Text gameoverText;
    [SerializeField]
    GameObject skipBtn;
    /// <summary>
    /// Makes the one-more offer available once per scene load, because ShowOneMore sets it and
    /// nothing in this class clears it.
    /// </summary>
    bool isWatchedOnemore = false;
    [SerializeField]
    GameObject onemorePopup;
    [SerializeField]
    CanvasGroup onemorePopupCanvasGroup;
    [SerializeField]
    Image onemoreTimeLimitImage;
    [SerializeField]
    CanvasGroup noThanksGroup;
    #endregion GameClear

    string facebookURL = string.Empty;

    public Camera uiCamera;

    /// <summary>
    /// Hearts left. HitCharacter lowers it, SetHpFour raises it, and OneMoreYesCoroutine sets it
    /// back to 1.
    /// </summary>
    int characterHp = 3;

    /// <summary>
    /// Last HP drawn by FloorHp; -1 means nothing is cached, so the next call always redraws.
    /// </summary>
    BigInteger prevHp = -1;

    private void Awake()
    {
        Instance = this;

        shieldCooltimeImage.gameObject.SetActive(false);

        whiteScreenImage.gameObject.SetActive(false);

        bloodScreenImage.gameObject.SetActive(false);

        myCanvas = GetComponentInChildren<Canvas>();

        // The time scale is reset here because the one-more popup and the side-move step leave it
        // at 0.
        Time.timeScale = 1.0f;

        SetSkillFillAmount(0.0f);

        // Starts with every heart shown and every blank hidden; Start then sets characterHp to 3
        // and redraws through SetHeart.
        foreach (var item in hearts)
        {
            item.SetActive(true);
        }

        foreach (var item in blanks)
        {
            item.SetActive(false);
        }        

        blackScreenImage.gameObject.SetActive(false);

        mainObj.SetActive(true);

        scoreObj.SetActive(false);

        // Applying the saved flags through SoundOn/SoundOff and MusicOn/MusicOff also sets the
        // toggle icons and starts or stops the audio.
        if (PlayerInfo.Instance.myData.isSoundOn)
        {
            SoundOn();
        }

        else
        {
            SoundOff();
        }

        if (PlayerInfo.Instance.myData.isMusicOn)
        {
            MusicOn();

            // Stage 5 gets its own track at volume 0.2, and every other stage gets a shared track
            // at 0.1. MusicOn repeats this choice when the music cannot simply be unpaused.
            if (PlayerInfo.Instance.selectStageNum == 5)
            {
                BGMManager.Instance.CrossFadeBGM("Hollywood_Traffic_Jam", 1.0f);

                BGMManager.Instance.masterVolume = 0.2f;

            }
            else
            {
                BGMManager.Instance.CrossFadeBGM("horror_01_loop", 1.0f);

                BGMManager.Instance.masterVolume = 0.1f;
            }


        }
        else
        {
            MusicOff();
        }

        // For stage -1, input stays blocked from here on, because GameStartCoroutine skips
        // TouchBlockOff for that stage as well.
        if (PlayerInfo.Instance.selectStageNum == -1)
        {
            TouchBlockOn();
        }
    }

    void Start()
    {
        FloorSetActive(false);

        SetScore(0);

        StartCoroutine(GameStartCoroutine());
        // Input stays blocked during the drop-in intro until GameStartCoroutine lifts it, which is
        // 1.3 s after the stage banner.
        TouchBlockOn();

        characterHp = 3;
        SetHeart();
    }

    /// <summary>
    /// Adds a heart only when the pet bonus is nonzero. Each call adds one heart, but SetHeart can
    /// only show as many hearts as the hearts array holds.
    /// </summary>
    public void SetHpFour()
    {
        if (PlayerController.Instance.petBonusHeart != 0)
        {
            characterHp++;
            particle.Play();
            SetHeart();
        }
    }

    public void KillIconRefresh()
    {
        int t_buildingLevel = BuildingManager.Instance.BUILDINGLEVEL;

        // Integer division picks how many icons to show; for example, building level 27 gives 27 /
        // 10 = 2, so icons 0 and 1 are active and the rest hidden.
        int iconType = t_buildingLevel / 10;

        for (int i = 0; i < bossKillIconObj.Length; i++)
            bossKillIconObj[i].SetActive(i < iconType);
    }

    public void GameRestart()
    {
        // LoadingOn is passed the reload as a callback, so the scene change happens only when
        // FrontUI invokes it.
        FrontUI.Instance.LoadingOn(ReLoadGameScene);
    }

    void ReLoadGameScene()
    {
        // Loads by build index 2, not by name like GoMainAction.
        SceneManager.LoadScene(2);
    }

    /// <summary>
    /// 게임 시작 시, 스킬 버튼 설정
    /// </summary>
    IEnumerator GameStartCoroutine()
    {
        // Only the slide art of the attack button changes per skill; for any skill not listed, the
        // button keeps its existing sprites.
        var skill = PlayerController.Instance.myWeapon.weaponData.baseData.weaponSkill;

        switch (skill)
        {
            case ESkill.CRITICAL_BUFF:
                attackSlideCustomButton.SetSlideBarSprite(criticalSkillSliderSprite);
                attackSlideCustomButton.SetSlideSprite(criticalSkillSprite);
                break;

            case ESkill.ONEPUNCHMAN:
                attackSlideCustomButton.SetSlideBarSprite(onePunchSkillSliderSprite);
                attackSlideCustomButton.SetSlideSprite(onePunchSkillSprite);
                break;

            case ESkill.GIGANTIC:
                attackSlideCustomButton.SetSlideBarSprite(giganTicSkillSliderSprite);
                attackSlideCustomButton.SetSlideSprite(giganTicSkillSprite);
                break;

            case ESkill.SPELL_FLAME:
                attackSlideCustomButton.SetSlideBarSprite(magicSpellSkillSliderSprite);
                attackSlideCustomButton.SetSlideSprite(magicSpellSkillSprite);
                break;
        }

        // Waits one physics step before pausing the camera and hiding the loading screen.
        yield return new WaitForFixedUpdate();

        CameraFollow.Instance.isPause = true;

        yield return new WaitForSeconds(0.3f);

        FrontUI.Instance.LoadingOff();

        // Places the player at height 17 as a falling, non-kinematic body moving down at 20, so it
        // lands at the start of play under a velocity limit of 30.
        PlayerController.Instance.transform.position = new Vector3(0f, 17f, 0f);
        PlayerController.Instance.character.collider2D.isTrigger = false;
        PlayerController.Instance.character.limitVelocity = 30f;
        PlayerController.Instance.character.InAir();
        PlayerController.Instance.character.rigidbody2D.isKinematic = false;
        PlayerController.Instance.character.rigidbody2D.velocity = Vector3.down * 20f;

        StageMessage();

        yield return new WaitForSeconds(1.3f);

        // Stage -1 keeps the block that Awake and Start put on.
        if (PlayerInfo.Instance.selectStageNum != -1)
        {
            TouchBlockOff();
        }

        CameraFollow.Instance.isPause = false;
        GameManager.Instance.GameStart();

        // 리마리치해주기위해! (게임 플레이 횟수. 게임 시작버튼 누르고 무조건 1더해줌.(게임만 시작하고 안하거나, 게임을 한 후에))
        PlayerInfo.Instance.myData.gamePlayCount++;
    }

    public void StageMessage()
    {
        stageNameTrans.gameObject.SetActive(true);

        // Rounds the building level down to a multiple of ten and adds 1; for example, level 27
        // gives 20 + 1 = 21.
        waveTextText.text = $" 第{BuildingManager.Instance.BUILDINGLEVEL / 10 * 10 + 1}波";

        string stageName = string.Empty;

        // Each block of ten levels has one fixed name. Level 60 and above matches no case, which
        // leaves the name empty.
        switch (BuildingManager.Instance.BUILDINGLEVEL / 10)
        {
            case 0:
                stageName = "绿色树林";
                break;

            case 1:
                stageName = "海洋水族";
                break;

            case 2:
                stageName = "蓝天";
                break;

            case 3:
                stageName = "黄色沙漠";
                break;

            case 4:
                stageName = "棕色工厂";
                break;

            case 5:
                stageName = "地狱";
                break;
        }



        stageNameText.text = stageName;
        // Both banners start 300 above their anchors. The stage name drops to -750 over 0.9 s and
        // then fades out over 0.7 s, after which its object is turned off.
        stageNameTrans.anchoredPosition3D = new Vector3(0f, 300f, 0f);
        gameStartTextTrans.anchoredPosition3D = new Vector3(0f, 300f, 0f);
        stageNameTrans.DOAnchorPosY(-750f, 0.9f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            stageNameCanvasGroup.DOFade(0f, 0.7f).OnComplete(() =>
            {
                stageNameCanvasGroup.gameObject.SetActive(false);
            });
        });
    }

    public void GoMainUI()
    {
        FrontUI.Instance.LoadingOn(GoMainAction);
    }

    void GoMainAction()
    {
        Debug.Log("====> UIGameManager.GoMainAction");
        SceneManager.LoadScene("MainUI");
    }

    public void GamePause()
    {
        // GameManager.GamePause returns whether the game is now paused, so this one method both
        // opens and closes the pause popup.
        if (GameManager.Instance.GamePause())
        {
            pausePopupObj.SetActive(true);
            // When pausing, it calls a static method on an Android Java class; the using block
            // disposes of the class handle afterwards.
            using (AndroidJavaClass kdTool = new AndroidJavaClass("com.kdivs.KdTool"))
                kdTool.CallStatic("showKds", new object[] { "native", 7 });
        }
        else
        {
            pausePopupObj.SetActive(false);
        }
    }

    public void BlackScreenOn()
    {
        if (!blackScreenImage.gameObject.activeSelf)
        {
            blackScreenImage.gameObject.SetActive(true);
        }

        // Restarts from transparent each time and reaches opaque black after 0.6 s; BlackScreenOff
        // runs the reverse and then turns the image off.
        blackScreenImage.color = new Color(0f, 0f, 0f, 0f);
        blackScreenImage.DOColor(Color.black, 0.6f);
    }

    public void BlackScreenOff()
    {
        blackScreenImage.DOColor(new Color(0f, 0f, 0f, 0f), 0.6f).OnComplete(() =>
        {
            blackScreenImage.gameObject.SetActive(false);
        });
    }

    public void Attack()
    {
        PlayerController.Instance.Attack();
    }

    public void Jump()
    {
        PlayerController.Instance.Jump();
    }

    public void JumpReady()
    {
        PlayerController.Instance.JumpReady();
    }

    public void ShieldOn()
    {
        PlayerController.Instance.Shield();
    }

    public void ShieldOff()
    {
        PlayerController.Instance.ShieldOff();
    }

    public void SkillOn()
    {
        PlayerController.Instance.Skill();
    }

    /// <summary>
    /// Blocks the shield button and shows the cooldown overlay, which ShieldCoolTime drains and
    /// hides.
    /// </summary>
    public void ShieldCoolTimeOn()
    {
        shieldCustomButton.isButtonBlock = true;
        StopCoroutine(ShieldCoolTime());
        StartCoroutine(ShieldCoolTime());

        shieldCooltimeImage.gameObject.SetActive(true);
    }

    IEnumerator ShieldCoolTime()
    {
        var wait = new WaitForEndOfFrame();

        while (true)
        {
            // Fill shows the time left: a cooldown ratio of 0.25 gives 0.75 fill. The loop polls
            // once per frame until the ratio reaches 1 and then unblocks the button.
            shieldCooltimeImage.fillAmount = 1.0f - PlayerController.Instance.SHIELDCOOLTIMERATIO;

            if (PlayerController.Instance.SHIELDCOOLTIMERATIO >= 1.0f) break;

            yield return wait;
        }

        shieldCooltimeImage.gameObject.SetActive(false);

        shieldCustomButton.isButtonBlock = false;
    }

    /// <summary>
    /// A full gauge (ratio 1 or more) enables the attack button's slide action; anything lower
    /// disables it, and the fill is updated either way.
    /// </summary>
    public void SetSkillFillAmount(float ratio)
    {
        if (ratio >= 1.0f)
        {
            attackSlideCustomButton.SlideOn();
        }
        else
        {
            attackSlideCustomButton.SlideOff();
        }

        attackSlideCustomButton.SlideFillAmount(ratio);
    }

    public void SetJumpSkillFillAmount(float ratio)
    {
        jumpSlideCustomButton.SlideFillAmount(ratio);
    }

    /// <summary>
    /// The null checks let these run even when no blocking overlay is assigned; the flag still
    /// changes.
    /// </summary>
    public void TouchBlockOn()
    {
        isTouchBlock = true;

        if (touchblockObj != null) touchblockObj.SetActive(true);
    }

    public void TouchBlockOff()
    {
        isTouchBlock = false;

        if (touchblockObj != null) touchblockObj.SetActive(false);
    }

    public void SetGameProgress(float ratio)
    {
        // Values are clamped to 0–1, and any animation still running is stopped, so the new one
        // starts from whatever fill is showing now.
        ratio = Mathf.Clamp01(ratio);

        if (progress != null) StopCoroutine(progress);
        progress = StartCoroutine(GameProgressCoroutine(ratio));

    }

    IEnumerator GameProgressCoroutine(float target)
    {
        // The animation lasts 0.15 s of scaled time. The curve shapes the easing, and the loop
        // ends once the curve's output reaches 1.
        float time = 0f;
        float reqTime = 0.15f;
        float startRatio = gameProgressTopImage.fillAmount;
        float targetRatio = target;

        // The arrow's travel is 0.9132851 times the canvas width; on a 1080-wide canvas, that is
        // about 986, so a fill of 0.5 puts the arrow near x = 493.
        float maxWidth = 0.9132851f * myCanvas.transform.GetComponent<RectTransform>().sizeDelta.x;

        while (true)
        {
            time = time + Time.deltaTime;

            float ratio = time / reqTime;
            ratio = myCurve.Evaluate(ratio);

            float nowRatio = Mathf.Lerp(startRatio, targetRatio, ratio);

            gameProgressTopImage.fillAmount = nowRatio;

            float nowVal = maxWidth * nowRatio;

            waveArrowRectTransform.anchoredPosition3D = new Vector3(nowVal, 0.0f, 0.0f);

            if (ratio >= 1.0f) break;

            yield return null;
        }
    }

    /// <summary>
    /// Two banners enter from opposite sides (-1300 and 1300) to the centre in 0.25 s, squash and
    /// stretch in three 0.1 s steps, hold for 0.9 s, and then leave past the opposite edge and turn
    /// off.
    /// </summary>
    public void BossMessage()
    {
        if (!bossMessageTrans.gameObject.activeSelf) bossMessageTrans.gameObject.SetActive(true);
        if (!bossMessageShadowTrans.gameObject.activeSelf) bossMessageShadowTrans.gameObject.SetActive(true);

        bossMessageShadowTrans.anchoredPosition = new Vector3(-1300f, -550f);
        bossMessageShadowTrans.DOAnchorPosX(0f, 0.25f).OnComplete(() =>
        {
            bossMessageShadowTrans.DOScale(new Vector3(0.95f, 1.08f), 0.1f).OnComplete(() =>
            {
                bossMessageShadowTrans.DOScale(new Vector3(1.03f, 0.95f), 0.1f).OnComplete(() =>
                {
                    bossMessageShadowTrans.DOScale(new Vector3(1.0f, 1.0f), 0.1f).OnComplete(() =>
                    {
                        bossMessageShadowTrans.DOAnchorPosX(1300f, 0.25f).SetDelay(0.9f).OnComplete(() =>
                        {
                            bossMessageShadowTrans.gameObject.SetActive(false);
                        });
                    });
                });
            });
        });

        bossMessageTrans.anchoredPosition = new Vector3(1300f, -550f);
        bossMessageTrans.DOAnchorPosX(0f, 0.25f).OnComplete(() =>
        {
            bossMessageTrans.DOScale(new Vector3(0.95f, 1.08f), 0.1f).OnComplete(() =>
            {
                bossMessageTrans.DOScale(new Vector3(1.03f, 0.95f), 0.1f).OnComplete(() =>
                {
                    bossMessageTrans.DOScale(new Vector3(1.0f, 1.0f), 0.1f).OnComplete(() =>
                    {
                        bossMessageTrans.DOAnchorPosX(-1300f, 0.25f).SetDelay(0.9f).OnComplete(() =>
                        {
                            bossMessageTrans.gameObject.SetActive(false);
                        });
                    });
                });
            });
        });
    }

    public void SetWaveNum(int num)
    {
        waveNumText.text = $"第{num}波";
    }

    /// <summary>
    /// Only coins count toward getCoinTotal; GetDiamond spawns the same popup under the diamond
    /// counter but adds to no total.
    /// </summary>
    public void GetCoin(int coin)
    {
        getCoinTotal += coin;
        if (getCoinMsgObjSrc)
        {
            // A new popup is created as a child of the coin counter on every call, and CoinText is
            // given the amount.
            GameObject t_img = Instantiate(getCoinMsgObjSrc, coinUITrans);
            var coinText = t_img.GetComponent<CoinText>();
            coinText.SetCoin(coin);
        }
    }

    public void GetDiamond(int diamond)
    {
        if (getCoinMsgObjSrc)
        {
            GameObject t_img = Instantiate(getCoinMsgObjSrc, diamondUITrans);
            var diamondText = t_img.GetComponent<CoinText>();
            diamondText.SetCoin(diamond);
        }
    }

    public void HitCharacter()
    {
        // Each hit costs one heart and triggers the hit sound and heart redraw; game-over handling
        // runs only on the hit that brings HP to exactly 0.
        characterHp--;

        AudioManager.Instance.PlaySFX("player_hit");

        SetHeart();

        // 게임오버 시
        if (characterHp == 0)
        {
            // 10단마다 살핌
            if (BuildingManager.Instance.BUILDINGLEVEL % 10 == 0)
            {
                if (!ShowOneMore())
                    GameOverUI();
            }
            else
            {
                GameOverUI();
            }
        }

        // hitSpastic stays true for 0.15 s after the latest hit. The pending reset is cancelled
        // and rescheduled, so hits in quick succession extend the window.
        hitSpastic = true;

        if (IsInvoking("SpasticRemove")) CancelInvoke("SpasticRemove");

        Invoke("SpasticRemove", 0.15f);
    }

    void SpasticRemove()
    {
        hitSpastic = false;
    }

    public void GameOverUI()
    {
        // The guard lets GameClearCoroutine, GameClearSkip, the one-more timeout and HitCharacter
        // all call this without showing the end screen twice.
        if (GameManager.Instance.isGameOver) return; // 중복실행 방지

        // The time scale is put back to 1 because the one-more popup leaves it at 0, and the
        // end-screen timings use scaled waits.
        Time.timeScale = 1f;

        GameManager.Instance.isGameOver = true;

        PlayerInfo.Instance.SaveData();

        TouchBlockOn();


        endScoreText.text = scoreText.text;
        getCoinTotalText.text = "+" + getCoinTotal.ToString("N0");

        // The event system stays off until GameOverUICoroutine turns it back on after the fades.
        eventSystem.enabled = false;

        // Random.Range on floats gives a value from 0 to 100. At or below 65 the multiplier is 2,
        // at or below 90 it is 3, and above that it is 4, which gives roughly 65/25/10 odds.
        float ratio = Random.Range(0f, 100f);

        // 65% 2배, 25% 3배, 10% 4배
        if (ratio <= 65f)
        {
            getCoinRatio = 2;
        }
        else if (ratio <= 90f)
        {
            getCoinRatio = 3;
        }
        else
        {
            getCoinRatio = 4;
        }

        // The offer is only the extra amount: 150 coins earned at x3 gives 3 × 150 − 150 = 300.
        getCoinAdsValue = (getCoinRatio * getCoinTotal) - getCoinTotal; // 계산

        getCoinADSRatioText.text = "x" + getCoinRatio;
        getCoinADSRatioText2.text = "x" + getCoinRatio;

        getCoinADSValueText.text = "+" + getCoinAdsValue.ToString("N0");

        StartCoroutine(GameOverUICoroutine());


        if (PlayerInfo.Instance.myData.isRemoveADS)
        {
            getAdsCoinBtnObjNoAds.SetActive(false);
            getAdsCoinBtnObj.SetActive(false);
        }
        else
        {
            getAdsCoinBtnObj.SetActive(false);
            getAdsCoinBtnObjNoAds.SetActive(false);
        }

        // The isDoubleCoin flag picks which of the two coin banners is shown.
        if (PlayerInfo.Instance.myData.isDoubleCoin)
        {
            Debug.Log("====> UIGameManager.GameOverUI");
            getCoinDouble.SetActive(false);
            getCoinNotDouble.SetActive(true);
        }
        else
        {
            getCoinDouble.SetActive(true);
            getCoinNotDouble.SetActive(false);
        }

        // Reports the final score to the social platform's leaderboard each time the end screen
        // opens.
        SocialPlatformManager.Instance.ScoreReport(GameManager.Instance.SCORE);
    }

    IEnumerator GameOverUICoroutine()
    {
        // Timeline: the black fade starts at 0.4 s, the main panel is swapped for the score panel
        // at 1.1 s under full black, and input comes back at 1.7 s once the fade-out has finished.
        yield return new WaitForSeconds(0.4f);
        BlackScreenOn();

        yield return new WaitForSeconds(0.7f);
        mainObj.SetActive(false);
        scoreObj.SetActive(true);

        BlackScreenOff();

        yield return new WaitForSeconds(0.6f);
        eventSystem.enabled = true;
        TouchBlockOff();

        mainObj.SetActive(false);
        scoreObj.SetActive(true);

        Debug.Log("====> 这里是原来插屏的使用位置  ADManager.Instance.ShowInterstitialAd();");
    }

    /// <summary>
    /// This only writes a log line; it does not show an ad or grant coins.
    /// </summary>
    public void ShowADSGetCoin()
    {
        Debug.Log("====> 这里是播放视频广告 获取金币的地方 if (PlayerInfo.Instance.myData.isRemoveADS){this.ShowADSuccess();}  else{ADManager.Instance.ShowRewardedVideo(new UnityAction(this.ShowADSuccess));}");
    }

    /// <summary>
    /// Hides both offer buttons, shows the collected one, pays getCoinAdsValue into PlayerInfo and
    /// plays the coin collection effect.
    /// </summary>
    void ShowADSuccess()
    {
        Debug.Log("====> getcoin这里是某一个视频广告播放完成，获取金币的地方");
        getAdsCoinBtnObj.SetActive(false);
        getAdsCoinBtnObjNoAds.SetActive(false);
        gotAdsCoinBtnObj.SetActive(true);
        PlayerInfo.Instance.AddCoin(getCoinAdsValue);
        getItemDirectionManager.GetCoin();
    }

    void SetHeart()
    {
        for (int i = 0; i < hearts.Length; i++)
        {
            if (i < characterHp)
            {
                hearts[i].gameObject.SetActive(true);
                // A blank is only changed when its index is below blanks.Length - 1, so the last
                // element of blanks is never changed here.
                if (blanks.Length - 1 > i)
                    blanks[i].gameObject.SetActive(false);
            }
            else
            {
                hearts[i].gameObject.SetActive(false);
                if (blanks.Length - 1 > i)
                    blanks[i].gameObject.SetActive(true);
            }
        }
    }

    public void SetScore(int score)
    {
        scoreText.text = score.ToString("N0");
    }

    public void FloorHp(BigInteger hp, BigInteger maxHp)
    {
        // Repeated calls with unchanged HP skip the text update and the bar bump.
        if (prevHp == hp) return;

        floorHpText.text = $"{hp.ToStringN0()}/{maxHp.ToStringN0()}";

        // The ratio is worked out in whole percent before the float division: 450/1000 gives 45000
        // / 1000 = 45, so 0.45. Any fraction is cut off, so 999/1000 shows 0.99.
        float ratio = ((hp * 100) / maxHp).IntValue() / 100f;

        floorHpTopImage.fillAmount = ratio;

        // The bar jumps to 1.07 scale and tweens back to 1 over 0.2 s as a hit bump.
        floorHpBarTrans.localScale = Vector3.one * 1.07f;
        floorHpBarTrans.DOScale(1f, 0.2f);

        prevHp = hp;

        // A floor at 0 HP clears the cache to -1, so the next floor's first value is always drawn.
        if (hp == 0) prevHp = -1;
        else prevHp = hp;
    }

    public void FloorSetActive(bool active)
    {
        floorHpObj.SetActive(active);
    }

    /// <summary>
    /// All three damage styles share GenerateDamageUI and differ only in the prefab used.
    /// </summary>
    public void DamageUI(Vector3 worldPos, BigInteger damage)
    {
        GenerateDamageUI(damageTextSrc, worldPos, damage);
    }

    public void BonusDamageUI(Vector3 worldPos, BigInteger damage)
    {
        GenerateDamageUI(damageBonusTextSrc, worldPos, damage);
    }

    public void CriticalDamageUI(Vector3 worldPos, BigInteger damage)
    {
        GenerateDamageUI(damageCriticalTextSrc, worldPos, damage);
    }

    void GenerateDamageUI(GameObject src, Vector3 worldPos, BigInteger damage)
    {
        GameObject damageTextObj = GameObject.Instantiate(src, damagePosTrans);
        var t_damageText = damageTextObj.GetComponent<DamageText>();
        t_damageText.SetDamage(damage);

        RectTransform damageTextTrans = damageTextObj.transform as RectTransform;

        Vector2 canvasSize = myCanvas.transform.GetComponent<RectTransform>().sizeDelta;

        // Each number gets a random horizontal offset of up to ±0.3 world units so that stacked
        // hits do not overlap exactly.
        worldPos += new Vector3(Random.Range(-0.3f, 0.3f), 0f, 0f);

        Vector3 viewportPosition = Camera.main.WorldToViewportPoint(worldPos);
        // The viewport position is scaled by the canvas size; for example, viewport (0.5, 0.25) on
        // a 1080×1920 canvas gives (540, 480), relative to damagePosTrans.
        damageTextTrans.anchoredPosition3D = new Vector3(canvasSize.x * viewportPosition.x, canvasSize.y * viewportPosition.y, 0f);
    }

    public void HitBloodScreen()
    {
        bloodScreenImage.gameObject.SetActive(true);
        // Killing the running tween lets a new hit restart the red overlay at 0.3 alpha.
        // SetUpdate(true) lets it fade during a time-scale-0 pause.
        bloodScreenImage.DOKill();
        bloodScreenImage.color = new Color(1f, 0f, 0f, 0.3f);
        bloodScreenImage.DOColor(new Color(1f, 0f, 0f, 0f), 0.25f).SetDelay(0.1f).SetUpdate(true).OnComplete(() =>
        {
            bloodScreenImage.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Starts fully white and fades to clear over duration after delay. The fade ignores the time
    /// scale, and any earlier flash is killed first.
    /// </summary>
    public void FlashScreen(float duration, float delay = 0f)
    {
        whiteScreenImage.gameObject.SetActive(true);
        whiteScreenImage.DOKill();
        whiteScreenImage.color = Color.white;
        whiteScreenImage.DOColor(new Color(1f, 1f, 1f, 0f), duration).SetUpdate(true).SetDelay(delay).OnComplete(() =>
        {
            whiteScreenImage.gameObject.SetActive(false);
        });
    }

    public void SideMoveOn()
    {
        if (isSideOn) return;
        isSideOn = true;

        // Gameplay freezes while the side buttons are offered. Both slides use SetUpdate(true) so
        // they still move at time scale 0.
        Time.timeScale = 0f;

        CanMoveMessage();

        // The left button comes in from x -400 to 192, and the right one from 400 to -192;
        // SideMoveOff sends them back.
        leftMoveBtnTrans.anchoredPosition3D = new Vector3(-400f, 540f, 0f);
        leftMoveBtnTrans.DOAnchorPosX(192, 0.7f).SetUpdate(true).SetEase(Ease.OutQuint);

        rightMoveBtnTrans.anchoredPosition3D = new Vector3(400f, 540f, 0f);
        rightMoveBtnTrans.DOAnchorPosX(-192, 0.7f).SetUpdate(true).SetEase(Ease.OutQuint);
    }

    public void SideMoveOff()
    {
        if (!isSideOn) return;
        isSideOn = false;

        leftMoveBtnTrans.DOAnchorPosX(-400, 0.7f).SetUpdate(true).SetEase(Ease.OutQuint);

        rightMoveBtnTrans.DOAnchorPosX(400, 0.7f).SetUpdate(true).SetEase(Ease.OutQuint);

        // The player is moved to the opposite side of its current anchor; any other anchor value
        // causes no move.
        if (PlayerController.Instance.myPosAnchor == EFloorAnchor.Left)
        {
            PlayerController.Instance.MoveRight();
        }
        else if (PlayerController.Instance.myPosAnchor == EFloorAnchor.Right)
        {
            PlayerController.Instance.MoveLeft();
        }
    }

    void CanMoveMessage()
    {
    }

    IEnumerator CanMoveMessageCoroutine()
    {
        yield return new WaitForSecondsRealtime(0.8f);
    }

    public void SetCombo(int combo)
    {
        if (combo == 0)
        {
            prevCombo = combo;
            return;
        }

        if (prevCombo != combo)
        {
            comboTextPro.text = $"{combo} Combo";

            // The running scale and fade tweens are killed so that each new count restarts the pop
            // and the 0.6 s hold before fading.
            comboTrans.DOKill();
            comboCanvas.DOKill();

            comboCanvas.alpha = 1f;
            comboTrans.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            comboTrans.DOScale(1f, 0.2f).SetEase(Ease.OutBack);
            comboCanvas.DOFade(0f, 0.4f).SetDelay(0.6f);

            prevCombo = combo;

            // Combo 0–50 maps to 0–1 (25 gives 0.5), and higher combos are clamped at 1, so from
            // 50 upward the colors stay the same.
            float ratio = Mathf.InverseLerp(0, 50, combo);

            // The same ratio is passed to myColor.LerpArray with each color array, and the results
            // set the text's bottom gradient and outline color.
            Color leftColor = myColor.LerpArray(ratio, gradientLeftColor);
            Color rightColor = myColor.LerpArray(ratio, gradientRightColor);
            Color outColor = myColor.LerpArray(ratio, outlineColor);

            comboTextPro.colorGradientPreset.bottomLeft = leftColor;
            comboTextPro.colorGradientPreset.bottomRight = rightColor;
            comboTextPro.fontMaterial.SetColor("_OutlineColor", outColor);
        }
    }

    public void SoundOn()
    {
        PlayerInfo.Instance.SoundOn();

        // SoundOn hides soundOn and shows soundOff, and SoundOff does the opposite, so only one of
        // the pair is visible.
        if (soundOn)
        {
            soundOn.SetActive(false);
        }

        if (soundOff)
        {
            soundOff.SetActive(true);
        }

        AudioManager.Instance.SFXStart();

        // soundFirst skips the click on the first SoundOn call, which is the one Awake makes when
        // sound is saved as on.
        if (!soundFirst) AudioManager.PlayButtonClick();
        else soundFirst = false;
    }

    bool soundFirst = true;

    public void SoundOff()
    {
        PlayerInfo.Instance.SoundOff();

        if (soundOn)
        {
            soundOn.SetActive(true);
        }

        if (soundOff)
        {
            soundOff.SetActive(false);
        }

        AudioManager.Instance.SFXStop();
    }

    public void MusicOn()
    {
        PlayerInfo.Instance.MusicOn();

        if (musicOn)
        {
            musicOn.SetActive(false);
        }

        if (musicOff)
        {
            musicOff.SetActive(true);
        }

        // If UnPauseBGM returns true, the paused track simply resumes; otherwise, the stage track
        // is started as in Awake.
        if (BGMManager.Instance.UnPauseBGM())
        {
        }
        else
        {
            if (PlayerInfo.Instance.selectStageNum == 5)
            {
                BGMManager.Instance.CrossFadeBGM("Hollywood_Traffic_Jam", 1.0f);

                BGMManager.Instance.masterVolume = 0.2f;

            }
            else
            {
                BGMManager.Instance.masterVolume = 0.1f;

                BGMManager.Instance.CrossFadeBGM("horror_01_loop", 1.0f);
            }
        }
    }

    public void MusicOff()
    {
        PlayerInfo.Instance.MusicOff();

        if (musicOn)
        {
            musicOn.SetActive(true);
        }

        if (musicOff)
        {
            musicOff.SetActive(false);
        }

        BGMManager.Instance.PauseBGM();
    }

    public void SocialLeaderBoard()
    {
        SocialPlatformManager.Instance.ShowLeaderBoard();
        AudioManager.PlayButtonClick();
    }

    public void SocialAchievement()
    {
        SocialPlatformManager.Instance.ShowAchievements();
        AudioManager.PlayButtonClick();
    }

    public void Credit()
    {
        CreditObj.SetActive(true);
        AudioManager.PlayButtonClick();
    }

    public void CreditOff()
    {
        CreditObj.SetActive(false);
        AudioManager.PlayButtonClick();
    }

    public void OpenURLFacebook()
    {
        var facebookURL = PlayerInfo.Instance.facebookURL;

        // When PlayerInfo has no URL set, a fixed address is opened instead.
        if (facebookURL.Equals(string.Empty))
        {
            Application.OpenURL(@"https://www.facebook.com/examplestudio");
            Debug.Log("안들어옴");
        }
        else
        {
            Application.OpenURL(facebookURL);
            Debug.Log("들어옴");
        }
    }

    public void OpenURLYouTube()
    {
        Application.OpenURL(@"https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
    }

    /// <summary>
    /// The ending runs in two parallel parts: GameClearCoroutine handles the panel fades and
    /// timing, and the credits scroll here from y -1000 to 1550 at a constant speed over 20 s.
    /// </summary>
    public void GameClear()
    {
        BGMManager.Instance.CrossFadeBGM("clear", 0.4f);

        PlayerInfo.Instance.SaveData();

        TouchBlockOn();

        StartCoroutine(GameClearCoroutine());

        creditTrans.anchoredPosition3D = new Vector3(0f, -1000f, 0f);
        creditTrans.DOAnchorPosY(1550f, 20f).SetEase(Ease.Linear);

        gameoverText.text = "GAME CLEAR";
        otlImage.sprite = clearCharSprite;
        otlImage.SetNativeSize();

        PlayerController.Instance.character.CharacterDance();

        // The skip button is offered only to players who have cleared the game before;
        // GameClearCoroutine sets that flag at the end.
        if (PlayerInfo.Instance.myData.gameClear)
        {
            skipBtn.SetActive(true);
        }
        else
        {
            skipBtn.SetActive(false);
        }
    }

    IEnumerator GameClearCoroutine()
    {
        mainCanvasGroup.DOFade(0f, 0.4f).OnComplete(() =>
        {
            mainCanvasGroup.gameObject.SetActive(false);
        });

        gameclearCanvasGroup.gameObject.SetActive(true);
        gameclearCanvasGroup.alpha = 0f;
        gameclearCanvasGroup.DOFade(1f, 0.4f);

        fireworksParticleObj.SetActive(true);

        //2021 11 20엔딩 단축
        if (PlayerInfo.Instance.selectStageNum == 5)
        {
            yield return new WaitForSeconds(16f);
        }
        else
        {
            yield return new WaitForSeconds(22f);
        }

        fireworksParticleObj.SetActive(false);

        gameclearCanvasGroup.DOFade(0f, 0.4f).OnComplete(() =>
        {
            gameclearCanvasGroup.gameObject.SetActive(false);
        });

        // The clear flag is set only when the ending plays to its end; GameClearSkip does not set
        // it.
        PlayerInfo.Instance.myData.gameClear = true;

        skipBtn.SetActive(false);

        GameOverUI();
    }

    /// <summary>
    /// The ending coroutine is not stopped here, so it still calls GameOverUI later; the isGameOver
    /// check makes that call return at once.
    /// </summary>
    public void GameClearSkip()
    {
        fireworksParticleObj.SetActive(false);

        gameclearCanvasGroup.DOFade(0f, 0.4f).OnComplete(() =>
        {
            gameclearCanvasGroup.gameObject.SetActive(false);
        });

        skipBtn.SetActive(false);

        GameOverUI();
    }

    #region oneMorePopup


    public bool ShowOneMore()
    {
        if (!isWatchedOnemore)
        {
            // The popup is started by name so that OneMoreNoThanks and OneMoreYes can stop it with
            // StopCoroutine(string), which only stops coroutines that were started by name.
            StartCoroutine("ShowOnemorePopup");
            isWatchedOnemore = true; // 같은 라운드에서 또 이룰경우 팝업 x
            return true;
        }
        return false;
    }

    IEnumerator ShowOnemorePopup()
    {
        TouchBlockOn();

        // Gameplay is frozen for the whole offer, so every wait and tween inside uses real time.
        Time.timeScale = 0f;

        float elapsedTime = 0f;

        // The countdown lasts 4 s of real time and starts after the 0.7 s and 0.4 s lead-in waits.
        // The timer image drains from 1 to 0, and the decline button fades in once 1.5 s have
        // passed.
        float maxTime = 4f;

        yield return new WaitForSecondsRealtime(0.7f);

        onemorePopup.SetActive(true);
        onemorePopupCanvasGroup.alpha = 0f;
        onemorePopupCanvasGroup.DOFade(1f, 0.4f).SetUpdate(true);

        noThanksGroup.gameObject.SetActive(false);
        bool showNoThanks = false;

        yield return new WaitForSecondsRealtime(0.4f);

        while (true)
        {
            elapsedTime += Time.unscaledDeltaTime;
            float elapsedRatio = Mathf.Clamp01(elapsedTime / maxTime);

            onemoreTimeLimitImage.fillAmount = 1f - elapsedRatio;

            if (elapsedTime >= 1.5f)
            {
                if (!showNoThanks)
                {
                    noThanksGroup.gameObject.SetActive(true);
                    noThanksGroup.alpha = 0f;
                    noThanksGroup.DOFade(1f, 0.4f).SetUpdate(true);
                    showNoThanks = true;
                }
            }

            // When time runs out, the popup closes and the game ends without a revive.
            if (elapsedTime >= maxTime)
            {
                yield return new WaitForSecondsRealtime(0.1f);

                onemorePopup.SetActive(false);
                GameOverUI();

                yield break;
            }

            yield return null;
        }
    }

    public void OneMoreNoThanks()
    {
        StopCoroutine("ShowOnemorePopup");

        onemorePopup.SetActive(false);
        GameOverUI();
    }

    public void OneMoreYes()
    {
        StopCoroutine("ShowOnemorePopup");

        // No ad is shown; the log line is written and the revive is granted at once.
        Debug.Log("====> 这里是视频广告，再来一次的地方 ADManager.Instance.ShowRewardedVideo(new UnityAction(this.OneMoreAdSuccess)); ");
        OneMoreAdSuccess();
    }

    void OneMoreAdSuccess()
    {
        onemorePopup.SetActive(false);
        StartCoroutine(OneMoreYesCoroutine());
    }

    IEnumerator OneMoreYesCoroutine()
    {
        Time.timeScale = 0f;

        // The revive restores one heart and keeps the game frozen for 1 s of real time before play
        // and input resume.
        characterHp = 1;
        SetHeart();

        // The first spawned building is removed and its first floor's HP is saved. SpawnBoss is
        // called, and the building then at index 0 gets that HP on its first floor, so the boss
        // does not regain its full HP.
        if (BuildingManager.Instance.spawnBuildingList.Count > 0)
        {
            Building t_fb = BuildingManager.Instance.spawnBuildingList[0];
            BigInteger t_floorHp = t_fb.floorList[0].nowHp;
            BigInteger t_floorHpMax = t_fb.floorList[0].maxHp;

            Destroy(t_fb.gameObject);
            BuildingManager.Instance.spawnBuildingList.Remove(t_fb);

            BuildingManager.Instance.selectStageInfo.SpawnBoss();

            Building t_sb = BuildingManager.Instance.spawnBuildingList[0];

            t_sb.floorList[0].SetHp(t_floorHp, t_floorHpMax);
        }

        yield return new WaitForSecondsRealtime(1f);

        Time.timeScale = 1f;

        TouchBlockOff();
    }
    #endregion oneMorePopup

    /// <summary>
    /// The heart is placed from the point's viewport position under uiCamera, scaled by the canvas
    /// size, and then sent to heartTargetTrans over 0.7. It does nothing when no heart prefab is
    /// set.
    /// </summary>
    public void HeartGenerate(Vector3 pos)
    {
        if (heartSrc)
        {
            Vector3 viewportPosition = uiCamera.WorldToViewportPoint(pos);
            RectTransform CanvasRect = myCanvas.transform as RectTransform;
            Vector2 proportionalPosition = new Vector2(CanvasRect.sizeDelta.x * viewportPosition.x, CanvasRect.sizeDelta.y * viewportPosition.y);

            GameObject heartObj = Instantiate(heartSrc, heartPivotTrans);
            HeartMove heartMove = heartObj.GetComponent<HeartMove>();

            RectTransform t_rect = heartMove.transform as RectTransform;
            t_rect.anchoredPosition = proportionalPosition;

            heartMove.SetTarget(heartTargetTrans, 0.7f);
        }
    }
}
