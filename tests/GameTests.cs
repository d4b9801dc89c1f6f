using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The game scene's jobs, played through the scenes play/ builds: menu, stage start, finger and keys.</summary>
public class GameTests
{
    static BuildingManager Manager => BuildingManager.Instance;
    static UIGameManager UI => UIGameManager.Instance;
    static PlayerController Knight => PlayerController.Instance;
    static Building Tower => Manager.spawnBuildingList.FirstOrDefault();
    static int Hearts => (int)TestHost.Show("UIGameManager.characterHp");
    static GameObject Field(string path) => (GameObject)TestHost.Show(path);

    static void Until(Func<bool> done, float seconds = 10)
    {
        for (float t = 0; t < seconds && !done(); t += EngineLoop.FrameTime) EngineLoop.Frame();
        Assert.True(done());
    }

    /// <summary>From the menu, picks a stage in the start popup and waits until the play begins.
    /// With a start wave, sets it as BuildingManager.Awake does, before the first tower falls.</summary>
    static void Play(int stage, int wave = 0)
    {
        TestHost.Boot();
        TestHost.Do("UIMainManager.GameStart");
        TestHost.Do("GameStartPopup.SetStage " + stage);
        Until(() => GameManager.Instance != null);
        if (wave > 0) Manager.SetBuildingLevel(wave);
        Until(() => GameManager.Instance.IsGameStart && Tower != null);
    }

    /// <summary>Holds the attack key until the tower now falling is broken.</summary>
    static void BreakTower()
    {
        Until(() => Tower != null);
        var tower = Tower;
        Input.SetKey(KeyCode.X, true);
        Until(() => tower == null);
        Input.SetKey(KeyCode.X, false);
        EngineLoop.Frame();
    }

    /// <summary>Lets the tower land on the knight until no heart is left, striking after each landing.</summary>
    static void Die()
    {
        while (Hearts > 0)
        {
            int hearts = Hearts;
            Until(() => Hearts < hearts);
            TestHost.Do("wait 0.3");
            if (Hearts > 0) TestHost.Do("UIGameManager.Attack");
        }
    }

    /// <summary>Plays a stage up to its boss. Towers fall at wave 1 strength (start wave set to 1); before the
    /// fourth tower breaks the wave is set to the stage's ninth, as SetBuildingLevel does, so that break
    /// brings the boss wave.</summary>
    static Building Boss(int stage)
    {
        Play(stage, 1);
        BreakTower();
        BreakTower();
        Until(() => Tower != null);
        Manager.SetBuildingLevel(stage * 10 + 9);
        BreakTower();
        Until(() => Tower != null && Tower.myBuildingType == EBuilding.BOSS, 15);
        return Tower;
    }

    [Fact]
    public void AttackLowersTheFloorHpAndTheEmptyingHitBreaksItForScore()
    {
        Play(0, 5); // wave 5: floors of 16 hp, more than one hit of the starting sword (10)
        var floor = Tower.floorList[0];
        Until(() => floor.transform.position.y < 1);
        BigInteger hp = floor.nowHp;
        TestHost.Do("UIGameManager.Attack");
        Assert.True(floor.nowHp < hp && floor.nowHp > 0);
        int coin = PlayerInfo.Instance.myData.coin;
        TestHost.Do("UIGameManager.Attack");
        Assert.Equal(4, Tower.floorList.Count);
        TestHost.Do("wait 0.3");
        Assert.Equal(50 * 5, GameManager.Instance.SCORE);
        Assert.True(PlayerInfo.Instance.myData.coin > coin);
    }

    [Fact]
    public void ATowerReachingTheKnightTakesAHeart()
    {
        Play(0);
        Until(() => Hearts == 2);
        Assert.False(((GameObject[])SceneKit.Get(UI, "hearts"))[2].activeSelf);
        Assert.True(Knight.character.isBuildingOnGround);
    }

