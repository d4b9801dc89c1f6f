// Scene "MainUI" (build index 3): the main menu. A canvas with the top bar, five pages side by side
// (0 weapons, 1 costumes, 2 main, 3 pets, 4 shop) that UIMainManager slides between, the down bar,
// the popups and the tutorial hints. Objects are named after the inspector fields that hold them;
// art is blank; prefabs are blank objects with the game's components.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using static SceneKit;

/// <summary>
/// Static builder for the menu scene. Build lays out the canvas and calls one helper per page, and
/// each helper hands back what Build still needs to wire.
/// </summary>
public static class MainUIScene
{
    /// <summary>
    /// Sets the page order used throughout: index i names the page Page_ plus the word, its
    /// down-bar pair, and its word id.
    /// </summary>
    static readonly string[] PageWords = { "weapon", "costume", "main", "pet", "shop" };

    /// <summary>
    /// MainPage must run before InventoryPage, which needs the knight's CharacterWeapon. StorePage
    /// must run before the final Set chain, which stores its tutorial objects.
    /// </summary>
    public static void Build()
    {
        MainCamera();
        var eventSystem = Make<EventSystem>("EventSystem");
        // Added first, so its Awake (sound, music, title, level refund) runs before the pages wake.
        var ui = Make<UIMainManager>("UIMainManager");

        // The root canvas, with no parent.
        var canvas = (RectTransform)UI("Canvas", null, typeof(Canvas)).transform;
        canvas.sizeDelta = new Vector2(1242, 2688);
        // Scroll is the single parent of all five pages and is the transform stored as
        // scrollTrans.
        var scroll = (RectTransform)UI("Scroll", canvas).transform;
        var pages = new RectTransform[5];
        // For example, index 3 gives Page_pet.
        for (int i = 0; i < pages.Length; i++) pages[i] = (RectTransform)UI("Page_" + PageWords[i], scroll).transform;

        // Top bar: title, coin and diamond counters, and the reward icons that fly to them.
        var topName = UI<Text>("topSceneName", canvas);
        // The coin and crystal counters are filled as children of this top info block.
        var topInfo = UI<MainTopInfoUI>("MainTopInfoUI", canvas);
        Fill<Text>(topInfo, topInfo.transform, "coinText", "crystalText");
        var direction = UI<GetItemDirection>("GetItemDirection", canvas)
            .Set("coinIconSrc", UIPrefab("CoinIcon", typeof(Image))).Set("diamondIconSrc", UIPrefab("DiamondIcon", typeof(Image)));
        // The flight targets are children of the top info block, beside the counters.
        Fill<RectTransform>(direction, topInfo.transform, "coinTarget", "diamondTarget");

        var mainPage = pages[2];
        // character comes back through out and serves the weapon lookup and the animator stored
        // below.
        MainPage(mainPage, direction, out var character);
        // Returns the UI_Store, plus the gacha hint and the objects that the shop step hides.
        var store = StorePage(pages[4], direction, out var shopTutorial, out var shopHidden);
        // Finds the CharacterWeapon that MainPage put under the knight's Body child.
        InventoryPage(pages[0], character.GetComponentInChildren<CharacterWeapon>());
        DressingRoomPage(pages[1]);
        PetPage(pages[3]);

        // Down bar: one button per page, each with its lit and unlit look.
        var bar = UI("DownBar", canvas).transform;
        var on = new GameObject[5];
        var off = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Both looks of a page share one word id: i = 0 makes weapon_on and weapon_off, each
            // showing "weapon".
            on[i] = Word(PageWords[i] + "_on", bar, PageWords[i]);
            off[i] = Word(PageWords[i] + "_off", bar, PageWords[i]);
        }

        // The start popup with its CanvasGroup and six stage buttons, each in a lit and an unlit
        // form.
        var popup = UI("GameStartPopup", canvas, typeof(CanvasGroup), typeof(GameStartPopup)).GetComponent<GameStartPopup>();
        Fill<RectTransform>(popup, popup.transform, "gameStartPopupTrans");
        popup.Set("canvasGroup", popup.GetComponent<CanvasGroup>())
            .Set("activeBtnObjs", Row("Stage_on", popup.transform, 6)).Set("inActiveBtnObjs", Row("Stage_off", popup.transform, 6));
        // Hidden only after its children and fields are made.
        popup.gameObject.Off();

