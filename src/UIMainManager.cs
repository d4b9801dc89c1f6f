/*
 * Runs the main menu screen: a five-page horizontal scroll (weapon, costume, main, pet and shop,
 * going by the titles in ScrollMoveIndex), its bottom tab buttons, the saved tutorial steps, the
 * sound and music toggles, a diamond payout for weapons above level 30, and the move into the game
 * scene. LateUpdate feeds the first touch through TouchDown, TouchDrag and TouchUp, which share
 * clickTime, movePos and moveDistance. On release the content either slides to a neighbour through
 * ScrollMoveIndex and ScrollMoveNum, or snaps to the nearest page through ScrollReset and
 * ScrollMoveCenter. Awake publishes Instance and applies saved settings. Start lays the pages out
 * one frame later.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
using DG.Tweening;

public class UIMainManager : MonoBehaviour {
    public UnityEngine.EventSystems.EventSystem eventSystem;
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one other code reaches.
    /// </summary>
    public static UIMainManager Instance;
    /// <summary>
    /// Invoked by Update when Escape is pressed; nothing happens while it is null.
    /// </summary>
    public Action backButtonAction;

    /// <summary>
    /// Deletes every key stored through ObscuredPrefs.
    /// </summary>
    public void Reset() {
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DeleteAll();
    }

    public void AddCoin() {
        PlayerInfo.Instance.AddCoin(112854);
    }

    public void AddDiamond()
    {
        PlayerInfo.Instance.AddDiamond(2678);
    }

    public RectTransform myCanvasRect;

    /// <summary>
    /// Parent whose position is tweened or dragged to bring one page of scrollListTrans to the
    /// centre.
    /// </summary>
    [SerializeField]
    private RectTransform scrollTrans;  // 이동할 컨텐츠 object
    /// <summary>
    /// Pages in left-to-right order; StartNextFrame places them so the middle index sits at x = 0.
    /// </summary>
    [SerializeField]
    private RectTransform[] scrollListTrans; // 이동할 Object 리스트
    [SerializeField]
    private Image downMoveBarImage;
    [SerializeField]
    private RectTransform downMoveBar;
    [SerializeField]
    private Color[] downButtonColors;

    [SerializeField]
    private GameStartPopup gameStartPopupObj;
    [SerializeField]
    private Animator mainCharAnim;
    [SerializeField]
    private RectTransform logoTrans;
    [SerializeField]
    private RectTransform gameStartBtnTrans;
    [SerializeField]
    private RectTransform youtubeBtnTrans;
    [SerializeField]
    private RectTransform facebookBtnTrans;

    /// <summary>
    /// Parallel to inactiveDownButtons by index: for each tab, exactly one of the pair is active,
    /// the active one for the selected page.
    /// </summary>
    [SerializeField]
    private GameObject[] activeDownButtons;
    [SerializeField]
    private GameObject[] inactiveDownButtons;

    [SerializeField]
    private GameObject settingPopupObj;
    [SerializeField]
    private GameObject tutorialObjs;
    [SerializeField]
    private GameObject tutorial2GoShop;
    /// <summary>
    /// Hidden during the go-to-shop tutorial step and shown again when the gacha step completes.
    /// </summary>
    [SerializeField]
    private GameObject[] tutoDisableShopObj;
    [SerializeField]
    private GameObject tutorial2GaCha;
    [SerializeField]
    private GameObject tutorial2GoInven;
    [SerializeField]
    private GameObject tutorial2Upgrade;
    [SerializeField]
    private Text topSceneName;

    [SerializeField]
    private GameObject weaponLimitRewardPopupObj;
    [SerializeField]
    private GameObject weaponLimitRewardButtonObj;
    [SerializeField]
    private Text weaopnLimitRewardDiaText;
    /// <summary>
    /// Summed in Awake from weapons above level 30 and paid out in WeaponLimitRewardRecive.
    /// </summary>
    private int rewardDia;

    public UI_Store ui_store;

    [SerializeField]
    private GetItemDirection getItemDirection;

    /// <summary>
    /// Advances the saved tutorial from the shop step to the gacha step and saves before switching
    /// the overlays. The chain runs GoShop, then Gacha, then GoInventory, then Upgrade, with one
    /// flag cleared and the next set at each stage.
    /// </summary>
    public void TutorialGoShopComplete()
    {
        for(int i = 0; i < tutoDisableShopObj.Length; i++)
        {
            tutoDisableShopObj[i].SetActive(false);
        }

        PlayerInfo.Instance.myData.isShowSecondTutorialsGoShop = false;
        PlayerInfo.Instance.myData.isShowSecondTutorialsGacha = true;
        PlayerInfo.Instance.SaveData();

        tutorial2GoShop.SetActive(false);
        tutorial2GaCha.SetActive(true);
    }

    /// <summary>
    /// Clears the gacha flag and sets the inventory flag. It only hides the gacha overlay; the
    /// inventory overlay appears later through TutorialGoInvenStart or the next StartNextFrame.
    /// </summary>
    public void TutorialGaChaComplete()
    {
        PlayerInfo.Instance.myData.isShowSecondTutorialsGacha = false;
        PlayerInfo.Instance.myData.isShowSecondTutorialsGoInventory = true;
        PlayerInfo.Instance.SaveData();

        for (int i = 0; i < tutoDisableShopObj.Length; i++)
        {
            tutoDisableShopObj[i].SetActive(true);
        }

        tutorial2GaCha.SetActive(false);
    }

    /// <summary>
    /// Only shows the overlay; the saved flags are left unchanged.
    /// </summary>
    public void TutorialGoInvenStart()
    {
        tutorial2GoInven.SetActive(true);
    }

    public void TutorialGoInventoryComplete()
    {
        PlayerInfo.Instance.myData.isShowSecondTutorialsGoInventory = false;
        PlayerInfo.Instance.myData.isShowSecondTutorialsUpgrade = true;
        PlayerInfo.Instance.SaveData();

        tutorial2GoInven.SetActive(false);
        tutorial2Upgrade.SetActive(true);
    }

    /// <summary>
    /// Final step: clears the last flag and reports tutorial_end.
    /// </summary>
    public void TutorialUpgradeComplete()
    {
        PlayerInfo.Instance.myData.isShowSecondTutorialsUpgrade = false;
        PlayerInfo.Instance.SaveData();

        tutorial2Upgrade.SetActive(false);
        Startup.Instance.SendEvent("tutorial_end");
    }


    private Vector3 clickPos = Vector3.zero;
    private Vector3 movePos = Vector3.zero;

    /// <summary>
    /// Drag distance, in canvas units, that must build up before the content follows the finger.
    /// StartNextFrame scales it by canvas width / 1242, so a 621-wide canvas gives 15.
    /// </summary>
    private float scrollMoveMin = 30.0f;    // Anim 사용하지 않는 이동 [canvas size 비례]
    /// <summary>
    /// Minimum |moveDistance| for a quick flick to jump a page; scaled the same way, 60 becomes 30
    /// on a 621-wide canvas.
    /// </summary>
    private float scrollMoveDist = 60.0f;   // [canvas size 비례]
    /// <summary>
    /// Seconds from touch start within which a release counts as a flick rather than a drag to be
    /// snapped.
    /// </summary>
    private float scrollAutoTouchTime = 0.3f;   // 스크롤 nums anim start 

    /// <summary>
    /// Signed sum of horizontal drag deltas since the touch began. Positive means the finger moved
    /// right.
    /// </summary>
    private float moveDistance = 0.0f;
    [SerializeField]
    private AnimationCurve scrollAnimCurve;
    [SerializeField]
    private GameObject rateUsPopup;

    private float sizeX;

    [SerializeField]
    private GameObject howToGetObj;

    /// <summary>
    /// Sound is applied before music so that SoundOn runs its first call here; with soundFirst
    /// still true, that call plays no click.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        Time.timeScale = 1.0f;

        topSceneName.font = LanguageManager.instance.getLanguageFont();
        topSceneName.text = LanguageManager.instance.translate("main");
        BGMManager.Instance.masterVolume = 0.2f;
        if (PlayerInfo.Instance.myData.isSoundOn)
        {
            SoundOn();
        } else
        {
            SoundOff();
        }

        if (PlayerInfo.Instance.myData.isMusicOn)
        {
            BGMManager.Instance.PlayBGM("promotion_001");
            MusicOn();
        } else
        {
            MusicOff();
        }

        StartCoroutine(WaitForHowToGet());

        bool isAllWeaponLimitReward = false;

        // Checks the first 16 EWeapon values. Each level above 30 pays by class: C 5, B 10, A 20,
        // S 100. For example, an S weapon at level 33 adds 3 × 100 = 300. Any weapon above 30 sets
        // the flag, even one whose class matches no case.
        for (int i = 0; i < 16; i++)
        {
            MyWeaponData myWeaponData = InventoryManager.Instance.GetWeaponData((EWeapon)i);

            if(myWeaponData.Level > 30)
            {
                isAllWeaponLimitReward = true;
                switch (myWeaponData.baseData.weaponClass)
                {
                    case EObjectClass.C:
                        rewardDia += (myWeaponData.Level - 30) * 5;
                        break;
                    case EObjectClass.B:
                        rewardDia += (myWeaponData.Level - 30) * 10;
                        break;
                    case EObjectClass.A:
                        rewardDia += (myWeaponData.Level - 30) * 20;
                        break;
                    case EObjectClass.S:
                        rewardDia += (myWeaponData.Level - 30) * 100;
                        break;
                }
            }
        }

        if(isAllWeaponLimitReward == true)
        {
            weaopnLimitRewardDiaText.text = rewardDia.ToString("N0") + " " + LanguageManager.instance.translate("diamond");
            weaopnLimitRewardDiaText.font = LanguageManager.instance.getLanguageFont();
            weaponLimitRewardPopupObj.SetActive(true);
            weaponLimitRewardButtonObj.SetActive(false);

            // The claim button is hidden for 4 real-time seconds, so a timeScale change does not
            // stretch the wait.
            StartCoroutine(WeaponLimitRewardButtonActiveCoroutine());
        } else
        {
            weaponLimitRewardPopupObj.SetActive(false);
        }
    }

    private IEnumerator WeaponLimitRewardButtonActiveCoroutine()
    {
        yield return new WaitForSecondsRealtime(4.0f);
        weaponLimitRewardButtonObj.SetActive(true);
    }
    /// <summary>
    /// Caps every weapon back to level 30 and saves the inventory before granting the diamonds
    /// summed in Awake, then closes the popup.
    /// </summary>
    public void WeaponLimitRewardRecive()
    {
        for (int i = 0; i < 16; i++)
        {
            MyWeaponData myWeaponData = InventoryManager.Instance.GetWeaponData((EWeapon)i);
            if (myWeaponData.Level > 30)
            {
                myWeaponData.Level = 30;
            }
        }
        InventoryManager.Instance.SaveData();

        PlayerInfo.Instance.AddDiamond(rewardDia, true, 1.6f, 0.6f);
        getItemDirection.GetDiamond();

        weaponLimitRewardPopupObj.SetActive(false);
    }

    /// <summary>
    /// Polls once per frame until PlayerInfo reports howToGet, then shows its panel.
    /// </summary>
    IEnumerator WaitForHowToGet() {
        yield return new WaitUntil (
            () => { return PlayerInfo.Instance.howToGet == true;}
        );

        howToGetObj.SetActive(true);
    }

    /// <summary>
    /// Waits one frame before reading the canvas size, then lays out the pages, scales the drag
    /// thresholds, restores whichever tutorial overlays the saved flags call for, and finally runs
    /// the delayed loading, ad and rate-us steps.
    /// </summary>
    private IEnumerator StartNextFrame() {
        yield return null;

        sizeX = myCanvasRect.sizeDelta.x;

        // 고정 radio 사이 거리
        float width = myCanvasRect.sizeDelta.x * 1.3333f;
        for (int i = 0; i < scrollListTrans.Length; i++) {
            // With 5 pages, num runs from -2 to 2, so index 2 lands at x = 0, matching the initial
            // selectScrollNum of 2. On a 1242-wide canvas the spacing is about 1656.
            int num = -(scrollListTrans.Length / 2) + i;
            scrollListTrans[i].anchoredPosition3D = new Vector3(width * num, 0, 0);
        }
        ScrollUIDisable();

        scrollMoveDist *= sizeX / 1242;
        scrollMoveMin *= sizeX / 1242;

        if(PlayerInfo.Instance.myData.isShowTutorials == true)
        {
            tutorialObjs.SetActive(false);
        } else
        {
            tutorialObjs.SetActive(true);
            Startup.Instance.SendEvent("tutorial_start");
        }

        if (PlayerInfo.Instance.myData.isShowSecondTutorialsGoShop == true)
        {
            tutorial2GoShop.SetActive(true);
            for(int i = 0; i < tutoDisableShopObj.Length; i++)
            {
                tutoDisableShopObj[i].SetActive(false);
            }
        }
        else
        {
            tutorial2GoShop.SetActive(false);
        }

        if(PlayerInfo.Instance.myData.isShowSecondTutorialsGacha == true)
        {
            for (int i = 0; i < tutoDisableShopObj.Length; i++)
            {
                tutoDisableShopObj[i].SetActive(true);
            }

            // The gacha step happens on the shop page, so the scroll jumps there first.
            ScrollMoveIndex(4);

            tutorial2GaCha.SetActive(true);
        }
        else
        {
            tutorial2GaCha.SetActive(false);
        }

        if(PlayerInfo.Instance.myData.isShowSecondTutorialsGoInventory == true)
        {
            tutorial2GoInven.SetActive(true);
        }
        else
        {
            tutorial2GoInven.SetActive(false);
        }

        // Two half-second waits: the first before removing the loading screens, the second before
        // queuing ads.
        yield return new WaitForSeconds(0.5f);
        FrontUI.Instance.GameStartLoadingOff();
        FrontUI.Instance.LoadingOff();

        yield return new WaitForSeconds(0.5f);
        if(PlayerInfo.Instance.myData.isRemoveADS == false)
        {
            Percent.CrossPromotion.addShowAdsToQueue();
        }

        Percent.CrossPromotion.showPrivacyWindow(true);

        // Shown once, after at least 5 plays; the flag is saved before the popup opens, so it is
        // not shown again.
        if(PlayerInfo.Instance.myData.watchedRateUs == false && PlayerInfo.Instance.myData.gamePlayCount >= 5)
        {
            PlayerInfo.Instance.myData.watchedRateUs = true;
            PlayerInfo.Instance.SaveData();

            rateUsPopup.SetActive(true);
        }
    }

    private void Start()
    {

        StartCoroutine(StartNextFrame());
    }

    private void Update() {
        if(Input.GetKeyDown(KeyCode.Escape) && backButtonAction != null)
        {
            backButtonAction();
        }
    }
    
    /// <summary>
    /// The order Down, Drag, Up matters: Down clears the shared drag state that the other two read.
    /// A given frame's touch phase matches at most one of them.
    /// </summary>
    void LateUpdate()
    {
        TouchDown();
        TouchDrag();
        TouchUp();
    }

    public void AddWeapon()
    {
        InventoryManager.Instance.AddNewWeapon(EWeapon.SPEAR_01, 2);
        InventoryManager.Instance.AddNewWeapon(EWeapon.AXE_01, 2);
        InventoryManager.Instance.AddNewWeapon(EWeapon.SWORD_01, 3);

        UI_Inventory.Instance.weaponSlotManager.Refresh();
    }
    #region touch
    public bool fastDragBlock = false;

    private void TouchDrag() {
        if (touchBlockBool) return;

        if (Input.touchCount < 1)
            return;
        
        
        // The first Moved frame only records movePos, because TouchDown zeroed it. Deltas are
        // measured frame to frame from then on.
        if (Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            Debug.Log("touch Moved");
            if (movePos == Vector3.zero) {
                movePos = ScreenPosToCanvasPos(Input.GetTouch(0).position);
                return;
            }
            Vector3 newPos = ScreenPosToCanvasPos(Input.GetTouch(0).position) - movePos;
            moveDistance += newPos.x;

            movePos = ScreenPosToCanvasPos(Input.GetTouch(0).position);
            
            // Below scrollMoveMin the content stays put while distance keeps building. Past it, a
            // rightward drag on page 0 or a leftward drag on page 4 is ignored.
            if (Mathf.Abs(moveDistance) > scrollMoveMin) {
                if (selectScrollNum == 0) {
                    if (moveDistance > 0) {
                        return;
                    }
                } else if (selectScrollNum == 4) {
                    if (moveDistance < 0) {
                        return;
                    }
                }
                
                scrollTrans.anchoredPosition3D += new Vector3(newPos.x, 0, 0);
                // On the first real drag after pages were hidden, both neighbours are shown. The
                // EventSystem is turned off and the blocker shown so that buttons under the finger
                // do not fire; TouchUp undoes both.
                if (isAllDisable == true) {
                    int prevIndex = Mathf.Clamp(selectScrollNum - 1, 0, scrollListTrans.Length - 1);
                    int nextIndex = Mathf.Clamp(selectScrollNum + 1, 0, scrollListTrans.Length - 1);

                    scrollListTrans[prevIndex].gameObject.SetActive(true);
                    scrollListTrans[nextIndex].gameObject.SetActive(true);

                    isAllDisable = false;

                    eventSystem.enabled = false;
                    OnlyTouchBlockOn();
                }

            }
        }
    }
    #endregion
    
    [SerializeField]
    private GameObject touchBlockObj;
    /// <summary>
    /// When true, all three touch handlers return at once; set by TouchBlockOn or
    /// OnlyScrollBlockOn.
    /// </summary>
    [SerializeField]
    public bool touchBlockBool = false;

#region touch
    /// <summary>
    /// True after ScrollUIDisable hides the other pages. TouchDrag reactivates the neighbours once
    /// and clears it.
    /// </summary>
    private bool isAllDisable = true;
    private int selectScrollNum = 2;
    private void TouchDown() {
        if (touchBlockBool) return;
        if (Input.touchCount < 1)
            return;
        if (Input.GetTouch(0).phase == TouchPhase.Began)
        {
            clickPos = ScreenPosToCanvasPos(Input.GetTouch(0).position);
            clickTime = Time.time;
            movePos = Vector3.zero;
            moveDistance = 0;
            // Stopping by name matches the string-based StartCoroutine calls used for these two,
            // so a new touch halts any snap in progress.
            StopCoroutine("ScrollMoveCenter");
            StopCoroutine("ScrollMoveNum");
            Debug.Log("touch start");
        }
    }
    private void TouchUp() {
        if (touchBlockBool) return;
        if (Input.touchCount < 1)
            return;
        if (Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            OnlyTouchBlockOff();
            eventSystem.enabled = true;
            // A release within 0.3 s that has gone farther than scrollMoveDist moves one page: a
            // positive distance goes to the previous index, a negative one to the next. For
            // example, on page 2 with -80 against a threshold of 60, the target is page 3. Any
            // other release snaps to the nearest page.
            if (Time.time - clickTime < scrollAutoTouchTime) {
                // Drag time이 적을 시 Anim 진행
                if (Mathf.Abs(moveDistance) > scrollMoveDist) {
                    int moveValue;
                    GameObject moveObj;
                    if (moveDistance > 0) {
                        moveValue = Mathf.Clamp(selectScrollNum - 1, 0, scrollListTrans.Length - 1);
                        moveObj = scrollListTrans[moveValue].gameObject;
                    } else {
                        moveValue = Mathf.Clamp(selectScrollNum + 1, 0, scrollListTrans.Length - 1);
                        moveObj = scrollListTrans[moveValue].gameObject;
                    }
                    
                    ScrollMoveIndex(moveValue);
                    moveObj.SetActive(true);
                    clickPos = Vector3.zero;
                    movePos = Vector3.zero;
                    moveDistance = 0;
                    // Clears the flag that ScrollMoveIndex just set, since this release is the one
                    // it was guarding.
                    dontReset = false;
                } else {
                    ScrollReset();
                }
            } else {
                ScrollReset();

            }
            clickTime = 0;
        }
    }
#endregion

    /// <summary>
    /// Skips once when dontReset is set, so a page change triggered by a tab button is not
    /// overridden by the snap from that same touch's release.
    /// </summary>
    private void ScrollReset() {
        if (dontReset) {
            dontReset = false;
            return;
        }
        StopCoroutine("ScrollMoveNum");
        StopCoroutine("ScrollMoveCenter");
        // The coroutine runs up to its first yield at once, so it reads moveDistance before the
        // lines below zero it.
        StartCoroutine("ScrollMoveCenter");
        clickPos = Vector3.zero;
        movePos = Vector3.zero;
        moveDistance = 0;
    }

    private float clickTime;
    private bool dontReset;

    /// <summary>
    /// Picks the page whose world position is nearest the origin and slides the content so that
    /// page sits there. It also updates selectScrollNum and the tab buttons.
    /// </summary>
    private IEnumerator ScrollMoveCenter() {

        bool isLeft = false;
        isLeft = (moveDistance < 0) ? true : false;

        float minLength = float.PositiveInfinity;
        RectTransform targetObj = null;

        int num = Mathf.Clamp(selectScrollNum + (!isLeft ? -1 : 1), 0, scrollListTrans.Length-1);
        for (int i = 0; i < scrollListTrans.Length; i++) {
            Vector3 calPos = scrollListTrans[i].position;

            if(num == i)
            {
                // Before comparing, the neighbour in the drag direction has its x shifted 2 world
                // units, left for a leftward drag and right otherwise, which tips close calls
                // toward that neighbour.
                calPos.x += isLeft ? -2.0f : 2.0f;
            }

            float cal = calPos.magnitude;
            if (cal < minLength) {
                minLength = cal;
                targetObj = scrollListTrans[i];
                selectScrollNum = i;
            }
        }

        
        for (int i = 0; i < activeDownButtons.Length; i++)
        {
            if (i == selectScrollNum)
            {
                activeDownButtons[i].SetActive(true);
                inactiveDownButtons[i].SetActive(false);
            }
            else
            {
                activeDownButtons[i].SetActive(false);
                inactiveDownButtons[i].SetActive(true);
            }
        }
        AudioManager.PlayButtonClick();

        float totalTime = 0;
        float duration = 0.4f;
        
        Vector3 newPos = -targetObj.position;

        Vector3 targetPos = scrollTrans.position + newPos;
        Vector3 startPos = scrollTrans.position;
        // The loop ends only once scrollAnimCurve returns at least 1, so the curve must reach 1 at
        // or after t = 1.
        while (true) {
            totalTime += Time.deltaTime;
            float t = totalTime / duration;
            t = scrollAnimCurve.Evaluate(t);

            scrollTrans.position = Vector3.Lerp(startPos, targetPos, t);

            if(t >= 1.0f) {
                break;
            }
            yield return null;
        }
        ScrollUIDisable();
        dontReset = false;
    }

    /// <summary>
    /// Selects a page from a tab button, a flick or a tutorial. It sets the title and music,
    /// updates the tabs and starts ScrollMoveNum toward goIndex. Every page is activated so the
    /// slide shows content; ScrollMoveNum hides the others afterwards.
    /// </summary>
    public void ScrollMoveIndex(int index) {
        Debug.Log("====> UIMainManager.ScrollMoveIndex");
        using (AndroidJavaClass kdTool = new AndroidJavaClass("com.selrobex.KdTool"))
            kdTool.CallStatic("showKds", new object[] { "native", 1 });

        AudioManager.PlayButtonClick();

        // Pages 0 and 4 re-run even when already selected; any other repeated index stops here,
        // after the click sound has played.
        if (selectScrollNum == index && index != 0 && index != 4) {
            return;
        }

        // An index outside 0 to 4 leaves the title empty.
        string settingScene = string.Empty;
        
        switch (index)
        {
            case 0:
                settingScene = LanguageManager.instance.translate("weapon");
                break;
            case 1:
                settingScene = LanguageManager.instance.translate("costume");
                break;
            case 2:
                settingScene = LanguageManager.instance.translate("main");
                break;
            case 3:
                settingScene = LanguageManager.instance.translate("pet");
                break;
            case 4:
                settingScene = LanguageManager.instance.translate("shop");
                break;
        }

        topSceneName.font = LanguageManager.instance.getLanguageFont();
        topSceneName.text = settingScene;

        if (PlayerInfo.Instance.myData.isMusicOn)
        {
            if(index == 2)
            {
                BGMManager.Instance.CrossFadeBGM("promotion_001", 0.8f);
            } else
            {
                BGMManager.Instance.CrossFadeBGM("rpg_16_loop", 0.8f);
            }
        }
        goIndex = index;
        selectScrollNum = goIndex;

        for (int i = 0; i < activeDownButtons.Length; i++)
        {
            if (i == index) {
                activeDownButtons[i].SetActive(true);
                inactiveDownButtons[i].SetActive(false);
            } else {
                activeDownButtons[i].SetActive(false);
                inactiveDownButtons[i].SetActive(true);
            }
        }
        clickPos = Vector3.zero;
        movePos = Vector3.zero;
        moveDistance = 0;

        StopCoroutine("ScrollMoveCenter");

        StopCoroutine("ScrollMoveNum");
        StartCoroutine("ScrollMoveNum");

        // Makes the ScrollReset from the releasing touch skip once.
        dontReset = true;

        foreach(RectTransform rectTrans in scrollListTrans)
        {
            rectTrans.gameObject.SetActive(true);
        }
    }

    private int goIndex;

    /// <summary>
    /// Moves the content by minus the target page's current world position over 0.4 s, so that page
    /// ends at the world origin.
    /// </summary>
    private IEnumerator ScrollMoveNum() {
        float totalTime = 0;
        float duration = 0.4f;

        Vector3 newPos = scrollListTrans[goIndex].position;
        Vector3 targetPos = scrollTrans.position - newPos;
        Vector3 startPos = scrollTrans.position;
        while (true) {
            totalTime += Time.deltaTime;
            float t = totalTime / duration;
            t = scrollAnimCurve.Evaluate(t);

            scrollTrans.position = Vector3.Lerp(startPos, targetPos, t);

            if (t >= 1.0f) {
                break;
            }
            yield return null;
        }
        ScrollUIDisable();
    }

    /// <summary>
    /// Hides every page except the selected one and marks them as hidden for TouchDrag.
    /// </summary>
    private void ScrollUIDisable() {
        isAllDisable = true; 
        for (int i = 0; i < scrollListTrans.Length; i++) {
            if (selectScrollNum != i) {
                scrollListTrans[i].gameObject.SetActive(false);
            }
        }
    }

    private void MoveCheck() {
        if (clickPos == Vector3.zero) return;
        Vector3 newPos = movePos - clickPos;
    }

    /// <summary>
    /// Converts via viewport fractions to canvas units; for example, the screen midpoint on a
    /// 1242-wide canvas gives x = 621. z is dropped.
    /// </summary>
    private Vector3 ScreenPosToCanvasPos(Vector3 screenPos) {
        Vector3 canvasPos = Camera.main.ScreenToViewportPoint(screenPos);
            
        Vector2 sizeDelta = myCanvasRect.sizeDelta;

        return new Vector3(canvasPos.x * sizeDelta.x, canvasPos.y * sizeDelta.y);
    }

    public void GameStart()
    {
        Debug.Log("====> UIMainManager.GameStart");
        gameStartPopupObj.gameObject.SetActive(true);
        using (AndroidJavaClass kdTool = new AndroidJavaClass("com.selrobex.KdTool"))
            kdTool.CallStatic("showKds", new object[] { "native", 2 });
    }

    /// <summary>
    /// Blocks touches, then runs the exit animation before the scene change.
    /// </summary>
    public void GoGameScene() {
        Debug.Log("====> UIMainManager.GoGameScene");
        TouchBlockOn();
        StartCoroutine(GameStartCoroutine());
    }

    /// <summary>
    /// Tweens the logo and buttons off screen and closes the popup. After 0.5 s it plays the
    /// character's start animation, and 1 s later hands LoadGameScene to the loading screen as its
    /// callback.
    /// </summary>
    private IEnumerator GameStartCoroutine()
    {
        TouchBlockOn();
        AudioManager.PlayButtonClick();
        AudioManager.Instance.PlaySFX("ui_menu_move");
        logoTrans.DOAnchorPosY(500, 0.6f).SetEase(Ease.InBack);
        gameStartBtnTrans.DOAnchorPosX(1500, 0.6f).SetDelay(0.15f);
        youtubeBtnTrans.DOAnchorPosX(-1200, 0.4f);
        facebookBtnTrans.DOAnchorPosX(1200, 0.4f);

        gameStartPopupObj.Close();

        yield return new WaitForSeconds(0.15f);
        AudioManager.Instance.PlaySFX("ui_menu_move");
        yield return new WaitForSeconds(0.35f);
        mainCharAnim.Play("GameStart");

        yield return new WaitForSeconds(1.0f);
        FrontUI.Instance.LoadingOn(LoadGameScene, 0.5f);
    }

    private void LoadGameScene() {
        // Loads the scene at build index 2.
        SceneManager.LoadScene(2);
    }

    public void TouchBlockOn() {
        touchBlockBool = true;
        if (touchBlockObj) touchBlockObj.SetActive(true);
    }
    /// <summary>
    /// Also clears the drag state, so the next release does not act on movement recorded before the
    /// block.
    /// </summary>
    public void TouchBlockOff() {
        touchBlockBool = false;

        if (touchBlockObj) touchBlockObj.SetActive(false);

        clickPos = Vector3.zero;
        movePos = Vector3.zero;
        moveDistance = 0;
    }

    /// <summary>
    /// These variants change only the blocker object or only the scroll flag, unlike TouchBlockOn
    /// and TouchBlockOff, which change both.
    /// </summary>
    public void OnlyTouchBlockOn()
    {
        if (touchBlockObj) touchBlockObj.SetActive(true);
    }

    public void OnlyTouchBlockOff()
    {
        if (touchBlockObj) touchBlockObj.SetActive(false);
    }

    public void OnlyScrollBlockOn()
    {
        touchBlockBool = true;
    }

    public void OnlyScrollBlockOff()
    {
        touchBlockBool = false;
    }

    public void OnlyScrollBlockReset()
    {
        clickPos = Vector3.zero;
        movePos = Vector3.zero;
        moveDistance = 0;
    }

    [SerializeField]
    private GameObject messageSrc;

    /// <summary>
    /// Creates a copy of messageSrc under the canvas; the prefab must carry a Message component.
    /// </summary>
    public void CenterMessage(string message) {
        GameObject obj = GameObject.Instantiate(messageSrc, myCanvasRect);
        Message m = obj.GetComponent<Message>();
        m.SetText(message);
    }

    [SerializeField]
    private GameObject soundOn;
    [SerializeField]
    private GameObject soundOff;
    private bool soundFirst = true;

    /// <summary>
    /// soundOn and soundOff are the toggle buttons, each shown when its action is available.
    /// Turning sound on therefore shows soundOff.
    /// </summary>
    public void SoundOn() {
        PlayerInfo.Instance.SoundOn();

        if (soundOn) soundOn.SetActive(false);
        if (soundOff) soundOff.SetActive(true);

        AudioManager.Instance.SFXStart();

        if (!soundFirst)
            AudioManager.PlayButtonClick();
        else
            soundFirst = false;
    }

    public void SoundOff() {
        PlayerInfo.Instance.SoundOff();

        if (soundOn) soundOn.SetActive(true);
        if (soundOff) soundOff.SetActive(false);

        AudioManager.Instance.SFXStop();
    }

    [SerializeField]
    private GameObject musicOn;
    [SerializeField]
    private GameObject musicOff;

    public void MusicOn()
    {
        PlayerInfo.Instance.MusicOn();

        if (musicOn) musicOn.SetActive(false);
        if (musicOff) musicOff.SetActive(true);

        // bgm start
        if (!BGMManager.Instance.UnPauseBGM())
        {
            if(selectScrollNum == 2)
            {
                BGMManager.Instance.PlayBGM("promotion_001");
            } else
            {
                BGMManager.Instance.PlayBGM("rpg_16_loop");
            }
        }
        BGMManager.Instance.masterVolume = 0.2f;
    }

    public void MusicOff()
    {
        PlayerInfo.Instance.MusicOff();

        if (musicOn) musicOn.SetActive(true);
        if (musicOff) musicOff.SetActive(false);

        // bgm stop
        BGMManager.Instance.PauseBGM();
    }

    public void SettingOn()
    {
        settingPopupObj.SetActive(true);
    }

    public void OpenURLFaceBook()
    {
        string url = PlayerInfo.Instance.facebookURL;
        // Opens nothing when the configured URL is empty.
        if(!url.Equals(string.Empty))
        {
            Application.OpenURL(url);
        }
    }

    public void OpenURLYoutube()
    {
        Application.OpenURL(@"https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
    }

    public void OpenURLMoreGames()
    {
    }
}
