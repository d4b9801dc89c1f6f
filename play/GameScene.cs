// The game scene (build index 2) as the editor would have saved it: camera, GameManager, the knight,
// the in-game UI, BuildingManager with the six stage backdrops and their tower, boss and item
// prefabs. Components are added in the order whose Awake/Start the scene relies on: UIGameManager
// wakes before BuildingManager, PlayerController starts before UIGameManager, and the backdrops
// stay inactive until BuildingManager turns one on. No rule of the game lives here.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Static builder whose only public member is Build. Each helper returns what it made, so the
/// caller can hand it to the component field that expects it.
/// </summary>
public static class GameScene
{
    // A floor's size in world units (the numbers Building itself uses for its floors).
    const float W = 9.057971f, H = 3.788043f;

    /// <summary>
    /// The order of steps carries dependencies. The player must exist before the rig gets its
    /// target, and GameUI runs before BuildingManager is made, which keeps the wake order and gives
    /// the tutorial panels a canvas to hang from.
    /// </summary>
    public static void Build()
    {
        // Camera rig: CameraFollow moves the rig; GameManager shakes the position of the object
        // below it and the rotation of the camera below that.
        var follow = Make<CameraFollow>("CameraFollow");
        // A z of -10 puts the camera 10 units behind the z=0 plane the player stands on, so a view
        // along +z sees it; the shake object and camera below inherit this offset.
        follow.gameObject.transform.position = new Vector3(0, 2.6f, -10); // (CameraFollow hides "transform" with a field)
        follow.isFixedUpdate = true;
        // Middle link of the rig: shaking this object's position leaves the rig's own follow
        // position alone, and the camera below still takes its own rotation shake.
        var shake = Obj("cameraModelTrans", follow.gameObject.transform);
        var cam = Make<Camera>("Main Camera", shake.transform);
        // Camera.main looks cameras up by this tag, so code using it reaches this camera.
        cam.tag = "MainCamera";
        // Half the view height in world units. The view is 16 units tall, so it holds about 16 /
        // 3.788 ≈ 4.2 floors.
        cam.orthographicSize = 8;

        var gm = Make<GameManager>("GameManager");
        // Both veils are children of the camera, so they move and shake with it and stay in front
        // of the view wherever the rig goes.
        gm.Set("cameraTrans", cam.transform).Set("cameraModelTrans", shake.transform)
            .Set("whiteBGObj", Veil("whiteBGObj", cam.transform)).Set("blackBGObj", Veil("blackBGObj", cam.transform));
        // Each listed field gets its own self-removing prefab from Fx, named after the field;
        // warningObj is built the same way.
        foreach (var n in new[] { "floorDustParticleObjSrc", "floorDustLeftParticleObjSrc", "floorDustRightParticleObjSrc", "hitSrc", "fireHitSrc",
            "criticalHitSrc", "skillActiveSrc", "skillActiveDustSrc", "skillActiveRedSrc", "skillActiveRedDustSrc", "shieldBounceEffectSrc", "warningObj" })
            gm.Set(n, Fx(n));
        // Runs after the explicit assignments, so only GameManager's ParticleSystem fields still
        // left null get a plain child emitter.
        Emitters(gm);

        var player = Player();
        // The rig tracks the player's root transform.
        follow.targetTrans = player.transform;

        var ui = GameUI();
        // GameUI adds a single Canvas; passing true lets the search look through inactive children
        // as well.
        var canvas = ui.GetComponentInChildren<Canvas>(true).transform;
        var bm = Make<BuildingManager>("BuildingManager");
        // The first tutorial's panels (their buttons call Tutorial0NProgress) and its closing popup.
        for (int i = 1; i <= 4; i++) bm.Set("tutorial0" + i, UI("tutorial0" + i, canvas, typeof(Image)).Off());
        var done = UI("tutorialCompletePopup", canvas, typeof(CanvasGroup), typeof(Image)).Off();
        // Added while the popup is inactive, so Unity holds back this component's Awake until the
        // popup is first activated; its canvasGroup is the popup's own CanvasGroup.
        done.AddComponent<TutorialIngameComplete>().Set("canvasGroup", done.GetComponent<CanvasGroup>());
        // contentTrans becomes a RectTransform child of the popup.
        Fill<RectTransform>(done.GetComponent<TutorialIngameComplete>(), done.transform, "contentTrans");
        // Two floors: one strike clears the landed tower.
        bm.Set("tutorialCompletePopup", done)
            .Set("tutorialBuildingSrc", Tower("TutorialTower", "WoodEffect", 2))
            .Set("itemSrc", Tower("ItemTower", "ItemEffect", 3, typeof(BuildingItem), EBuilding.ITEM, EFloorType.ITEM))
            .Set("backGroundObjs", Stages(bm.transform));
    }

    // ---- the knight -------------------------------------------------------------------------