        var setting = UI("SettingPopup", canvas, typeof(CanvasGroup), typeof(SettingPopup)).GetComponent<SettingPopup>();
        Fill<RectTransform>(setting, setting.transform, "panelRectTransform");
        // creditObj is saved inactive inside the settings popup.
        setting.Set("canvasGroup", setting.GetComponent<CanvasGroup>()).Set("creditObj", UI("creditObj", setting.transform).Off());
        // The privacy-policy object sits under the settings popup, under the name given here.
        UI("pravicy", setting.transform, typeof(PrivacyPolicy));
        // The sound and music toggles are UIMainManager's fields, but their objects live in the
        // settings popup.
        Objs(ui, setting.transform, "soundOn", "soundOff", "musicOn", "musicOff");

        var rateUs = UI("RateUsPopup", canvas, typeof(CanvasGroup), typeof(RateUsPopup)).GetComponent<RateUsPopup>();
        // popupTrans is a plain child of the rate-us popup.
        rateUs.Set("canvasGroup", rateUs.GetComponent<CanvasGroup>()).Set("popupTrans", UI("popupTrans", rateUs.transform).transform);

        var limit = UI("weaponLimitRewardPopupObj", canvas);
        Objs(ui, limit.transform, "weaponLimitRewardButtonObj");
        // The field name stands as UIMainManager spells it.
        Fill<Text>(ui, limit.transform, "weaopnLimitRewardDiaText");