    [Fact]
    public void DeathAtABossWaveOffersOneMoreAndYesGivesOneHeart()
    {
        Play(0);
        Manager.SetBuildingLevel(10); // a boss wave, where the game offers to go on
        Die();
        Until(() => Field("UIGameManager.onemorePopup").activeSelf);
        Assert.Equal(0, Time.timeScale);
        TestHost.Do("UIGameManager.OneMoreYes");
        TestHost.Do("wait 1.5");
        Assert.Equal(1, Hearts);
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameManager.Instance.isGameOver);
        Assert.IsType<BuildingRoseBoss>(Tower);
    }

    [Fact]
    public void NoThanksEndsTheRun()
    {
        Play(0);
        Manager.SetBuildingLevel(10);
        Die();
        Until(() => Field("UIGameManager.onemorePopup").activeSelf);
        TestHost.Do("UIGameManager.OneMoreNoThanks");
        TestHost.Do("wait 2");
        Assert.True(GameManager.Instance.isGameOver);
        Assert.True(Field("UIGameManager.scoreObj").activeSelf);
    }

    [Fact]
    public void GameOverAfterTheSecondWaveShowsTheResultAndKeepsTheBestWave()
    {
        Play(0);
        for (int i = 0; i < 4; i++) BreakTower();
        Assert.Equal(2, Manager.BUILDINGLEVEL);
        Assert.Equal("第2波", TestHost.Show("UIGameManager.waveNumText.text"));
        Die();
        TestHost.Do("wait 2");
        Assert.True(GameManager.Instance.isGameOver);
        Assert.False(Field("UIGameManager.onemorePopup").activeSelf);
        Assert.True(Field("UIGameManager.scoreObj").activeSelf);
        Assert.Equal(TestHost.Show("UIGameManager.scoreText.text"), TestHost.Show("UIGameManager.endScoreText.text"));
        Assert.Equal(2, (int)PlayerInfo.Instance.myData.myBestWave);
    }

    [Fact]
    public void TheShieldBouncesAFallingTower()
    {
        Play(0);
        TestHost.Do("UIGameManager.ShieldOn");
        var tower = Tower;
        Until(() => tower.rigidbody2D.velocity.y > 0);
        TestHost.Do("wait 0.1");
        Assert.False(Knight.isShielding);
        Assert.True(UI.shieldCooltimeImage.gameObject.activeSelf);
        Assert.Equal(3, Hearts);
    }

    /// <summary>The finger on the jump button: press, drag the bar up, let go.</summary>
    static void SlideJumpButton()
    {
        TestHost.Do("CustomButton[1].OnPointerDown");
        TestHost.Do("CustomButton[1].OnDrag 0 300");
        TestHost.Do("CustomButton[1].OnPointerUp");
    }

    [Fact]
    public void ThreeJumpsFillTheJumpGaugeAndItsSkillSlashesThroughATower()
    {
        Play(0);
        Input.SetKey(KeyCode.X, true); // keeps the towers off while jumping
        for (int i = 0; i < 3; i++)
        {
            // Below a full gauge the bar does not slide: the same slide is a jump, with no slash.
            SlideJumpButton();
            TestHost.Do("wait 0.1");
            Assert.True(Knight.character.isJump);
            Assert.Null(UnityEngine.Object.FindObjectOfType<SkillSlash>());
            Until(() => !Knight.character.isJump);
        }
        Input.SetKey(KeyCode.X, false);
        Assert.Equal(3, Knight.jumpGauge);
        Assert.True(UI.jumpSlideCustomButton.isSlideSkill);

        Until(() => Tower != null && Tower.floorList[0].transform.position.y < 8);
        int floors = Tower.floorList.Count;
        var tower = Tower;
        SlideJumpButton();
        // Pressed again while the bar springs back from the slide, the bar stays down under the finger.
        TestHost.Do("CustomButton[1].OnPointerDown");
        TestHost.Do("wait 0.3");
        Assert.Equal(0f, ((RectTransform)TestHost.Show("CustomButton[1].slideRectransform")).anchoredPosition.y);
        TestHost.Do("wait 0.4");
        Assert.Equal(0, Knight.jumpGauge);
        Assert.True(tower == null || tower.floorList.Count < floors);
    }

    [Fact]
    public void ArrowKeysMoveBetweenTheLanes()
    {
        Play(0);
        TestHost.Do("key RightArrow");
        TestHost.Do("wait 0.2");
        Assert.Equal(EFloorAnchor.Right, Knight.myPosAnchor);
        Assert.Equal(2.8f, Knight.transform.position.x, 2);
        TestHost.Do("key LeftArrow");
        TestHost.Do("key LeftArrow");
        TestHost.Do("wait 0.2");
        Assert.Equal(EFloorAnchor.Left, Knight.myPosAnchor);
        Assert.Equal(-2.8f, Knight.transform.position.x, 2);
    }

    [Theory]
    [InlineData(EWeapon.SWORD_01)]
    [InlineData(EWeapon.AXE_01)]
    [InlineData(EWeapon.SPEAR_01)]
    [InlineData(EWeapon.STICK_01)]
    public void AFullGaugeFiresTheWeaponsSkill(EWeapon weapon)
    {
        TestHost.Boot();
        InventoryManager.Instance.myData.selectWeaponKey = weapon; // as UI_Inventory's equip does
        TestHost.Do("UIMainManager.GameStart");
        TestHost.Do("GameStartPopup.SetStage 0");
        Until(() => GameManager.Instance != null && GameManager.Instance.IsGameStart && Tower != null);
        var tower = Tower;
        Until(() => tower.floorList[0].transform.position.y < 3);
        var wb = Knight.myWeapon;
        int floors = tower.floorList.Count;
        for (int i = 0; i < 60; i++) wb.SkillGaugeUp(); // the gauge as 60 hits fill it
        TestHost.Do("UIGameManager.SkillOn");
        TestHost.Do("wait 1");
        switch (wb.weaponData.baseData.weaponSkill)
        {
            case ESkill.CRITICAL_BUFF:
                Assert.True(wb.isCriticalMode);
                // The thunder's strike (an event of its animation) breaks the floor overhead.
                Assert.True(tower == null || tower.floorList.Count < floors);
                break;
            case ESkill.GIGANTIC:
                Assert.True(wb.IsDragonMode);
                Assert.Equal(4.8f + 5.6f, Knight.attackRange, 3);
                break;
            case ESkill.ONEPUNCHMAN:
                TestHost.Do("wait 4");
                Assert.True(tower == null || tower.floorList.Count < 5);
                break;
            case ESkill.SPELL_FLAME:
                TestHost.Do("wait 2");
                Assert.True(tower == null);
                break;
        }
        TestHost.Do("wait 4");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ThePunchComboGivesTheKnightBackWhenItsFloorBreaksMidCombo()
    {
        TestHost.Boot();
        InventoryManager.Instance.myData.selectWeaponKey = EWeapon.AXE_01;
        TestHost.Do("UIMainManager.GameStart");
        TestHost.Do("GameStartPopup.SetStage 0");
        Until(() => GameManager.Instance != null && GameManager.Instance.IsGameStart && Tower != null);
        var floor = Tower.floorList[0];
        Until(() => floor.transform.position.y < 1.5f);
        for (int i = 0; i < 60; i++) Knight.myWeapon.SkillGaugeUp();
        TestHost.Do("UIGameManager.SkillOn");
        TestHost.Do("wait 1");
        TestHost.Do("key X 0.5"); // the attack key breaks the punched floor
        Assert.True(floor == null);
        TestHost.Do("wait 2"); // the combo's end
        Assert.False(Knight.character.rigidbody2D.isKinematic);
        Assert.Equal(1f, Knight.spriteRenderers[0].color.a);
        Assert.False(CameraFollow.Instance.isPause);
        Assert.False(UI.isTouchBlock);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ABonusTowerBrokenGivesDiamonds()
    {
        TestHost.Boot();
        TestHost.Do("UIMainManager.GameStart");
        TestHost.Do("GameStartPopup.SetStage 0");
        Until(() => GameManager.Instance != null);
        // The bonus tower as BuildingManager spawns it when its random roll picks one.
        typeof(BuildingManager).GetMethod("SpawnBonusBox", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Manager, null);
        var bonus = Tower;
        Assert.IsType<BuildingItem>(bonus);
        int diamonds = PlayerInfo.Instance.myData.crystal;
        Input.SetKey(KeyCode.X, true);
        Until(() => bonus == null);
        Input.SetKey(KeyCode.X, false);
        Assert.True(PlayerInfo.Instance.myData.crystal >= diamonds + 3 * 8);
    }

    [Theory]
    [InlineData(0, typeof(BuildingRoseBoss))]
    [InlineData(1, typeof(BuildingBossSubmarine))]
    [InlineData(2, typeof(BuildingBossEagle))]
    [InlineData(3, typeof(BuildingBossSphinx))]
    [InlineData(4, typeof(BuildingBossTrain))]
    [InlineData(5, typeof(BuildingBossDevil))]
    public void EachStageSpawnsItsBossAtItsBossWave(int stage, Type boss)
    {
        Assert.IsType(boss, Boss(stage));
        Assert.Equal(stage * 10 + 10, Manager.BUILDINGLEVEL);
        // One boss icon for each ten waves reached: at the first boss the first, not the second.
        Assert.Equal(Enumerable.Range(0, 6).Select(i => i <= stage), ((GameObject[])SceneKit.Get(UI, "bossKillIconObj")).Select(o => o.activeSelf));
        TestHost.Do("wait 3");
        Assert.IsType(boss, Tower);
    }

    [Theory]
    [InlineData(1, 855)] // the submarine rises and drops bombs at 85 %
    [InlineData(3, 905)] // the sphinx fades at 90 %, then slams at the next hit
    [InlineData(5, 805)] // the devil drops fireballs or slams at 80 %
    public void AHitLeavingABossAtAThresholdStartsOnePattern(int stage, int permille)
    {
        var boss = Boss(stage);
        TestHost.Do("wait 2");
        var floor = boss.floorList[0];
        bool Busy() => (bool)SceneKit.Get(boss, "isSkilling") || floor.isInvincible;
        Knight.FloorAttack(floor, floor.nowHp - floor.maxHp * permille / 1000); // its whole percent is the threshold
        Assert.True(Busy());
        if (stage == 3) // the fade gives way after 2 s to the slam at the next hit
        {
            Until(() => !Busy());
            Knight.FloorAttack(floor, 1);
        }
        Until(() => !Busy() || stage != 1 && (bool)SceneKit.Get(boss, "isDropDown"), 15); // (the submarine does not drop)
        if (Busy())
        {
            TestHost.Do("UIGameManager.ShieldOn"); // bounces the slam
            Until(() => !Busy());
        }
        TestHost.Do("wait 1");
        Knight.FloorAttack(floor, 1); // at the same whole percent
        Assert.False(Busy());
    }

    [Fact]
    public void TheTrainClimbsBackAfterItsSlamAndFallsAgain()
    {
        var train = Boss(4);
        Until(() => train.IsOnGround);
        var floor = train.floorList[0];
        Knight.FloorAttack(floor, floor.nowHp - floor.maxHp * 89 / 100);
        Until(() => (bool)SceneKit.Get(train, "isDropDown"));
        TestHost.Do("UIGameManager.ShieldOn");
        Until(() => !(bool)SceneKit.Get(train, "isDropDown"));
        TestHost.Do("wait 0.5");
        Assert.Equal(0, train.rigidbody2D.velocity.y); // the climb gathers no fall speed
        Until(() => train.IsOnGround);
    }

    [Fact]
    public void TheForestsSpecialTowersAreTheMushroomTheSlimeAndTheFlower()
    {
        Play(0);
        var forest = (StageForestInfo)Manager.selectStageInfo;
        forest.SpawnFirstSpecial();
        forest.SpawnSecondSpecial();
        forest.SpawnThirdSpecial();
        Assert.Equal(new[] { typeof(MushroomEffect), typeof(SlimeBigEffect), typeof(FlowerEffect) },
            Manager.spawnBuildingList.Skip(1).Select(b => b.floorList[0].fbe.GetType()));
    }

    [Fact]
    public void TheEagleDivesAtEveryHpThresholdAndTheShieldBouncesIt()
    {
        var eagle = (BuildingBossEagle)Boss(2);
        Until(() => (bool)SceneKit.Get(eagle, "isStop"));
        TestHost.Do("wait 1");
        var floor = eagle.floorList[0];
        foreach (int percent in new[] { 90, 70, 50, 30, 10 })
        {
            // A hit (as a strong weapon's) leaves the boss just under the threshold.
            Knight.FloorAttack(floor, floor.nowHp - floor.maxHp * (percent - 1) / 100);
            Assert.True((bool)SceneKit.Get(eagle, "isSkilling"));
            TestHost.Do("UIGameManager.ShieldOn");
            Until(() => (bool)SceneKit.Get(eagle, "isDropDown"));
            Until(() => !(bool)SceneKit.Get(eagle, "isSkilling"));
            TestHost.Do("wait 1.5");
        }
        Assert.Equal(3, Hearts);
    }

    [Fact]
    public void TheRoseBossGrowsVinesThatHurtTheKnight()
    {
        var rose = Boss(0);
        Until(() => rose.IsOnGround || rose.floorList[0].transform.position.y < 4);
        var floor = rose.floorList[0];
        Knight.FloorAttack(floor, floor.nowHp - floor.maxHp * 84 / 100); // under its first threshold
        Until(() => UnityEngine.Object.FindObjectOfType<Vine>() != null, 3);
        Until(() => Hearts < 3, 3);
    }

    [Fact]
    public void BeatingTheLastBossClearsTheGame()
    {
        var devil = Boss(5);
        var floor = devil.floorList[0];
        Knight.FloorAttack(floor, floor.nowHp); // the finishing blow
        Until(() => ((CanvasGroup)TestHost.Show("UIGameManager.gameclearCanvasGroup")).gameObject.activeSelf);
        Assert.Equal("GAME CLEAR", TestHost.Show("UIGameManager.gameoverText.text"));
        TestHost.Do("wait 18");
        Assert.True(PlayerInfo.Instance.myData.gameClear);
        Assert.True(Field("UIGameManager.scoreObj").activeSelf);
    }

    [Fact]
    public void PauseStopsTimeUntilResumed()
    {
        Play(0);
        TestHost.Do("UIGameManager.GamePause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Field("UIGameManager.pausePopupObj").activeSelf);
        float y = Tower.transform.position.y;
        TestHost.Do("wait 1");
        Assert.Equal(y, Tower.transform.position.y);
        TestHost.Do("UIGameManager.GamePause");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Field("UIGameManager.pausePopupObj").activeSelf);
    }

    [Fact]
    public void RetryStartsTheStageAgain()
    {
        Play(0);
        var first = GameManager.Instance;
        Until(() => Hearts == 2);
        TestHost.Do("UIGameManager.GameRestart");
        Until(() => GameManager.Instance != null && GameManager.Instance != first && GameManager.Instance.IsGameStart);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(3, Hearts);
    }

    [Fact]
    public void HomeGoesBackToTheMenu()
    {
        Play(0);
        TestHost.Do("UIGameManager.GoMainUI");
        Until(() => SceneManager.GetActiveScene().name == "MainUI");
        Assert.True(GameManager.Instance == null);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)] // the second tower broken in the second before the last panel
    public void TheFirstTutorialWalksThroughItsFourPanelsAndPays(bool breakBeforeLastPanel)
    {
        TestHost.Boot();
        TestHost.Do("UIMainManager.GameStart");
        TestHost.Do("GameStartPopup.SetStage -1");
        for (int i = 1; i <= 4; i++)
        {
            Until(() => Manager != null && ((GameObject)SceneKit.Get(Manager, "tutorial0" + i)).activeSelf, 15);
            TestHost.Do("BuildingManager.Tutorial0" + i + "Progress");
            if (i == 2 || i == 3 && breakBeforeLastPanel) BreakTower();
        }
        if (!breakBeforeLastPanel) TestHost.Do("UIGameManager.Attack"); // the last panel's strike
        Until(() => ((GameObject)SceneKit.Get(Manager, "tutorialCompletePopup")).activeSelf);
        Assert.True(PlayerInfo.Instance.myData.isShowTutorials);
        TestHost.Do("wait 2");
        Assert.True(PlayerInfo.Instance.myData.coin >= 2000);
    }
}
