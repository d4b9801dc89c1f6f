/*
 * Drives the wave loop of a stacked-building game: it sets the starting wave from the selected
 * stage, shows the matching background and keeps a list of live buildings. Whenever RemoveBuilding
 * empties that list, it starts the next spawn coroutine, so spawning is chained through removals
 * rather than a timer. SpawnBuilding raises the wave on every fourth break, runs a scripted jump
 * to the next background after each boss wave, and picks a normal, special, bonus or boss spawn
 * from the wave's position within its ten. A stage number of -1 instead routes into a two-building
 * tutorial that freezes time until the matching TutorialNNProgress method is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BuildingManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake with no duplicate check, so each new instance overwrites it.
    /// </summary>
    public static BuildingManager Instance;

    [SerializeField]
    GameObject[] backGroundObjs;
    /// <summary>
    /// Index of the visible entry in backGroundObjs; it starts at the clamped stage number and only
    /// moves forward, in NextBackGround.
    /// </summary>
    int selectBackGroundNum;

    /// <summary>
    /// Vertical offset above the player at which tutorial buildings and bonus boxes are
    /// instantiated.
    /// </summary>
    const float spawnHeight = 16.0f;

    /// <summary>
    /// Buildings currently alive; AddBuilding skips duplicates, and emptying the list through
    /// RemoveBuilding triggers the next spawn.
    /// </summary>
    public List<Building> spawnBuildingList = new List<Building>();

    public StageInfo selectStageInfo { get; set; }

    /// <summary>
    /// Current wave. Stage n (zero-based) starts at n*10+1, e.g. stage 2 starts at wave 21;
    /// multiples of ten are boss waves.
    /// </summary>
    public int BUILDINGLEVEL { get; private set; }
    public int BuildingMaxLevel { get; set; }
    /// <summary>
    /// Counts regular breaks; every fourth one raises the wave and resets this counter to zero.
    /// </summary>
    int breakBuildingCount = 0;

    /// <summary>
    /// While true, SpawnBuilding waits at its start before choosing anything.
    /// </summary>
    public bool buildingSpawnPause = false;

    [SerializeField]
    GameObject tutorialBuildingSrc;
    /// <summary>
    /// Incremented on each SpawnTutorialBuilding run: 1 and 2 select the two tutorial passes, and 3
    /// ends the tutorial.
    /// </summary>
    int tutorialBuildingSpawnNum = 0;
    [SerializeField]
    GameObject tutorial01, tutorial02, tutorial03, tutorial04;

    [SerializeField]
    GameObject tutorialCompletePopup;

    /// <summary>
    /// Each is set once by its public TutorialNNProgress method; the tutorial coroutine waits on
    /// them while time is frozen.
    /// </summary>
    bool tutorial01Progress = false, tutorial02Progress = false, tutorial03Progress = false, tutorial04Progress = false;


    private void Awake()
    {
        Instance = this;
        // -1 means tutorial mode; any other value is a stage index that sets the starting wave and
        // may raise the saved best wave.
        if (PlayerInfo.Instance.selectStageNum != -1)
        {
            SetBuildingLevel((PlayerInfo.Instance.selectStageNum * 10) + 1);

            if (PlayerInfo.Instance.myData.myBestWave < BUILDINGLEVEL)
            {
                PlayerInfo.Instance.myData.myBestWave = BUILDINGLEVEL;
                PlayerInfo.Instance.SaveData();
            }
        }
        else
        {
            SetBuildingLevel(1);
        }

        // Every background is hidden first so only the one chosen below stays visible.
        foreach(var obj in backGroundObjs)
        {
            obj.SetActive(false);
        }
        // Clamping maps the tutorial value -1 to the first background.
        selectBackGroundNum = Mathf.Clamp(PlayerInfo.Instance.selectStageNum, 0, backGroundObjs.Length);
        backGroundObjs[selectBackGroundNum].SetActive(true);
    }

    /// <summary>
    /// True when the active background is the last entry, which SpawnBuilding treats as the final
    /// boss wave that ends the game.
    /// </summary>
    bool IsLast()
    {
        if(selectBackGroundNum + 1 == backGroundObjs.Length)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns false without any change when already at the last background; reaching the last one
    /// also crossfades the music if music is on.
    /// </summary>
    bool NextBackGround()
    {
        if(selectBackGroundNum + 1 >= backGroundObjs.Length)
        {
            return false;
        }
            backGroundObjs[selectBackGroundNum].SetActive(false);
            backGroundObjs[++selectBackGroundNum].SetActive(true);

        if (selectBackGroundNum == backGroundObjs.Length - 1)
        {
            if (PlayerInfo.Instance.myData.isMusicOn) BGMManager.Instance.CrossFadeBGM("Hollywood_Traffic_Jam", 0.2f);
        }
        Debug.Log(String.Format("{0}번째 맵 오픈", selectBackGroundNum));

        return true;
    }



    /// <summary>
    /// Wave over max, e.g. wave 30 of 60 gives 0.5.
    /// </summary>
    public float BuildingRatio/* 스테이지 클리어 진행률 */
    {
        get
        {
            return (float)BUILDINGLEVEL / (float)BuildingMaxLevel;
        }
    }

    /// <summary>
    /// Sets the wave and refreshes the wave label, progress bar and kill icons; the max is fixed at
    /// 60 whatever the input.
    /// </summary>
    public void SetBuildingLevel(int startLevel)
    {
        BUILDINGLEVEL = startLevel; //빌딩 레벨 => 웨이브
        BuildingMaxLevel = 60;

        UIGameManager.Instance.SetWaveNum(BUILDINGLEVEL);
        UIGameManager.Instance.SetGameProgress((float)BUILDINGLEVEL / (float)BuildingMaxLevel);
        UIGameManager.Instance.KillIconRefresh();
    }


    /// <summary>
    /// Doubles once per wave after the first, giving 2^(BUILDINGLEVEL-1): wave 1 or lower gives 1,
    /// wave 5 gives 16.
    /// </summary>
    public BigInteger BUILDINGHP/*스테이지의 빌딩의 체력공식*/
    {
        get
        {
            BigInteger ret = 1;
            for (int i = BUILDINGLEVEL, j = 1; j < i; j++)
            {
                ret *= 2;
            }

            return ret;
        }
    }

    /// <summary>
    /// Same UI refresh as SetBuildingLevel, plus saving the best wave whenever it is exceeded.
    /// </summary>
    void BuildingLevelUp()
    {
        BUILDINGLEVEL++;

        if (PlayerInfo.Instance.myData.myBestWave < BUILDINGLEVEL)
        {
            PlayerInfo.Instance.myData.myBestWave = BUILDINGLEVEL;
            PlayerInfo.Instance.SaveData();
        }

        UIGameManager.Instance.SetWaveNum(BUILDINGLEVEL);
        UIGameManager.Instance.SetGameProgress((float)BUILDINGLEVEL / (float)BuildingMaxLevel);
        UIGameManager.Instance.KillIconRefresh();
    }


    /// <summary>
    /// Starts only the first spawn; after that RemoveBuilding restarts the matching coroutine
    /// whenever the list empties.
    /// </summary>
    public void SpawnStart()
    {
        if (PlayerInfo.Instance.selectStageNum != -1)
        {
            StartCoroutine(SpawnBuilding());
        }
        else
        {
            StartCoroutine(SpawnTutorialBuilding());
        }
    }

    /// <summary>
    /// Each run spawns one tutorial building: the first stops at height 6 and shows steps 01 and
    /// 02, the second at -1 and shows 03 and 04, after which coins are granted and the tutorial
    /// flags are saved. A third run only restores time scale and ends.
    /// </summary>
    IEnumerator SpawnTutorialBuilding()
    {
        tutorialBuildingSpawnNum++;
        if(tutorialBuildingSpawnNum >= 3)
        {
            Time.timeScale = 1.0f;
            yield break;
        }

        GameObject buildObj = Instantiate(tutorialBuildingSrc, PlayerController.Instance.transform.position + Vector3.up * spawnHeight, Quaternion.identity);
        Building build = buildObj.GetComponent<Building>();
        AddBuilding(build);
        // The wait follows the building's fall, then time is frozen so the panel shows over a
        // paused scene.
        if (tutorialBuildingSpawnNum == 1){ yield return new WaitUntil(() => build.transform.position.y <= 6); }
        else { yield return new WaitUntil(() => build.transform.position.y <= -1); }

        Time.timeScale = 0.0f;    
        if (tutorialBuildingSpawnNum == 1) tutorial01.SetActive(true);
        else tutorial03.SetActive(true);

        if (tutorialBuildingSpawnNum == 1)
        {
            yield return new WaitUntil(() => tutorial01Progress);
        }
        else
        {
            yield return new WaitUntil(() => tutorial03Progress);
        }

        if (tutorialBuildingSpawnNum == 1) tutorial01.SetActive(false);
        else tutorial03.SetActive(false);
        Time.timeScale = 1.0f;

        // WaitForSeconds uses scaled time, so it only counts after timeScale is restored to 1
        // above.
        if (tutorialBuildingSpawnNum == 1) yield return new WaitForSeconds(0.3f);
        else yield return new WaitForSeconds(1.0f);

        if (tutorialBuildingSpawnNum == 1)
        {
            Time.timeScale = 0.0f;
            tutorial02.SetActive(true);
        }
        else
        {
            Time.timeScale = 0.0f;
            tutorial04.SetActive(true);
        }

        if (tutorialBuildingSpawnNum == 1)
        {
            yield return new WaitUntil(() => tutorial02Progress);
        }
        else
        {
            yield return new WaitUntil(() => tutorial04Progress);
        }

        // The first pass ends here; the second pass starts when that building is removed and
        // RemoveBuilding calls this coroutine again.
        if (tutorialBuildingSpawnNum == 1)
        {
            tutorial02.SetActive(false);
            Time.timeScale = 1.0f;
            yield return null;
            yield break;
        }

        tutorial04.SetActive(false);
        Time.timeScale = 1.0f;
        yield return new WaitForSeconds(0.8f);

        tutorialCompletePopup.SetActive(true);
        UIGameManager.Instance.getItemDirectionManager.GetCoin();
        PlayerInfo.Instance.AddCoin(2000, true, 1.6f, 0.6f);
        PlayerInfo.Instance.myData.isShowTutorials = true;
        PlayerInfo.Instance.myData.isShowSecondTutorialsGoShop = true;
        PlayerInfo.Instance.SaveData();
        yield return null;
    }
    public void Tutorial01Progress() { tutorial01Progress = true; }
    public void Tutorial02Progress() { tutorial02Progress = true; }
    public void Tutorial03Progress() { tutorial03Progress = true; }
    public void Tutorial04Progress() { tutorial04Progress = true; }

    /// <summary>
    /// Runs each time the list empties. A wave that is a multiple of ten means its boss was just
    /// cleared, so the stage is recorded and the player either jumps to the next background and
    /// wave or, on the last background, gets game clear; otherwise the break count advances. A new
    /// spawn is then chosen.
    /// </summary>
    IEnumerator SpawnBuilding()
    {
        yield return new WaitUntil(() => (buildingSpawnPause == false));
        // e.g. wave 20 gives selectNum 0 and stageNum 2, so stage 2 is marked cleared.
        int selectNum = BUILDINGLEVEL % 10;
        int stageNum = BUILDINGLEVEL / 10;
        if (selectNum == 0)
        {
            if (IsLast() == false)
            {
                if (PlayerInfo.Instance.IsClearStage(stageNum) == false)
                {
                    PlayerInfo.Instance.ClearStage(stageNum);
                    Startup.Instance.SendEvent("Stage_stage" + (stageNum));
                }
                SocialPlatformManager.Instance.WaveClearAchievementCheck(stageNum);
                UIGameManager.Instance.TouchBlockOn();
                // The jump sequence starts only once the player has landed; the realtime waits
                // below keep its timing independent of time scale.
                yield return new WaitUntil(() => PlayerController.Instance.character.isJump == false);
                CameraFollow.Instance.isPause = true;

                yield return new WaitForSecondsRealtime(0.6f);
                UIGameManager.Instance.JumpReady();

                yield return new WaitForSecondsRealtime(0.6f);
                UIGameManager.Instance.Jump();

                yield return new WaitForSecondsRealtime(0.8f);
                FrontUI.Instance.LoadingOn();

                // 땅에 쳐박기
                PlayerController.Instance.character.rigidbody2D.isKinematic = true;
                // Kinematic with zero velocity holds the player at height 17 while the background
                // swaps under the loading screen.
                PlayerController.Instance.character.rigidbody2D.velocity = Vector2.zero;
                PlayerController.Instance.transform.position = new Vector3(0, 17, 0);
                PlayerController.Instance.character.collider2D.isTrigger = false;
                PlayerController.Instance.character.InAir();

                yield return new WaitForSecondsRealtime(0.4f);

                // 배경 오브젝트 전환
                NextBackGround();
                FrontUI.Instance.LoadingOff();

                yield return new WaitForSeconds(0.6f);

                // 허공에 있는 플레이어를 땅으로 급하강시킴
                PlayerController.Instance.character.rigidbody2D.isKinematic = false;
                // Released with a downward speed of 20 so the player drops onto the new ground.
                PlayerController.Instance.character.rigidbody2D.velocity = Vector3.down * 20;
                UIGameManager.Instance.StageMessage();
                // 땅에 닿을 때 까지 대기
                yield return new WaitUntil(() => PlayerController.Instance.character.isJump == false);
                CameraFollow.Instance.isPause = false;
                UIGameManager.Instance.TouchBlockOff(); // 빌드가 끝난 이후에 다시 허용 코루틴 끝 부분으로 뺴면 카메라 컨트롤러에서 사용하는 카운트 꼬임
                // Moves the wave from the multiple of ten into the next stage, e.g. 20 to 21, so
                // the spawn choice below sees a non-zero remainder.
                BuildingLevelUp();
            }
            else
            {
                // With no next background, game clear is shown after the player lands and the
                // coroutine stops without spawning anything.
                SocialPlatformManager.Instance.WaveClearAchievementCheck(stageNum);
                yield return new WaitUntil(() => PlayerController.Instance.character.isJump == false);
                UIGameManager.Instance.GameClear();
                Debug.Log("모든 보스를 죽였다 게임 클리어~~");
                yield break;
            }
        }
        else // 기본 웨이브 진행
        {
            // e.g. breaks 1 to 3 keep the wave; the 4th raises it and adds one to wavePlusCount,
            // which feeds the bonus chance.
            breakBuildingCount++;
            if(breakBuildingCount % 4 == 0)
            {
                breakBuildingCount = 0;
                BuildingLevelUp();
                wavePlusCount++;
            }
        }

        // The bonus chance stays 0 until more than two wave raises since the last box: 3 gives
        // 35%, 4 gives 45%.
        float itemSpawnRateSelect = 0.0f;
        if (wavePlusCount > 2)
        {
            itemSpawnRateSelect = 25 + ((wavePlusCount - 2) * 10);
        }

        int select = BUILDINGLEVEL % 10;
        // Drawn once and compared with 65 below, so about 65% of non-bonus spawns are normal and
        // the rest special.
        float normalSelect = UnityEngine.Random.Range(0f, 100f);

        if (select != 0) 
        {
            if (UnityEngine.Random.Range(0f, 100f) < itemSpawnRateSelect)
            {
                wavePlusCount = 0;
                SpawnBonusBox();
            }
            else
            {
                float normalSpawnRate = 65.0f;
                int selectStage = BUILDINGLEVEL % 10;
                // Remainders 1 to 3, 4 to 6 and 7 to 9 pick the first, second and third tier of
                // the stage's spawns, e.g. wave 25 uses the second.
                if (selectStage > 0 && selectStage <= 3)
                {
                    if (normalSelect <= normalSpawnRate) selectStageInfo.SpawnFirstNormal(); 
                    else selectStageInfo.SpawnFirstSpecial();
                }
                else if (selectStage > 3 && selectStage <= 6)
                {
                    if (normalSelect <= normalSpawnRate) selectStageInfo.SpawnSecondNormal();
                    else selectStageInfo.SpawnSecondSpecial();
                }
                else if (selectStage > 6 && selectStage <= 9)
                {
                    if (normalSelect <= normalSpawnRate) selectStageInfo.SpawnThirdNormal();
                    else selectStageInfo.SpawnThirdSpecial();
                }
            }
        }
        else // 보스라면
        {
            // A zero remainder here means a fourth break just raised the wave to a multiple of
            // ten, so the boss spawns instead of a building.
            StartCoroutine(SpawnBossCorutine());

        }

    }

    /// <summary>
    /// Wave raises since the last bonus box; reset to 0 when a box spawns.
    /// </summary>
    int wavePlusCount = 0;
    /// <summary>
    /// Started separately from SpawnBuilding; waits until the player is at y -2.9 or lower, shows
    /// the boss message, then spawns the boss after 0.8 real seconds.
    /// </summary>
    IEnumerator SpawnBossCorutine()
    {
        Debug.Log("Waiting~");
        yield return new WaitUntil(() => (PlayerController.Instance.transform.position.y <= -2.9f));
        UIGameManager.Instance.BossMessage();
        yield return new WaitForSecondsRealtime(0.8f);
        selectStageInfo.SpawnBoss();
    }

    [SerializeField]
    GameObject itemSrc;
    /// <summary>
    /// The box joins the building list, so removing it also triggers the next spawn.
    /// </summary>
    void SpawnBonusBox()
    {
        GameObject obj = Instantiate(itemSrc, PlayerController.Instance.transform.position + Vector3.up * spawnHeight, Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        AddBuilding(build);
    }

    /// <summary>
    /// A building not in the list is ignored, so a repeated removal cannot start a second spawn.
    /// Removing the last one starts the coroutine matching the mode and hides the floor.
    /// </summary>
    public void RemoveBuilding(Building building)
    {
        if (spawnBuildingList.Contains(building))
        {
            spawnBuildingList.Remove(building);

            if(spawnBuildingList.Count <= 0)
            {
                if (PlayerInfo.Instance.selectStageNum != -1)
                {
                    StartCoroutine(SpawnBuilding());
                }
                else
                {
                    StartCoroutine(SpawnTutorialBuilding());
                }
                UIGameManager.Instance.FloorSetActive(false);
            }
        }
    }

    public void AddBuilding(Building building)
    {
        if (!spawnBuildingList.Contains(building))
        {
            spawnBuildingList.Add(building);
        }
    }



    /// <summary>
    /// Finds the building nearest the player by squared distance among those not below the player,
    /// and reports whether it is the given one; if none qualify the answer is false. A lone listed
    /// building counts as nearest regardless of position.
    /// </summary>
    public bool IsBetterNearBuilding(Building building)
    {
        if (spawnBuildingList.Count == 1 && spawnBuildingList.Contains(building)) return true;

        float curDst = float.PositiveInfinity;
        Building curNearBuilding = null;
        Vector3 diffPos;
        for (int i = 0; i < spawnBuildingList.Count; i++)
        {
            diffPos = spawnBuildingList[i].transform.position - PlayerController.Instance.transform.position;
            // Buildings below the player are skipped.
            if (diffPos.y < 0) continue;
            float dis = diffPos.sqrMagnitude;
            if (dis < curDst)
            {
                curNearBuilding = spawnBuildingList[i];
                curDst = dis;
            }
        }

        if (curNearBuilding == building) return true;

        return false;
    }

}
