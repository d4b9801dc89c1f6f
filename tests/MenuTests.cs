/*
 * Drives the main menu end to end, partly through TestHost's play commands and partly by calling
 * the game's singletons directly, and then checks the saved data, the on-screen fields and the
 * active scene. Each test starts with Menu, which boots on a fresh save and lets first-frame
 * set-up finish. Tests that check persistence call Restart, which reloads the scenes without
 * TestHost.Fresh, so the same save file is read back. Prices and rewards are checked as exact
 * balances: most tests start from the coin or diamond totals that AddCoin or AddDiamond leave on a
 * new save.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The main menu's jobs, through the scenes play/ builds, as buttons and fingers do them.</summary>
public class MenuTests
{
    /// <summary>
    /// Each access runs the lookup again, because these are expression-bodied properties and hold
    /// no reference. After Restart they therefore reach whatever the reloaded scene's singletons
    /// are.
    /// </summary>
    static PlayerInfo Player => PlayerInfo.Instance;
    static MyData Data => PlayerInfo.Instance.myData;
    static InventoryManager Inventory => InventoryManager.Instance;
    /// <summary>
    /// Expected UI text goes through the same translation call as the game, so assertions compare
    /// against translated strings and not raw ids.
    /// </summary>
    static string Word(string id) => LanguageManager.instance.translate(id);
    /// <summary>
    /// Show returns object, so a path naming anything other than a GameObject throws
    /// InvalidCastException here rather than failing an assertion.
    /// </summary>
    static GameObject Field(string path) => (GameObject)TestHost.Show(path);

    /// <summary>Boots on a new save and lets the menu's first-frame set-up finish.</summary>
    static void Menu()
    {
        // Boot calls Fresh, which gives each test its own new save path. It then waits up to 15
        // seconds of frame time for MainUI and asserts that the scene loaded.
        TestHost.Boot();
        // Lets the menu's timed set-up run, so that UI read straight after boot is in its settled
        // state.
        TestHost.Do("wait 1.5");
    }

    /// <summary>Quits and starts the app again on the same save.</summary>
    static void Restart()
    {
        // Only the engine state is reset here. PlayerPrefs.FilePath is left as Boot set it, so the
        // restarted game loads the save the test just wrote.
        EngineLoop.Reset();
        Scenes.Start();
        // Steps frames until MainUI is active or 15 seconds pass. Unlike Boot it asserts nothing,
        // so a failed reload shows up in the caller's later assertions.
        for (float t = 0; t < 15 && SceneManager.GetActiveScene().name != "MainUI"; t += EngineLoop.FrameTime) EngineLoop.Frame();
        TestHost.Do("wait 1.5");
    }

    /// <summary>
    /// Passing true also returns inactive slots, so a slot in a hidden tab can be found. First
    /// throws InvalidOperationException when no slot matches.
    /// </summary>
    static CostumeSlot CostumeSlot(Func<CostumeSlot, bool> pick) =>
        UI_DressingRoom.Instance.slotManager.GetComponentsInChildren<CostumeSlot>(true).First(pick);

    /// <summary>
    /// Sums HaveCount over EWeapon values 0 to 15. The chest tests compare this total before and
    /// after a purchase, so one drawn weapon raises it by exactly one, whichever weapon it is.
    /// </summary>
    static int Copies => Enumerable.Range(0, 16).Sum(i => Inventory.GetWeaponData((EWeapon)i).HaveCount);

    [Fact]
    public void BootShowsTheMenuOnANewSaveAndLoadsItNextTime()
    {
        Menu();
        Assert.Equal(Word("main"), TestHost.Show("UIMainManager.topSceneName.text"));
        Assert.Equal(EWeapon.SWORD_01, Inventory.myData.selectWeaponKey);
        Assert.True(Player.IsHaveCostume(ECostumeHead.Normal));
        Assert.False(((CanvasGroup)TestHost.Show("FrontUI.gamestartLoadingGroup")).gameObject.activeSelf);

        TestHost.Do("UIMainManager.AddCoin");
        Restart();
        // Read after the restart, so this checks the saved balance. 112854 is what AddCoin leaves
        // on a new save, and other tests subtract prices from this figure.
        Assert.Equal(112854, (int)Data.coin);
        // "N0" adds the current culture's group separators, the same form the top bar shows.
        Assert.Equal(112854.ToString("N0"), TestHost.Show("MainTopInfoUI.coinText.text"));
    }

    [Fact]
    public void MovingToAPageSetsTheTitleAndShowsOnlyThatPage()
    {
        Menu();
        TestHost.Do("UIMainManager.ScrollMoveIndex 4");
        TestHost.Do("wait 1");
        Assert.Equal(Word("shop"), TestHost.Show("UIMainManager.topSceneName.text"));
        var pages = (RectTransform[])TestHost.Show("UIMainManager.scrollListTrans");
        // Assert.Equal compares the two sequences element by element: of the five pages, only
        // index 4 may be active.
        Assert.Equal(new[] { false, false, false, false, true }, pages.Select(p => p.gameObject.activeSelf));
    }

    [Fact]
    public void AQuickSwipeTurnsThePageAndASlowShortDragSnapsBack()
    {
        Menu();
        var pages = (RectTransform[])TestHost.Show("UIMainManager.scrollListTrans");
        // The first drag is short (x 650 to 500) and carries a 0.5 argument. By the test's name
        // this is the slow drag, so the menu must stay on page 2, the main page.
        TestHost.Do("swipe 650 900 500 900 0.5");
        TestHost.Do("wait 1");
        Assert.Equal(Word("main"), TestHost.Show("UIMainManager.topSceneName.text"));
        Assert.Equal(new[] { false, false, true, false, false }, pages.Select(p => p.gameObject.activeSelf));

        // This drag is longer (x 900 to 300) and has no extra argument. As the quick swipe it
        // turns one page, to index 3, the pet page.
        TestHost.Do("swipe 900 900 300 900");
        TestHost.Do("wait 1");
        Assert.Equal(Word("pet"), TestHost.Show("UIMainManager.topSceneName.text"));
        Assert.Equal(new[] { false, false, false, true, false }, pages.Select(p => p.gameObject.activeSelf));
    }

    [Fact]
    public void PickingTheFirstStageStartsTheGameScene()
    {
        Menu();
        TestHost.Do("UIMainManager.GameStart");
        TestHost.Do("GameStartPopup.SetStage 0");
        TestHost.Do("wait 3");
        // Checked by build index and not by name; index 2 is the scene a stage start must load.
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0, Player.selectStageNum);
    }

    [Fact]
    public void TappingAWeaponOpensItsInfo()
    {
        Menu();
        TestHost.Do("UIMainManager.ScrollMoveIndex 0");
        // GetWeaponSlot takes the enum's int value, so the slot index is the weapon key.
        EquipmentSlotManager.Instance.GetWeaponSlot((int)EWeapon.SWORD_01).SelectThis();
        Assert.True(UI_Inventory.Instance.weaponInfoPopup.gameObject.activeSelf);
        Assert.Equal(Word("Short Sword"), TestHost.Show("WeaponInfoPopup.nameText.text"));

        // After an owned, unequipped weapon, one not owned offers neither equip nor upgrade.
        Inventory.AddNewWeapon(EWeapon.SPEAR_01);
        // Selecting the owned spear first means the axe check also proves that the popup resets
        // its buttons instead of keeping the previous weapon's state.
        EquipmentSlotManager.Instance.GetWeaponSlot((int)EWeapon.SPEAR_01).SelectThis();
        EquipmentSlotManager.Instance.GetWeaponSlot((int)EWeapon.AXE_01).SelectThis();
        Assert.False(Field("WeaponInfoPopup.equipButtonObj").activeSelf);
        Assert.False(Field("WeaponInfoPopup.upgradeButtonObj").activeSelf);
    }

    [Fact]
    public void EquippingAWeaponSavesItAndArmsTheKnight()
    {
        Menu();
        Inventory.AddNewWeapon(EWeapon.SPEAR_01);
        TestHost.Do("UIMainManager.ScrollMoveIndex 0");
        EquipmentSlotManager.Instance.GetWeaponSlot((int)EWeapon.SPEAR_01).SelectThis();
        TestHost.Do("UI_Inventory.EquipSelectedEquipment");
        Assert.Equal(EWeapon.SPEAR_01, Inventory.myData.selectWeaponKey);
        // Reads the raw save stored under "INVENTORY" and looks for the key as the enum's number
        // inside its JSON text.
        Assert.Contains("\"selectWeaponKey\":8", CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("INVENTORY"));
        // Finds the scene's WeaponBase, proving that the knight was re-armed with the new key and
        // not only that the save changed.
        Assert.Equal(EWeapon.SPEAR_01, UnityEngine.Object.FindObjectOfType<WeaponBase>().weaponData.baseData.weaponKey);
    }

    [Fact]
    public void UpgradingTakesTheCoinsAndRaisesTheLevel()
    {
        Menu();
        // Extra copies and coins are both given first, because an upgrade needs both.
        Inventory.AddNewWeapon(EWeapon.SWORD_01, 2);
        TestHost.Do("UIMainManager.AddCoin");
        var sword = Inventory.GetWeaponData(EWeapon.SWORD_01);
        // Read before the upgrade, so the expected balance uses the price at level 1.
        int cost = sword.needCoin;
        TestHost.Do("UIMainManager.ScrollMoveIndex 0");
        // Acts on the sword, which is the selected weapon on a new save, as the boot test checks.
        TestHost.Do("UI_Inventory.UpgradeMyWeapon");
        Assert.Equal(2, sword.Level);
        Assert.Equal(112854 - cost, (int)Data.coin);

        // After the load button reloads the save, an upgrade is still saved.
        Inventory.AddNewWeapon(EWeapon.SWORD_01, 2);
        TestHost.Do("InventoryManager.execute2");
        TestHost.Do("UI_Inventory.UpgradeMyWeapon");
        // Level 3 after the restart shows that the upgrade made after the reload reached the save.
        Restart();
        Assert.Equal(3, Inventory.GetWeaponData(EWeapon.SWORD_01).Level);
    }

    [Fact]
    public void UpgradingWithoutCoinsCopiesOrTheWeaponIsRefused()
    {
        Menu();
        TestHost.Do("UIMainManager.ScrollMoveIndex 0");
        EquipmentSlotManager.Instance.GetWeaponSlot(0).SelectThis();
        TestHost.Do("UI_Inventory.UpgradeSelectWeapon");
        Assert.Equal(1, Inventory.GetWeaponData(EWeapon.SWORD_01).Level);
        // The refusal text is taken from the Message component placed under the main canvas.
        Assert.Equal(Word("notEnoughMoney"), ((RectTransform)TestHost.Show("UIMainManager.myCanvasRect")).GetComponentInChildren<Message>().GetComponent<UnityEngine.UI.Text>().text);

        // With coins: one copy is too few, and an unowned weapon is not upgraded either.
        TestHost.Do("UIMainManager.AddCoin");
        TestHost.Do("UI_Inventory.UpgradeSelectWeapon");
        Assert.Equal(1, Inventory.GetWeaponData(EWeapon.SWORD_01).Level);
        Inventory.AddNewWeapon(EWeapon.SWORD_01, 2);
        EquipmentSlotManager.Instance.GetWeaponSlot(0).SelectThis();
        EquipmentSlotManager.Instance.GetWeaponSlot((int)EWeapon.AXE_01).SelectThis();
        TestHost.Do("UI_Inventory.UpgradeSelectWeapon");
        // An unowned weapon stays at level 0 even with coins and copies available.
        Assert.Equal(0, Inventory.GetWeaponData(EWeapon.AXE_01).Level);
    }

    [Fact]
    public void AllFourTopWeaponsAtLevelFiveGrantTheLegendaryWeapon()
    {
        Menu();
        foreach (var key in new[] { EWeapon.SWORD_04, EWeapon.AXE_04, EWeapon.SPEAR_04, EWeapon.STICK_04 })
        {
            Inventory.AddNewWeapon(key);
            // Levels are set in memory only. The grant is expected to happen when page 0 opens,
            // not at this assignment.
            Inventory.GetWeaponData(key).Level = 5;
        }
        TestHost.Do("UIMainManager.ScrollMoveIndex 0");
        Assert.True(Inventory.GetWeaponData(EWeapon.ROYALBLADE).IsHave);
    }

    [Fact]
    public void LevelsOverTheCapAreRefundedInDiamonds()
    {
        Menu();
        Inventory.GetWeaponData(EWeapon.SWORD_01).Level = 34;
        // Saved before the restart so that the level check made at load sees the over-cap value.
        Inventory.SaveData();
        Restart();
        Assert.True(Field("UIMainManager.weaponLimitRewardPopupObj").activeSelf);
        TestHost.Do("UIMainManager.WeaponLimitRewardRecive");
        var sword = Inventory.GetWeaponData(EWeapon.SWORD_01);
        Assert.Equal(30, sword.Level);
        // Example: level 34 against a cap of 30 gives 4 extra levels at 5 diamonds each, so 20,
        // starting from 0 on a new save.
        Assert.Equal(4 * 5, (int)Data.crystal);
        // At the cap the next level's preview is what the weapon has.
        Assert.Equal(sword.Damage, sword.NextDamage);
        Assert.Equal(sword.BonusPercent, sword.NextBonusPercent);
    }

    [Fact]
    public void AnUnownedCostumeIsPreviewedUntilThePopupCloses()
    {
        Menu();
        TestHost.Do("UIMainManager.ScrollMoveIndex 1");
        // Selecting an unowned head shows it on the dressing-room figure. headSR is read by field
        // name through SceneKit.Get.
        CostumeSlot(s => s.mySlotType == ECostumeType.Head && s.myHeadData.key == ECostumeHead.Blond).SelectThis();
        var head = (SpriteRenderer)SceneKit.Get(UI_DressingRoom.Instance.characterCostume, "headSR");
        Assert.Equal(DataManager.Instance.GetCostumeHead(ECostumeHead.Blond).head, head.sprite);
        TestHost.Do("UI_DressingRoom.CloseBuyPopup");
        // Closing the popup puts back the worn head, which is Normal on a new save.
        Assert.Equal(DataManager.Instance.GetCostumeHead(ECostumeHead.Normal).head, head.sprite);
    }

    [Fact]
    public void BuyingACostumeTakesThePriceAndWearsIt()
    {
        Menu();
        TestHost.Do("UIMainManager.AddCoin");
        TestHost.Do("UIMainManager.ScrollMoveIndex 1");
        CostumeSlot(s => s.mySlotType == ECostumeType.Head && s.myHeadData.key == ECostumeHead.Blond).SelectThis();
        TestHost.Do("CostumeBuyPopup.Buy");
        // The Blond head's price is taken as 2000 coins.
        Assert.Equal(112854 - 2000, (int)Data.coin);
        Assert.True(Player.IsHaveCostume(ECostumeHead.Blond));
        Assert.Equal(ECostumeHead.Blond, Data.myCostumeHead);
    }

    [Fact]
    public void BuyingACostumeShortOfDiamondsIsRefused()
    {
        Menu();
        TestHost.Do("UIMainManager.ScrollMoveIndex 1");
        // The Skull is not bought with the coin-free, diamond-free new save. Its popup stays open
        // and no diamonds go below zero.
        CostumeSlot(s => s.mySlotType == ECostumeType.Head && s.myHeadData.key == ECostumeHead.Skull).SelectThis();
        TestHost.Do("CostumeBuyPopup.Buy");
        Assert.False(Player.IsHaveCostume(ECostumeHead.Skull));
        Assert.Equal(0, (int)Data.crystal);
        Assert.True(Field("UI_DressingRoom.buyPopupObj").activeSelf);
    }

    [Fact]
    public void TappingAnOwnedCostumeWearsIt()
    {
        Menu();
        Player.BuyCostume(ECostumeClothes.Knight);
        TestHost.Do("UIMainManager.ScrollMoveIndex 1");
        TestHost.Do("CostumeSlotManager.OpenClothes");
        CostumeSlot(s => s.mySlotType == ECostumeType.Clothes && s.myClothesData.key == ECostumeClothes.Knight).SelectThis();
        Assert.Equal(ECostumeClothes.Knight, Data.myCostumeClothes);
        var body = (SpriteRenderer)SceneKit.Get(UI_DressingRoom.Instance.characterCostume, "bodySR");
        Assert.Equal(DataManager.Instance.GetCostumeClothes(ECostumeClothes.Knight).body, body.sprite);
    }

    [Fact]
    public void ThePetEggHatchesAPetForDiamonds()
    {
        Menu();
        TestHost.Do("UIMainManager.AddDiamond");
        TestHost.Do("UIMainManager.ScrollMoveIndex 3");
        TestHost.Do("UI_Pet.PetGaCha");
        // AddDiamond gives 2678 here, and the egg costs 300.
        Assert.Equal(2678 - 300, (int)Data.crystal);
        // Taps until petGachaPlaying clears. The 2000-tap cap makes a stuck hatch fail the next
        // assertion instead of hanging the run.
        for (int i = 0; i < 2000 && Data.petGachaPlaying; i++) TestHost.Do("PetGacha.GachaTapTap false");
        // Exactly one of the pet values 1 to 10 is owned after the hatch.
        Assert.Equal(1, Enumerable.Range(1, 10).Count(i => Player.IsHavePet((EPet)i)));
    }

    [Fact]
    public void TappingAnOwnedPetEquipsAndSpawnsIt()
    {
        Menu();
        Player.GetPet(EPet.FOX);
        TestHost.Do("UIMainManager.ScrollMoveIndex 3");
        // Each slot's pet is reached by field name through SceneKit.Get to find the fox's slot.
        UI_Pet.Instance.GetComponentsInChildren<PetSlot>().First(s => ((PetData)SceneKit.Get(s, "myPet")).key == EPet.FOX).SelectThis();
        Assert.Equal(EPet.FOX, Data.myPet);
        // Equipping also spawns a Pet under the dressing room's PetSpawner.
        Assert.NotNull(UI_Pet.Instance.GetComponentInChildren<PetSpawner>().GetComponentInChildren<Pet>());
    }

    [Fact]
    public void AWoodChestTakesCoinsAndGivesAWeapon()
    {
        Menu();
        TestHost.Do("UIMainManager.AddCoin");
        int copies = Copies;
        TestHost.Do("UIMainManager.ScrollMoveIndex 4");
        TestHost.Do("UI_Store.BuyWoodBox");
        // The wood box costs 1000 coins.
        Assert.Equal(112854 - 1000, (int)Data.coin);
        Assert.Equal(copies + 1, Copies);
        // The reveal needs this time before a GetItemSlot exists.
        TestHost.Do("wait 1.2");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<GetItemSlot>());
    }

    [Fact]
    public void FreeDiamondsComeOnceACooldown()
    {
        Menu();
        TestHost.Do("UIMainManager.ScrollMoveIndex 4");
        TestHost.Do("UI_Store.FreeDiamond");
        TestHost.Do("UI_Store.FreeDiamond");
        // The second claim falls inside the cooldown, so the balance is 30 and not 60.
        Assert.Equal(30, (int)Data.crystal);
        // The ten minutes pass.
        typeof(PlayerInfo).GetProperty("diamondRewardVideoCoolTime").SetValue(Player, DateTime.Now.AddSeconds(-1));
        TestHost.Do("UI_Store.FreeDiamond");
        Assert.Equal(60, (int)Data.crystal);
    }

    [Fact]
    public void AChestShortOfCoinsChangesNothing()
    {
        Menu();
        int copies = Copies;
        TestHost.Do("UIMainManager.ScrollMoveIndex 4");
        TestHost.Do("UI_Store.BuyWoodBox");
        Assert.Equal(0, (int)Data.coin);
        Assert.Equal(copies, Copies);
        // With no coins, the only feedback is the refusal Message.
        Assert.Equal(Word("notEnoughMoney"), UnityEngine.Object.FindObjectOfType<Message>().GetComponentInChildren<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void TheStarterPackIsGrantedOnlyWhenPaid()
    {
        Menu();
        TestHost.Do("UIMainManager.ScrollMoveIndex 4");
        TestHost.Do("UI_Store.BuyStarterPack");
        // An unpaid purchase grants nothing and must not leave the loading overlay up.
        Assert.False(Player.IsBuyStarterPack());
        Assert.Equal(0, (int)Data.crystal);
        Assert.False(Field("FrontUI.inappLoadingObj").activeSelf);
        // Reset in finally so that later tests meet an unpaid store even if this call throws.
        AppStore.Paid = true;
        try { TestHost.Do("UI_Store.BuyStarterPack"); }
        finally { AppStore.Paid = false; }
        Assert.True(Player.IsBuyStarterPack());
        // The pack grants 300 diamonds, starting from 0.
        Assert.Equal(300, (int)Data.crystal);
        Assert.True(Field("UI_Store.starterPackBoughtObj").activeSelf);
    }

    [Fact]
    public void SoundAndMusicSettingsStayAfterARestart()
    {
        Menu();
        TestHost.Do("UIMainManager.SettingOn");
        TestHost.Do("UIMainManager.SoundOff");
        TestHost.Do("UIMainManager.MusicOff");
        Restart();
        Assert.False(Data.isSoundOn);
        Assert.False(Data.isMusicOn);
        // Checks the audio manager's state rebuilt from the save, not only the saved flags.
        Assert.True(AudioManager.Instance.sfxOff);
        Assert.True(Field("UIMainManager.musicOn").activeSelf);
    }

    [Fact]
    public void TheFacebookButtonOpensTheLinkOfTheRemoteDataAndYouTubeTheChannel()
    {
        // The temp file feeds the remote data through CROSSPROMOTION_DATA. The variable is set
        // before Menu so that boot reads it.
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "{\"facebook\":\"https://facebook.example/knight\",\"how\":0}");
        var stdout = Console.Out;
        var output = new StringWriter();
        Environment.SetEnvironmentVariable("CROSSPROMOTION_DATA", file);
        try
        {
            Menu();
            // Console output is captured only around the two button calls, where OpenURL writes
            // its "OpenURL: " lines.
            Console.SetOut(output);
            TestHost.Do("UIMainManager.OpenURLFaceBook");
            TestHost.Do("UIMainManager.OpenURLYoutube");
        }
        finally
        {
            // Both the console and the variable are put back in finally, so a throw here does not
            // leak into later tests.
            Console.SetOut(stdout);
            Environment.SetEnvironmentVariable("CROSSPROMOTION_DATA", null);
        }
        Assert.Contains("OpenURL: https://facebook.example/knight", output.ToString());
        // Only the channel prefix is checked, not the full address.
        Assert.Contains("OpenURL: https://www.youtube.com/channel/", output.ToString());
    }

    [Fact]
    public void HoldingTheLogoRevealsTheHiddenDiamondsOnce()
    {
        Menu();
        var logo = ((RectTransform)TestHost.Show("UIMainManager.logoTrans")).gameObject;
        var hidden = ((CanvasGroup)TestHost.Show("LogoHidden.hiddenButtonCanvasGroup")).gameObject;
        // A short tap neither moves the logo nor reveals the button.
        var place = ((RectTransform)logo.transform).anchoredPosition;
        // Down followed at once by Up is a short tap.
        TestHost.Do("LogoHidden.OnPointerDown");
        TestHost.Do("LogoHidden.OnPointerUp");
        TestHost.Do("wait 1.5");
        Assert.False(hidden.activeSelf);
        Assert.Equal(place, ((RectTransform)logo.transform).anchoredPosition);

        // A press held 0.6 seconds is long enough to count as the hold that reveals the button.
        PointerInput.Down(logo, Vector2.zero);
        TestHost.Do("wait 0.6");
        PointerInput.Up(logo, Vector2.zero);
        Assert.True(hidden.activeSelf);
        TestHost.Do("LogoHidden.GetHiddenItem");
        // The hidden item gives 111 diamonds on a save that starts at 0.
        Assert.Equal(111, (int)Data.crystal);

        PointerInput.Down(logo, Vector2.zero);
        TestHost.Do("wait 0.6");
        PointerInput.Up(logo, Vector2.zero);
        // A second hold does not reveal the button again after the reward is taken.
        Assert.False(hidden.activeSelf);
    }

    [Fact]
    public void TheSecondTutorialLeadsFromTheShopToTheUpgrade()
    {
        Menu();
        // As the first game's tutorial leaves the save.
        Data.isShowTutorials = true;
        Data.isShowSecondTutorialsGoShop = true;
        // Saved and restarted so that the menu reads the tutorial flags at load, as after a first
        // game.
        Player.SaveData();
        Restart();
        Assert.True(Field("UIMainManager.tutorial2GoShop").activeSelf);
        TestHost.Do("UIMainManager.AddCoin");
        TestHost.Do("UIMainManager.ScrollMoveIndex 4");
        TestHost.Do("UI_Store.OpenShop");
        Assert.True(Field("UIMainManager.tutorial2GaCha").activeSelf);
        TestHost.Do("UI_Store.BuyWoodBox");
        // Buying a box ends the gacha step of the tutorial.
        Assert.False(Field("UIMainManager.tutorial2GaCha").activeSelf);
        TestHost.Do("UIMainManager.TutorialGoInvenStart");
        TestHost.Do("UIMainManager.TutorialGoInventoryComplete");
        Assert.True(Field("UIMainManager.tutorial2Upgrade").activeSelf);
        TestHost.Do("UIMainManager.TutorialUpgradeComplete");
        Assert.False(Field("UIMainManager.tutorial2Upgrade").activeSelf);
        // Finishing the upgrade step also clears its saved flag, so the tutorial does not return.
        Assert.False(Data.isShowSecondTutorialsUpgrade);
    }
}