    static GameObject Player()
    {
        // The physics body, collider and both knight scripts share one root object.
        var player = Obj("Player", null, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(PlayerController), typeof(Character));
        player.layer = LayerMask.NameToLayer("Player");
        // With the collider offset set below, this y is the feet: the box spans y -2.9 to -0.9.
        player.transform.position = new Vector3(0, -2.9f, 0);
        var body = player.GetComponent<Rigidbody2D>();
        body.mass = 100; // Character's 1500 jump impulse then lifts it at 15 units/s, about 11 units high
        body.isKinematic = true;
        var box = player.GetComponent<BoxCollider2D>();
        box.size = new Vector2(1, 2);
        // An offset of half the height lifts the 1×2 box so its bottom edge sits at the pivot,
        // running from 0 to 2 above the player's position.
        box.offset = new Vector2(0, 1);
        // Fx gives the dust prefab an AutoDestroy, so each spawned copy removes itself.
        player.GetComponent<Character>().Set("jumpParticleSrc", Fx("JumpDust"));

        // The model: animator, costume parts, shield, weapon holder.
        var model = Obj("Model", player.transform, typeof(Animator));
        // The shield is its own object with ShieldBase and CharacterShield. It is made before the
        // costume so its SpriteRenderer can go into shieldSR, and it stays out of the costume
        // parts filled next.
        var shield = Obj("Shield", model.transform, typeof(SpriteRenderer), typeof(ShieldBase), typeof(CharacterShield));
        var costume = model.AddComponent<CharacterCostume>().Set("shieldSR", shield.GetComponent<SpriteRenderer>());
        // One SpriteRenderer child per name under the model, each held by the CharacterCostume
        // field of the same name.
        Fill<SpriteRenderer>(costume, model.transform, "hatSR", "headSR", "neckSR", "bodySR", "leftArmSR", "leftElbowSR", "leftHandSR", "rightArmSR",
            "rightElbowSR", "rightHandSR", "buttSR", "leftFootSR", "leftLeg2SR", "leftLeg1SR", "rightFootSR", "rightLeg2SR", "rightLeg1SR");
        // The weapon holder is a child of the model, so it moves with it; its weaponObjSrc is the
        // prefab Weapon builds.
        Make<CharacterWeapon>("CharacterWeapon", model.transform).Set("weaponObjSrc", Weapon());
        // PetSpawner hangs from the player root, not from the model.
        Make<PetSpawner>("PetSpawner", player.transform);

        // The jump skill's slash flies up through the floors above (a trigger).
        var slash = Prefab("SkillSlash", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Skill), typeof(SkillSlash));
        // Kinematic, so gravity and forces don't move the slash.
        slash.GetComponent<Rigidbody2D>().isKinematic = true;
        var slashBox = slash.GetComponent<BoxCollider2D>();
        // A trigger reports overlaps without pushing the floors it passes through.
        slashBox.isTrigger = true;
        // Same 1.5×2 size as the slash sprite below, so the hit area matches what is drawn.
        slashBox.size = new Vector2(1.5f, 2);
        Make<SpriteRenderer>("Sprite", slash.transform).sprite = Art("Skill/Slash", 1.5f, 2);