        // settingPopupObj and rateUsPopup are stored already hidden. logoTrans is the LogoHidden
        // object under the main page. The message prefab gets its AutoDestroy duration set to 1.5
        // before the object is stored.
        ui.Set("eventSystem", eventSystem).Set("myCanvasRect", canvas).Set("scrollTrans", scroll).Set("scrollListTrans", pages)
            .Set("gameStartPopupObj", popup).Set("mainCharAnim", character.GetComponent<Animator>())
            .Set("logoTrans", mainPage.GetComponentInChildren<LogoHidden>().transform)
            .Set("activeDownButtons", on).Set("inactiveDownButtons", off)
            .Set("settingPopupObj", setting.gameObject.Off()).Set("topSceneName", topName)
            .Set("weaponLimitRewardPopupObj", limit).Set("ui_store", store).Set("getItemDirection", direction)
            .Set("scrollAnimCurve", AnimationCurve.EaseInOut(0, 0, 1, 1)).Set("rateUsPopup", rateUs.gameObject.Off())
            .Set("howToGetObj", UI("howToGetObj", canvas).Off()).Set("touchBlockObj", UI("touchBlockObj", canvas).Off())
            .Set("messageSrc", UIPrefab("Message", typeof(Text), typeof(Message), typeof(AutoDestroy)).GetComponent<AutoDestroy>().Set("duration", 1.5f).gameObject)
            .Set("tutoDisableShopObj", shopHidden).Set("tutorial2GaCha", shopTutorial)
            .Set("tutorial2Upgrade", UI("tutorial2Upgrade", pages[0]));
        // These three transforms are children of the main page.
        Fill<RectTransform>(ui, mainPage, "gameStartBtnTrans", "youtubeBtnTrans", "facebookBtnTrans");
        Objs(ui, mainPage, "tutorialObjs");
        // The go-to-shop and go-to-inventory hints hang from the down bar.
        Objs(ui, bar, "tutorial2GoShop", "tutorial2GoInven");
        // The hints are saved hidden; the menu shows the step the save is at.
        foreach (var hint in new[] { "tutorialObjs", "tutorial2GoShop", "tutorial2GaCha", "tutorial2GoInven", "tutorial2Upgrade" })
            ((GameObject)Get(ui, hint)).SetActive(false);
        // The start button: the game's press look on blank art.
        var start = ((RectTransform)Get(ui, "gameStartBtnTrans")).gameObject;
        // An Image is a raycast target by default, so touches on the start button reach it.
        start.AddComponent<Image>();
        start.AddComponent<CustomButton>();
    }

    /// <summary>A label showing the word id, as Translator fills it.</summary>
    static GameObject Word(string name, Transform parent, string wordId)
    {
        // Text plus Translator; the text is left empty for Translator to fill from the word id.
        var go = UI(name, parent, typeof(Text), typeof(Translator));
        go.GetComponent<Translator>().wordId = wordId;
        return go;
    }

    static GameObject[] Row(string name, Transform parent, int count)
    {
        var row = new GameObject[count];
        // Names carry a zero-based suffix: Row("Stage_on", t, 6) makes Stage_on0 to Stage_on5.
        for (int i = 0; i < count; i++) row[i] = UI(name + i, parent);
        return row;
    }

    static T[] Row<T>(string name, Transform parent, int count) where T : Component
    {
        var row = new T[count];
        // Same naming as Row, but each child carries T and the array holds those components.
        for (int i = 0; i < count; i++) row[i] = UI<T>(name + i, parent);
        return row;
    }

    /// <summary>The knight made of costume parts, as the menu shows it.</summary>
    static CharacterCostume Knight(string name, Transform parent)
    {
        // The costume component sits on the root, and every part hangs from one Body child, which
        // is its first child.
        var costume = UI<CharacterCostume>(name, parent);
        var body = Obj("Body", costume.transform).transform;
        // Unlike the game scene's knight, the shield here is one more SpriteRenderer part under
        // Body.
        Fill<SpriteRenderer>(costume, body, "hatSR", "headSR", "shieldSR", "neckSR", "bodySR", "leftArmSR", "leftElbowSR", "leftHandSR",
            "rightArmSR", "rightElbowSR", "rightHandSR", "buttSR", "leftFootSR", "leftLeg2SR", "leftLeg1SR", "rightFootSR", "rightLeg2SR", "rightLeg1SR");
        return costume;
    }

    /// <summary>The main page: backdrop, logo (with its hidden reward), start buttons and the knight.</summary>
    static void MainPage(RectTransform page, GetItemDirection direction, out GameObject character)
    {
        // BackbroundBG, spelled as the type is, holds one backdrop object per stage.
        var bg = UI<BackbroundBG>("BackbroundBG", page);
        // Six backdrops, in the stage order forest, aqua, sky, desert, steam, hell.
        Objs(bg, bg.transform, "forestBGObj", "aquaBGObj", "skyBGObj", "desertBGObj", "steamBGObj", "hellBGObj");

        var logo = UI("Logo", page, typeof(Image), typeof(LogoHidden)).GetComponent<LogoHidden>();
        ((RectTransform)logo.transform).anchoredPosition = new Vector2(0, 800);
        // rectTransform is the logo's own transform; the hidden button is a child of the page, not
        // of the logo.
        logo.Set("rectTransform", logo.transform).Set("myImage", logo.GetComponent<Image>())
            .Set("hiddenButtonCanvasGroup", UI<CanvasGroup>("HiddenButton", page)).Set("getItemDirection", direction);
        logo.GetComponent<Image>().sprite = Art("UI/Main/logo");
        ((CanvasGroup)Get(logo, "hiddenButtonCanvasGroup")).gameObject.Off();

        // MainCharacter is the knight that the menu animates.
        var costume = Knight("MainCharacter", page);
        character = costume.gameObject;
        // This Animator is the one stored as mainCharAnim in Build.
        character.AddComponent<Animator>();
        // The jump particle prefab removes itself through AutoDestroy.
        character.AddComponent<MainUICharacter>().Set("jumpParticle", Prefab("JumpParticle", typeof(ParticleSystem), typeof(AutoDestroy)));
        // A weapon prefab separate from the game scene's, with no skill effects.
        var weapon = Prefab("Weapon", typeof(SpriteRenderer), typeof(WeaponBase));
        weapon.GetComponent<WeaponBase>().spriteRenderer = weapon.GetComponent<SpriteRenderer>();
        // GetChild(0) is Body, the first child Knight makes, so the weapon moves with the body
        // parts.
        Make<CharacterWeapon>("CharacterWeapon", costume.transform.GetChild(0)).Set("weaponObjSrc", weapon);
    }

    /// <summary>Page 0: the weapon grid (16 slots, four a row), the equipped weapon's panel and the weapon popup.</summary>
    static void InventoryPage(RectTransform page, CharacterWeapon charWeapon)
    {
        // UI_Inventory sits on the page object itself.
        var inventory = page.gameObject.AddComponent<UI_Inventory>();
        // The grid manager's object is also stored as weaponScrollObj.
        var grid = UI<EquipmentSlotManager>("weaponScrollObj", page);
        // The slot prefab the grid copies, with an Image and a Button.
        var slot = UIPrefab("EquipmentSlot", typeof(Image), typeof(Button), typeof(EquipmentSlot)).GetComponent<EquipmentSlot>();
        Fill<Image>(slot, slot.transform, "bgSlotBoxImage", "equipmentImage", "skillIconImage", "expImage");
        Fill<Text>(slot, slot.transform, "equipmentNameText", "equipmentLevelText", "tierText", "levelText", "haveCount");
        Fill<Transform>(slot, slot.transform, "panelTransform");
        Objs(slot, slot.transform, "equippedObj", "lockBlackObj", "isNewObj", "expBarObj", "expFullObj");
        // Four background sprites, one per grade.
        Arts(slot, "UI/EquipmentSlot", "bgCommonSprite", "bgRareSprite", "bgUniqueSprite", "bgLegendarySprite");
        var royal = UI("LegendaryCheck", page).transform;
        // Four row parents, Row0 to Row3, take the slots; the legendary check gets four lit and
        // four unlit texts.
        grid.Set("gridTrans", Row<Transform>("Row", grid.transform, 4)).Set("equipmentSlotSrc", slot.gameObject)
            .Set("checkTextActives", Row<Text>("Check_on", royal, 4)).Set("checkTextInActives", Row<Text>("Check_off", royal, 4));

        // The equipped weapon's panel lives under Info.
        var info = UI("Info", page).transform;
        inventory.Set("weaponSlotManager", grid).Set("weaponScrollObj", grid.gameObject).Set("charWeapon", charWeapon);
        Fill<Image>(inventory, info, "upgradeFlashImage", "nowExpImage", "weaponImage", "infoBgImage", "skillIconImage");
        Fill<ParticleSystem>(inventory, info, "upgradeParticle");
        Fill<Transform>(inventory, info, "upgradeSlotTrans");
        Fill<Text>(inventory, info, "infoNameText", "atkValueText", "royalPowerText", "royalAtkValueText", "levelText", "expText", "classText",
            "upgradePrice", "upgradeInactivePrice");
        Arts(inventory, "UI/Inventory", "infoSpriteCommon", "infoSpriteEpic", "infoSpriteUnique", "infoSpriteLegendary");
        Objs(inventory, info, "expFullObj", "upgradeBtn", "upgradeBtnInactive", "royalInfoObj");
        ((GameObject)Get(inventory, "royalInfoObj")).SetActive(false);
        ((Image)Get(inventory, "upgradeFlashImage")).gameObject.SetActive(false);

        // The weapon popup sits on the page and is hidden once filled.
        var popup = UI("WeaponInfoPopup", page, typeof(CanvasGroup), typeof(WeaponInfoPopup)).GetComponent<WeaponInfoPopup>();
        var t = popup.transform;
        popup.Set("canvasGroup", popup.GetComponent<CanvasGroup>());
        Fill<ParticleSystem>(popup, t, "upgradeParticle");
        Fill<Image>(popup, t, "slotBgImage", "weaponImage", "expImageTop", "skillIcon", "upgradeFlashImage");
        Fill<Text>(popup, t, "classText", "nameText", "expText", "priceText", "priceText2", "weaponLevelText", "weaponAtkText",
            "weaponNextAtkText", "weaponRoyalPowerText", "weaponNextRoyalPowerText");
        Fill<RectTransform>(popup, t, "upgradeSlotTrans", "panelRectTransform", "arrowUpImageTrans");
        Objs(popup, t, "upgradeButtonObj", "equipButtonObj", "upgradeDisableButtonObj", "equipDisableButtonObj");
        Arts(popup, "UI/WeaponInfo", "uiBoxCommonSprite", "uiBoxEpicSprite", "uiBoxUniqueSprite", "uiBoxLegendarySprite");
        // The inventory reaches the popup through this field.
        inventory.Set("weaponInfoPopup", popup);
        popup.gameObject.Off();
    }

    /// <summary>Page 1: the knight's preview, the five equipped slots, the tabs and grids of costume slots, the buy popup.</summary>
    static void DressingRoomPage(RectTransform page)
    {
        // UI_DressingRoom goes on the page object.
        var room = page.gameObject.AddComponent<UI_DressingRoom>();
        // A second knight, separate from the main page's, used for the preview.
        var costume = Knight("Character", page);
        var selected = UI("Selected", page).transform;
        var slotRects = new RectTransform[5];
        // Field names in the same order as slotRects, so slotRects[0] is headSlot's rect.
        string[] kinds = { "headSlot", "clothesSlot", "pantsSlot", "hatSlot", "shieldSlot" };
        for (int i = 0; i < kinds.Length; i++)
        {
            var s = UI<SelectedSlot>(kinds[i], selected);
            Fill<Image>(s, s.transform, "myImage");
            Objs(s, s.transform, "oriIconObj");
            // Each slot goes into the room field of its own name.
            room.Set(kinds[i], s);
            slotRects[i] = (RectTransform)s.transform;
        }

        var manager = UI<CostumeSlotManager>("CostumeSlotManager", page);
        // The costume slot prefab that the manager copies into its grids.
        var slot = UIPrefab("CostumeSlot", typeof(Image), typeof(Button), typeof(CostumeSlot)).GetComponent<CostumeSlot>();
        Fill<Image>(slot, slot.transform, "myImage", "mySlotBgImage", "myInsideImage");
        Fill<Text>(slot, slot.transform, "myNameText", "priceText");
        Objs(slot, slot.transform, "priceTextObj", "coinObj", "diamondObj", "adsObj", "equippedTextObj");
        // As Unity's serializer leaves them: never null.
        slot.myHeadData = new CostumeHeadData();
        slot.myClothesData = new CostumeClothesData();
        slot.myPantsData = new CostumePantsData();
        slot.myHatData = new CostumeHatData();
        slot.myShieldData = new CostumeShieldData();
        manager.Set("costumeSlotSrc", slot.gameObject);
        // Three grids, one per price kind: gold, ad, diamond.
        Fill<Transform>(manager, manager.transform, "gridTransGold", "gridTransAD", "gridTransDia");
        Objs(manager, manager.transform, "lineTemp");
        // Colors tints the outline and the owned inside alike, and the not-owned inside at half
        // strength.
        manager.diamondColor = Colors(new Color(0.3f, 0.8f, 1f));
        manager.goldColor = Colors(new Color(1f, 0.8f, 0.2f));
        manager.adColor = Colors(new Color(0.6f, 1f, 0.4f));

        var tabs = UI("Tabs", page).transform;
        // The buy popup sits under the page and is stored hidden below.
        var buy = UI("buyPopupObj", page, typeof(CostumeBuyPopup)).GetComponent<CostumeBuyPopup>();
        Fill<Image>(buy, buy.transform, "costumeIconImage", "mySlotBgImage", "mySlotInsideBgImage");
        Fill<Text>(buy, buy.transform, "nameText", "priceText");
        Fill<Animator>(buy, buy.transform, "charAnim");
        Fill<Transform>(buy, buy.transform, "panelTrans");
        Objs(buy, buy.transform, "diamondObj", "coinObj", "adsObj");
        // Five tabs match the five slot kinds; characterTransform and hatDisableObjs are
        // one-element arrays.
        room.Set("characterCostume", costume).Set("slotManager", manager).Set("buyPopupObj", buy.gameObject.Off()).Set("buyPopup", buy)
            .Set("activeButtons", Row("Tab_on", tabs, 5)).Set("inActiveButtons", Row("Tab_off", tabs, 5))
            .Set("characterLightBulbTrans", UI("characterLightBulbTrans", page).transform).Set("slotRectTrans", slotRects)
            .Set("characterTransform", new[] { costume.transform }).Set("hatDisableObjs", new[] { UI("hatDisableObj", page) });
    }

    /// <summary>
    /// Unity's Color * float scales all four channels, alpha included: gold (1, 0.8, 0.2, 1) gives
    /// insideHaveNotColor (0.5, 0.4, 0.1, 0.5).
    /// </summary>
    static SlotColor Colors(Color c) => new SlotColor { outlineColor = c, insideHaveColor = c, insideHaveNotColor = c * 0.5f };

    /// <summary>Page 3: the pet slots (three lists by grade), the equipped pet's panel and spawner, the egg draw.</summary>
    static void PetPage(RectTransform page)
    {
        // UI_Pet goes on the page object.
        var pet = page.gameObject.AddComponent<UI_Pet>();
        // Three content parents for the pet lists, named by grade.
        Fill<Transform>(pet, page, "contentTrans", "contentUniqueTrans", "contentLegendaryTrans");
        Fill<Image>(pet, page, "selectedPetIconImage", "legendLeftArrowImage", "legendRightArrowImage");
        Fill<Text>(pet, page, "selectedPetNameText", "selectedPetContentText");
        Objs(pet, page, "getButtonObj", "getFullButtonObj", "infoObj", "messageObj");
        // The pet page has its own PetSpawner; normal and legendary slots use two prefabs built
        // alike.
        pet.Set("petSpawner", Make<PetSpawner>("PetSpawner", page)).Set("petSlotSrc", PetSlotPrefab("PetSlot")).Set("petLegendSlotSrc", PetSlotPrefab("PetLegendSlot"));

        // The egg-draw panel, hidden once filled.
        var gacha = UI("PetGacha", page, typeof(PetGacha)).GetComponent<PetGacha>();
        var t = gacha.transform;
        Fill<Transform>(gacha, t, "numberParentTrans", "petSpawnParentTrans");
        Fill<RectTransform>(gacha, t, "eggTrans");
        Fill<Text>(gacha, t, "countText", "getPetNameText");
        Fill<ParticleSystem>(gacha, t, "getPetParticle");
        Objs(gacha, t, "closeBtnObj");
        // The draw's number prefab is built like the game scene's damage text: DamageText,
        // AutoDestroy and a TMP child.
        var number = UIPrefab("DamageText", typeof(DamageText), typeof(AutoDestroy));
        UI<TextMeshProUGUI>("Text", number.transform);
        // The egg's object is the only entry in petSpawnDisableObjs.
        gacha.Set("textObj", number).Set("petSpawnDisableObjs", new[] { ((RectTransform)Get(gacha, "eggTrans")).gameObject });
        pet.Set("gachaObject", gacha.gameObject.Off());
    }

    /// <summary>
    /// Slot prefab with an Image, a Button and PetSlot, plus four grade backgrounds.
    /// </summary>
    static GameObject PetSlotPrefab(string name)
    {
        var slot = UIPrefab(name, typeof(Image), typeof(Button), typeof(PetSlot)).GetComponent<PetSlot>();
        Fill<Image>(slot, slot.transform, "slotBackGround", "petIcon");
        Fill<Text>(slot, slot.transform, "nameText");
        Objs(slot, slot.transform, "eggIconObj", "selectedObj");
        Arts(slot, "UI/PetSlot", "bgNormalSprite", "bgEpicSprite", "bgUniqueSprite", "bgLegendSprite");
        return slot.gameObject;
    }

    /// <summary>
    /// Page 4: chests, free rewards and packs, the chest panel (GachaSystem) and the gacha tutorial hint;
    /// hidden gives what the go-to-shop tutorial step hides.
    /// </summary>
    static UI_Store StorePage(RectTransform page, GetItemDirection direction, out GameObject tutorial, out GameObject[] hidden)
    {
        // UI_Store goes on the page object.
        var store = page.gameObject.AddComponent<UI_Store>();
        var chests = UI("Chests", page).transform;
        var free = UI("FreeRewards", page).transform;
        var packs = UI("Packs", page).transform;
        // Three free-reward cooldown texts. The pack markers number one per entry of
        // IapManager.PackProductIds, so changing that list changes their count.
        store.Set("getItemDirection", direction).Set("freeCoolTimeTexts", Row<Text>("FreeCoolTime", free, 3))
            .Set("packBoughtObjs", Row("PackBought", packs, IapManager.PackProductIds.Length));
        Objs(store, packs, "starterPackBoughtObj");

        // The chest-opening panel, hidden once filled.
        var gacha = UI<GachaSystem>("GachaSystem", page);
        // Each drawn item is shown in a copy of this slot prefab.
        var item = UIPrefab("GetItemSlot", typeof(GetItemSlot)).GetComponent<GetItemSlot>();
        Fill<Image>(item, item.transform, "weaponImage");
        Fill<Text>(item, item.transform, "nameText", "classText");
        gacha.Set("getItemSlotSrc", item.gameObject);
        Fill<RectTransform>(gacha, gacha.transform, "contentTrans");
        Fill<Image>(gacha, gacha.transform, "chestImage");
        Objs(gacha, gacha.transform, "okButton");
        // One chest sprite per box kind.
        Arts(gacha, "UI/Store", "woodBoxSprite", "silverBoxSprite", "goldBoxSprite");
        store.Set("gachaSystem", gacha);
        gacha.gameObject.Off();

        // The hint sits under Chests, which hidden leaves out, so hiding those objects leaves the
        // hint and the chests in place.
        tutorial = UI("tutorial2GaCha", chests);
        hidden = new[] { free.gameObject, packs.gameObject };
        return store;
    }
}