        var pc = player.GetComponent<PlayerController>();
        // An empty array stands in for null here. The lightning object and the spear particle both
        // start inactive under the player.
        pc.Set("ghostMaterials", new Material[0]).Set("lightningPaGicPaGicObj", Obj("lightningPaGicPaGicObj", player.transform).Off())
            .Set("hitParticle01Src", Fx("hitParticle01Src")).Set("hitParticle02Src", Fx("hitParticle02Src")).Set("hitParticle03Src", Fx("hitParticle03Src"))
            .Set("spearChangeParticle", Obj("spearChangeParticle", player.transform, typeof(ParticleSystem)).Off().GetComponent<ParticleSystem>())
            .Set("skillEffectSrc", slash);
        // Build takes the rig target from this returned root.
        return player;
    }

    /// <summary>
    /// Builds the weapon prefab and its skill effects (magic circle, bomb, thunder and the animated
    /// effect prefabs), all held by WeaponBase.
    /// </summary>
    static GameObject Weapon()
    {
        var weapon = Prefab("Weapon", typeof(SpriteRenderer), typeof(WeaponBase));
        var wb = weapon.GetComponent<WeaponBase>();
        // The prefab's own SpriteRenderer, assigned directly through the public field.
        wb.spriteRenderer = weapon.GetComponent<SpriteRenderer>();
        var circle = Prefab("MagicCircle", typeof(MagicCircle));
        Make<SpriteRenderer>("Ring", circle.transform);
        // Fx puts AutoDestroy first, so GetComponent<AutoDestroy> on the next line finds it.
        var thunder = Fx("ThunderParticle", typeof(ThunderParticle));
        // 1.2 is later than every event time in the Strike clip below; the latest is 0.6.
        thunder.GetComponent<AutoDestroy>().duration = 1.2f;
        // It strikes while the skill holds time still, so its animation runs on real time.
        Clip(thunder, "Strike", 1, (0.1f, "OnCharacterWhite"), (0.2f, "Blink"), (0.4f, "ThunderBomb"), (0.4f, "ThunderDust"), (0.6f, "OnCharacterBlink"))
            .updateMode = AnimatorUpdateMode.UnscaledTime;
        // Puts the self-removal on the same unscaled clock as the clip, so both count real time
        // while time is held still.
        thunder.GetComponent<AutoDestroy>().isUnscaleTime = true;
        // The thunder holds its own bomb and dust prefabs, apart from the weapon's thunderBomb
        // field set below.
        thunder.GetComponent<ThunderParticle>().Set("thunderBombSrc", Fx("ThunderBomb")).Set("thunderDustSrc", Fx("ThunderDust"));
        wb.Set("magicCircleSrc", circle).Set("magicBombSrc", Prefab("MagicBomb", typeof(Animator)))
            .Set("dragonSprite", Art("Weapon/Dragon")).Set("thunderParticleObj", thunder);
        // Ten effect fields, each an Animator prefab that removes itself; dragonHeadObj is built
        // the same way.
        foreach (var n in new[] { "axeMan01Src", "axeMan02Src", "axeMan03Src", "axeMan04Src", "thunderBomb", "redSparkSrc01", "redSparkSrc02",
            "redSparkSrc03", "superExplosionSrc", "dragonHeadObj" })
            wb.Set(n, Fx(n, typeof(Animator)));
        return weapon;
    }

    // ---- the in-game UI ---------------------------------------------------------------------

    static UIGameManager GameUI()
    {
        // Every panel below is parented to the canvas made next, under this root.
        var ui = Make<UIGameManager>("UIGameManager");
        var c = (RectTransform)UI("Canvas", ui.transform, typeof(Canvas)).transform;
        // A 1080×1920 canvas, a 9:16 portrait layout.
        c.sizeDelta = new Vector2(1080, 1920);
        // mainObj holds the in-play HUD, and its CanvasGroup is also stored as mainCanvasGroup.
        var main = UI("mainObj", c, typeof(CanvasGroup));
        var m = main.transform;

        // The three buttons, wired as in the scene: attack (slide: weapon skill), jump (slide: jump
        // skill), shield (hold).
        var attack = Button(ui, "attackSlideCustomButton", m, ui.Attack, null, ui.SkillOn);
        // The lambda reads PlayerController.Instance only when the slide fires, not while the
        // scene is being built.
        var jump = Button(ui, "jumpSlideCustomButton", m, ui.JumpReady, ui.Jump, () => PlayerController.Instance.SlideJumpSkill());
        // The shield is a hold button: ShieldOn on press, ShieldOff on release, nothing on a
        // slide.
        var shield = Button(ui, "shieldCustomButton", m, ui.ShieldOn, ui.ShieldOff, null);
        // Button already stored this button as shieldCustomButton, and the same object also fills
        // shieldSlideCustomButton; the cooldown image is a child of it.
        ui.Set("shieldSlideCustomButton", shield).Set("shieldCooltimeImage", UI<Image>("shieldCooltimeImage", shield.transform));

        Fill<Image>(ui, m, "gameProgressTopImage");
        // These three full-screen overlays hang from the canvas, not from mainObj, so mainObj's
        // CanvasGroup alpha does not reach them.
        Fill<Image>(ui, c, "bloodScreenImage", "whiteScreenImage", "blackScreenImage");
        Fill<Text>(ui, m, "scoreText", "waveNumText");
        Fill<RectTransform>(ui, m, "heartPivotTrans", "heartTargetTrans", "coinUITrans", "diamondUITrans", "leftMoveBtnTrans",
            "rightMoveBtnTrans", "waveArrowRectTransform");
        // The touch blocker also sits directly under the canvas.
        Objs(ui, c, "touchblockObj");
        // Four hearts, four blanks and six boss-kill icons, one icon for each stage and boss built
        // in Stages.
        ui.Set("hearts", Row("heart", m, 4)).Set("blanks", Row("blank", m, 4)).Set("bossKillIconObj", Row("bossKillIcon", m, 6))
            .Set("mainObj", main).Set("mainCanvasGroup", main.GetComponent<CanvasGroup>())
            .Set("myCurve", AnimationCurve.Linear(0, 0, 1, 1)).Set("eventSystem", Make<EventSystem>("EventSystem"));
        // Each skill fills three fields by composed name. For example, "critical" gives
        // criticalSkillColor, criticalSkillSliderSprite from UI/criticalSlider, and
        // criticalSkillSprite from UI/critical.
        foreach (var n in new[] { "critical", "onePunch", "giganTic", "magicSpell" })
            ui.Set(n + "SkillColor", Color.white).Set(n + "SkillSliderSprite", Art("UI/" + n + "Slider")).Set(n + "SkillSprite", Art("UI/" + n));
        Arts(ui, "UI", "attackOriginalSprite", "skillSprite", "clearCharSprite");

        // Floor hp bar, stage banner, boss banner, combo.
        var floorHp = UI("floorHpObj", m);
        // The bar is a child of floorHpObj and the top image a child of the bar, so hiding
        // floorHpObj hides all three.
        var bar = UI("floorHpBarTrans", floorHp.transform);
        ui.Set("floorHpObj", floorHp).Set("floorHpBarTrans", bar.transform).Set("floorHpTopImage", UI<Image>("floorHpTopImage", bar.transform));
        Fill<Text>(ui, floorHp.transform, "floorHpText");
        // The stage banner's CanvasGroup is stored beside its transform.
        var stageName = UI("stageNameTrans", m, typeof(CanvasGroup));
        ui.Set("stageNameTrans", stageName.transform).Set("stageNameCanvasGroup", stageName.GetComponent<CanvasGroup>());
        Fill<RectTransform>(ui, stageName.transform, "gameStartTextTrans");
        Fill<Text>(ui, stageName.transform, "waveTextText", "stageNameText");
        // The boss message and its shadow are separate siblings, both saved inactive.
        ui.Set("bossMessageTrans", UI("bossMessageTrans", m).Off().transform).Set("bossMessageShadowTrans", UI("bossMessageShadowTrans", m).Off().transform);
        var combo = UI("comboTrans", m, typeof(CanvasGroup));
        var comboPro = UI<TextMeshProUGUI>("comboTextPro", combo.transform);
        // A fresh empty gradient preset, so the field holds an object rather than null.
        comboPro.colorGradientPreset = ScriptableObject.CreateInstance<TMP_ColorGradient>();
        // Each colour array has two entries, with white first in the two gradients.
        ui.Set("comboTrans", combo.transform).Set("comboCanvas", combo.GetComponent<CanvasGroup>()).Set("comboTextPro", comboPro)
            .Set("gradientLeftColor", new[] { Color.white, Color.yellow }).Set("gradientRightColor", new[] { Color.white, Color.red })
            .Set("outlineColor", new[] { Color.black, Color.red });
        Fill<Text>(ui, combo.transform, "comboText");

        // Rewards: coin/diamond messages, the reward icons that fly to the counters, hearts from a pet.
        var direction = UI<GetItemDirection>("getItemDirectionManager", m)
            .Set("coinIconSrc", UIPrefab("CoinIcon", typeof(Image))).Set("diamondIconSrc", UIPrefab("DiamondIcon", typeof(Image)))
            .Set("coinTarget", Get(ui, "coinUITrans")).Set("diamondTarget", Get(ui, "diamondUITrans"));
        // The coin message prefab gets a Text child; AutoDestroy removes each spawned copy.
        var coinText = UIPrefab("CoinText", typeof(CoinText), typeof(AutoDestroy));
        UI<Text>("Text", coinText.transform);
        var heart = UIPrefab("Heart", typeof(Image), typeof(HeartMove));
        // A straight 0→1 curve for the heart's flight.
        heart.GetComponent<HeartMove>().animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
        // The three damage-text prefabs are built alike and differ only by name; damagePosTrans is
        // a plain point under the canvas.
        ui.Set("getItemDirectionManager", direction).Set("getCoinMsgObjSrc", coinText).Set("heartSrc", heart)
            .Set("damageTextSrc", DamageText("DamageText")).Set("damageBonusTextSrc", DamageText("DamageBonusText"))
            .Set("damageCriticalTextSrc", DamageText("DamageCriticalText")).Set("damagePosTrans", UI("damagePosTrans", c).transform);

        // Pause popup with its sound/music toggles and credit.
        var pause = UI("pausePopupObj", c, typeof(Image)).Off();
        ui.Set("pausePopupObj", pause);
        // The sound and music toggles and the credit live inside the pause popup, though they are
        // UIGameManager's fields.
        Objs(ui, pause.transform, "soundOn", "soundOff", "musicOn", "musicOff", "CreditObj");
        ((GameObject)Get(ui, "CreditObj")).Off();

        // The "one more" (revive) offer.
        var onemore = UI("onemorePopup", c, typeof(CanvasGroup), typeof(Image)).Off();
        // noThanksGroup is a CanvasGroup child of the offer popup.
        ui.Set("onemorePopup", onemore).Set("onemorePopupCanvasGroup", onemore.GetComponent<CanvasGroup>())
            .Set("noThanksGroup", UI<CanvasGroup>("noThanksGroup", onemore.transform));
        Fill<Image>(ui, onemore.transform, "onemoreTimeLimitImage");

        // The result screen; ScoreScene fades its parts in when UIGameManager shows it.
        var score = UI("scoreObj", c, typeof(Image)).Off();
        var s = score.transform;
        ui.Set("scoreObj", score);
        // Six result texts under the score screen, each filled by field name.
        Fill<Text>(ui, s, "endScoreText", "getCoinTotalText", "getCoinADSRatioText", "getCoinADSRatioText2", "getCoinADSValueText", "gameoverText");
        Fill<Image>(ui, s, "otlImage");
        // Ad-coin buttons for the with-ads and no-ads cases, plus the doubled and not-doubled coin
        // labels; only the already-got button is saved hidden.
        Objs(ui, s, "getAdsCoinBtnObj", "getAdsCoinBtnObjNoAds", "gotAdsCoinBtnObj", "getCoinDouble", "getCoinNotDouble");
        ((GameObject)Get(ui, "gotAdsCoinBtnObj")).Off();
        // characterTrans is a CanvasGroup despite its name. The three groups are created in the
        // order best, coins, buttons.
        score.AddComponent<ScoreScene>().Set("characterTrans", UI<CanvasGroup>("characterTrans", s))
            .Set("canvasGroups", new[] { "best", "coins", "buttons" }.Select(n => UI<CanvasGroup>(n, s)).ToArray());

        // The ending: fireworks and scrolling credits, skippable once the game was cleared before.
        var clear = UI("gameclearCanvasGroup", c, typeof(CanvasGroup)).Off();
        // The CanvasGroup is stored, not its object. The fireworks object is a sibling under the
        // canvas, saved inactive.
        ui.Set("gameclearCanvasGroup", clear.GetComponent<CanvasGroup>())
            .Set("fireworksParticleObj", Obj("fireworksParticleObj", c, typeof(ParticleSystem)).Off());
        Fill<RectTransform>(ui, clear.transform, "creditTrans");
        Objs(ui, clear.transform, "skipBtn");

        // Runs last, so every explicit assignment above is made first and only the ParticleSystem
        // fields still null get an emitter; no emitter is made for a field that a later Set would
        // replace.
        Emitters(ui);
        // The UI camera is a child of the UI root.
        ui.uiCamera = Make<Camera>("UICamera", ui.transform);
        return ui;
    }

    /// <summary>A slide button laid out as UIGameManager's are: icon, slide fill, swipe bar, glow, arrow.</summary>
    static CustomButton Button(Component ui, string field, Transform parent, UnityAction down, UnityAction up, UnityAction slide)
    {
        // The Image on the button object takes the touches, and CustomButton goes on the same
        // object.
        var b = UI(field, parent, typeof(Image)).AddComponent<CustomButton>();
        // The swipe bar serves both as swipeImage and, through its transform, as
        // slideRectransform.
        var bar = UI<Image>("swipeImage", b.transform);
        b.targetImage = UI<Image>("targetImage", b.transform);
        b.targetSlideImage = UI<Image>("targetSlideImage", b.transform);
        b.swipeImage = bar;
        b.glowImage = UI<Image>("glowImage", b.transform);
        b.slideArrowImage = UI("slideArrowImage", b.transform, typeof(Image));
        // Each action is wrapped in its own UnityEvent; a null action gives an event with no
        // listeners.
        b.Set("slideRectransform", bar.transform).Set("onDownEvent", Event(down)).Set("onUpEvent", Event(up)).Set("onSlideEvent", Event(slide));
        // Stores the button in ui's field that has the same name as the object, so callers receive
        // it already wired.
        ui.Set(field, b);
        return b;
    }

    /// <summary>
    /// Always returns a new event and never null, so invoking it for an unused gesture does
    /// nothing.
    /// </summary>
    static UnityEvent Event(UnityAction call)
    {
        var e = new UnityEvent();
        if (call != null) e.AddListener(call);
        return e;
    }

    /// <summary>
    /// Names carry a zero-based suffix: Row("heart", m, 4) makes heart0 to heart3, each with an
    /// Image.
    /// </summary>
    static GameObject[] Row(string name, Transform parent, int count) =>
        Enumerable.Range(0, count).Select(i => UI(name + i, parent, typeof(Image))).ToArray();

    /// <summary>
    /// Damage-number prefab: DamageText and AutoDestroy on the root, and a TextMeshPro child named
    /// Text.
    /// </summary>
    static GameObject DamageText(string name)
    {
        var p = UIPrefab(name, typeof(DamageText), typeof(AutoDestroy));
        UI<TextMeshProUGUI>("Text", p.transform);
        return p;
    }

    // ---- stages, towers, bosses ---------------------------------------------------------------

    // Each backdrop: its StageInfo, colour, and the towers it spawns (field:FloorBreakEffect), in the
    // order First/Second/Third Normal, Special — then its boss.
    static readonly (string info, Color color, string towers)[] stages =
    {
        ("StageForestInfo", new Color(0.55f, 0.8f, 0.55f), "woodBuildingSrc:WoodEffect mushroomSrc:MushroomEffect wood2BuildingSrc:WoodEffect2 slimeSrc:SlimeBigEffect wood3BuildingSrc:WoodEffect3 flowerSrc:FlowerEffect"),
        ("StageDeepSeatInfo", new Color(0.2f, 0.4f, 0.7f), "fish01Src:FishEffect fuguSrc:FuguEffect fish02Src:Fish2Effect squidSrc:SquidEffect fish03Src:Fish3Effect whaleSrc:WhaleEffect"),
        ("StageSkyInfo", new Color(0.55f, 0.8f, 1f), "cloud01Src:CloudEffect birdSrc:BirdEffect cloud02Src:Cloud2Effect wingSlimeSrc:WingSlimeEffect cloud03Src:Cloud3Effect rocketSrc:RocketEffect"),
        ("StageDesertInfo", new Color(0.95f, 0.85f, 0.5f), "cactus01Src:CactusEffect ammoSrc:AmmoniteEffect cactus02Src:Cactus2Effect cobraSrc:CobraEffect cactus03Src:Cactus3Effect scorpionSrc:ScorpionEffect"),
        ("StageSteamPunkInfo", new Color(0.6f, 0.45f, 0.3f), "level01Src:Gear1Effect type01Src:Clock1Effect level02Src:Gear2Effect type02Src:Car1Effect level03Src:Gear3Effect type03Src:AirShip1Effect"),
        ("StageHellInfo", new Color(0.4f, 0.1f, 0.1f), "level01Src:Skull1Effect type01Src:Stone1Effect level02Src:Skull2Effect type02Src:Eye1Effect level03Src:Skull3Effect type03Src:Spider1Effect"),
    };

    /// <summary>
    /// Builds one inactive backdrop per stages entry. Index i also picks bosses[i], so both arrays
    /// must stay in the same stage order.
    /// </summary>
    static GameObject[] Stages(Transform parent)
    {
        // Same order as stages: Forest, DeepSeat, Sky, Desert, SteamPunk, Hell.
        var bosses = new Func<GameObject>[] { RoseBoss, SubmarineBoss, EagleBoss, SphinxBoss, TrainBoss, DevilBoss };
        return stages.Select((st, i) =>
        {
            // The object name drops "Info" from the type name, so StageForestInfo gives
            // StageForest.
            var bg = Obj(st.info.Replace("Info", ""), parent).Off();
            // The StageInfo subclass is found by name, and the cast needs the type to derive from
            // StageInfo.
            var info = (StageInfo)bg.AddComponent(GameType(st.info));
            info.bgColor = st.color;
            // Each token splits at its colon. For example, "mushroomSrc:MushroomEffect" fills
            // mushroomSrc with Tower("mushroomSrc_MushroomEffect", "MushroomEffect"), a five-floor
            // normal tower.
            foreach (var t in st.towers.Split(' ')) info.Set(t.Split(':')[0], Tower(t.Replace(':', '_'), t.Split(':')[1]));
            // Only the forest's StageInfo names its boss field bossRoseSrc; the other five use
            // bossSrc. bosses[i]() builds that stage's boss here.
            info.Set(i == 0 ? "bossRoseSrc" : "bossSrc", bosses[i]());
            // Each stage's own ParticleSystem fields that are still null get emitters.
            Emitters(info);
            return bg;
        }).ToArray();
    }

    /// <summary>
    /// Passing true makes Assembly.GetType throw instead of returning null when no type of that
    /// full name exists in Floor's assembly. The names here carry no namespace.
    /// </summary>
    static Type GameType(string name) => typeof(Floor).Assembly.GetType(name, true);

    /// <summary>A tower: a falling Building whose floors, stacked by Building itself, carry Floor and their break effect.</summary>
    static GameObject Tower(string name, string effect, int floors = 5, Type kind = null, EBuilding type = EBuilding.NORMAL, EFloorType floorType = EFloorType.NORMAL) =>
        TowerOf(name, FloorOf(name + "Floor", effect, floorType), floors, kind, type);

    /// <summary>
    /// The defaults suit a boss: one floor and EBuilding.BOSS. Tower passes five floors and NORMAL
    /// instead.
    /// </summary>
    static GameObject TowerOf(string name, GameObject floor, int floors = 1, Type kind = null, EBuilding type = EBuilding.BOSS)
    {
        // kind replaces Building, so it must derive from Building for GetComponent<Building> below
        // to find it.
        var t = Prefab(name, typeof(Rigidbody2D), typeof(BoxCollider2D), kind ?? typeof(Building));
        t.layer = LayerMask.NameToLayer("Building");
        // The tower's own collider is one floor's size, W × H, centred on its origin.
        t.GetComponent<BoxCollider2D>().size = new Vector2(W, H);
        var b = t.GetComponent<Building>();
        b.myBuildingType = type;
        // Every entry is the same floor prefab: with floors = 5, the list holds five references to
        // one object.
        b.floorObjs = Enumerable.Repeat(floor, floors).ToList();
        return t;
    }

    /// <summary>One floor: Floor (or a subclass), its break effect, a collider on layer "Floor" standing on the
    /// floor's origin, and its art on a "Sprite" child (the size Building reads for the floor height).</summary>
    static GameObject FloorOf(string name, string effect, EFloorType type = EFloorType.NORMAL)
    {
        // The root carries Floor and the break-effect type that effect names, resolved through
        // GameType.
        var f = Prefab(name, typeof(BoxCollider2D), typeof(Floor), GameType(effect));
        f.layer = LayerMask.NameToLayer("Floor");
        var box = f.GetComponent<BoxCollider2D>();
        box.size = new Vector2(W, H);
        // Half of H lifts the box so it runs from y 0 to about 3.79 above the floor's origin.
        box.offset = new Vector2(0, H / 2);
        // The art is sized W × H and loaded from Floor/ plus the floor's name.
        Obj("Sprite", f.transform, typeof(SpriteRenderer), typeof(Animator)).GetComponent<SpriteRenderer>().sprite = Art("Floor/" + name, W, H);
        // An empty sprite array instead of null; myType marks the floor as normal or item.
        f.GetComponent<Floor>().Set("sprites", new Sprite[0]).myType = type;
        return f;
    }

    static GameObject RoseBoss()
    {
        // The vine grows under a root that VineGenerate scales; its clip makes it hurt for a moment.
        var vine = Prefab("Vine", typeof(AutoDestroy));
        // 3 is longer than the 1.5 given for the Grow clip below.
        vine.GetComponent<AutoDestroy>().duration = 3;
        var stem = Obj("Stem", vine.transform, typeof(BoxCollider2D), typeof(Vine));
        // A trigger, so the vine reports overlaps without pushing anything.
        stem.GetComponent<BoxCollider2D>().isTrigger = true;
        stem.GetComponent<BoxCollider2D>().size = new Vector2(1, 4);
        // col points at the same collider that the clip's events turn on and off.
        stem.GetComponent<Vine>().Set("col", stem.GetComponent<BoxCollider2D>());
        // The collider is on from 0.5 to 1.2, so the vine hurts for 0.7 of the clip's 1.5.
        Clip(stem, "Grow", 1.5f, (0.5f, "EnableCollider"), (0.5f, "ParticlePlay"), (1.2f, "DisableCollider"));
        // Uses TowerOf's defaults: a single floor and the BOSS type.
        var boss = TowerOf("BossRose", FloorOf("BossRoseFloor", "FlowerBossEffect"), kind: typeof(BuildingRoseBoss));
        boss.GetComponent<BuildingRoseBoss>().Set("vineSrc", vine);
        return boss;
    }

    static GameObject SubmarineBoss()
    {
        var bomb = Prefab("PoisonBomb", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(FloorPoison), typeof(PoisonEffect));
        // Put on layer Floor, like the floors.
        bomb.layer = LayerMask.NameToLayer("Floor");
        bomb.GetComponent<CircleCollider2D>().isTrigger = true;
        Obj("Sprite", bomb.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Art("Boss/PoisonBomb", 1, 1);
        bomb.GetComponent<FloorPoison>().Set("sprites", new Sprite[0]);
        // PoisonEffect's tempParticle is its own self-removing explosion prefab.
        bomb.GetComponent<PoisonEffect>().Set("tempParticle", Fx("PoisonExplosion"));
        var boss = TowerOf("BossSubmarine", FloorOf("BossSubmarineFloor", "SubmarineEffect"), kind: typeof(BuildingBossSubmarine));
        // The boss spawns from a point just below its centre (see Below).
        boss.GetComponent<BuildingBossSubmarine>().Set("poisonBuildSrc", bomb).Set("spawnPosTrans", Below(boss));
        return boss;
    }

    static GameObject EagleBoss()
    {
        // The egg is an ordinary one-floor tower with the eagle's break effect and the NORMAL
        // type.
        var egg = Tower("EagleEgg", "EagleEffect", 1);
        var boss = TowerOf("BossEagle", FloorOf("BossEagleFloor", "EagleEffect"), kind: typeof(BuildingBossEagle));
        boss.GetComponent<BuildingBossEagle>().Set("eggSrc", egg).Set("spawnPosTrans", Below(boss));
        return boss;
    }

    static GameObject SphinxBoss()
    {
        // The sphinx fades between three sprites of its floor (original, gold, invincible).
        var floor = FloorOf("BossSphinxFloor", "SphinxEffect");
        // FloorOf made this Sprite child; the gold and invincible art are extra renderers placed
        // under it.
        var sprite = floor.transform.Find("Sprite");
        Make<SpriteRenderer>("Gold", sprite).sprite = Art("Boss/SphinxGold", W, H);
        Make<SpriteRenderer>("Invincible", sprite).sprite = Art("Boss/SphinxInvincible", W, H);
        // GetComponent followed by .gameObject hands back the tower root after the three sprites
        // are set.
        return TowerOf("BossSphinx", floor, kind: typeof(BuildingBossSphinx)).GetComponent<BuildingBossSphinx>()
            .Set("originalSphinxSprite", Art("Boss/Sphinx")).Set("goldSphinxSprite", Art("Boss/SphinxGold")).Set("invinsibleSphinxSprite", Art("Boss/SphinxInvincible"))
            .gameObject;
    }

    /// <summary>
    /// The train needs nothing beyond its floor and BuildingBossTrain.
    /// </summary>
    static GameObject TrainBoss() => TowerOf("BossTrain", FloorOf("BossTrainFloor", "TrainEffect"), kind: typeof(BuildingBossTrain));

    static GameObject DevilBoss()
    {
        // The devil's floor carries its afterimage and the "Attack" sprite it shows while slamming.
        var floor = FloorOf("BossDevilFloor", "DevilEffect");
        var sprite = floor.transform.Find("Sprite");
        // GhostSprites goes on the Sprite child that FloorOf made.
        sprite.gameObject.AddComponent<GhostSprites>();
        Make<SpriteRenderer>("Attack", sprite);
        // DevilEffect is on the floor because FloorOf added the type named "DevilEffect".
        floor.GetComponent<DevilEffect>().Set("effect", Fx("DevilDestroy"));
        var fireball = Prefab("FireBall", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(FloorFireBall));
        fireball.layer = LayerMask.NameToLayer("Floor");
        fireball.GetComponent<CircleCollider2D>().isTrigger = true;
        // Radius 0.5 matches the 1 × 1 sprite below.
        fireball.GetComponent<CircleCollider2D>().radius = 0.5f;
        Make<SpriteRenderer>("Sprite", fireball.transform).sprite = Art("Boss/FireBall", 1, 1);
        fireball.GetComponent<FloorFireBall>().Set("sprites", new Sprite[0]);
        var circle = Prefab("DevilMagicCircle");
        Make<SpriteRenderer>("Ring", circle.transform);
        var boss = TowerOf("BossDevil", floor, kind: typeof(BuildingBossDevil));
        // Field names stand as BuildingBossDevil spells them; the two spark prefabs go in one
        // array.
        boss.GetComponent<BuildingBossDevil>().Set("fireballSrc", fireball).Set("magicCirlceSrc", circle).Set("teleportSmokeSrc", Fx("TeleportSmoke"))
            .Set("sparkParticles", new[] { Fx("Spark01"), Fx("Spark02") });
        return boss;
    }

    static Transform Below(GameObject boss)
    {
        // The point sits 1.5 below the boss's origin. The boss collider is centred there with a
        // half height of H/2 ≈ 1.89, so the point is still inside its lower part.
        var t = Obj("SpawnPos", boss.transform).transform;
        t.localPosition = new Vector3(0, -1.5f, 0);
        return t;
    }

    // ---- small things ---------------------------------------------------------------------------

    /// <summary>An effect prefab that removes itself (as the scene's particle prefabs do).</summary>
    static GameObject Fx(string name, params Type[] more) => Prefab(name, more.Prepend(typeof(AutoDestroy)).ToArray());

    /// <summary>Gives every ParticleSystem field still empty an emitter of its name under the component.</summary>
    static void Emitters(Component c)
    {
        // Walks the public and private instance fields of the component's own type. Private fields
        // declared on a base class are not returned, so those stay as they are.
        foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            if (f.FieldType == typeof(ParticleSystem) && f.GetValue(c) as ParticleSystem == null)
                f.SetValue(c, Make<ParticleSystem>(f.Name, c.transform));
    }

    /// <summary>A full-screen sprite in front of the camera (the skill's flash and dimming), saved inactive.</summary>
    static GameObject Veil(string name, Transform parent)
    {
        var go = Obj(name, parent, typeof(SpriteRenderer)).Off();
        // Camera-local z 5 puts the veil 5 units ahead of the camera: at world z -5 with the rig
        // at -10, it lies between the camera and the sprites at z 0.
        go.transform.localPosition = new Vector3(0, 0, 5);
        // At 20 × 30 units, the veil covers the 16-unit-tall view.
        go.GetComponent<SpriteRenderer>().sprite = Art("BG/" + name, 20, 30);
        return go;
    }
}
