/*
 * Builds the whole game scene in code and returns its root: manager objects under Managers,
 * template objects under an inactive Prefabs holder, and the HUD, board and panels under Canvas.
 * Load keeps the root inactive while it adds components, fills their fields directly or through
 * reflection, and wires buttons to handler methods. It activates the root at the end, so
 * components start with their references already set. Small helpers create named child objects,
 * and every panel is collected into one list that is handed to the UI manager. Generated curves
 * give minion income, level thresholds, shop prices and the grid layout per level.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using StickyFinger;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using Assets.SimpleAndroidNotifications;

/// <summary>
/// The game's scene, built in code as Unity would load it: every object with its components, fields
/// and data, buttons wired to their handlers, prefabs kept under an inactive holder. Art is blank
/// placeholders named after their fields.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Number of cells placed on the grid at load; Layout also adds it to the level when sizing the
    /// grid, so level n is laid out for 6 + n cells.
    /// </summary>
    const int StartCells = 6;
    /// <summary>
    /// Highest level index: the level thresholds and every layout list get Levels + 1 entries,
    /// which is 51 with this value.
    /// </summary>
    const int Levels = 50;
    /// <summary>
    /// Number of minion kinds; each gets a placeholder sprite, a display name and an income value.
    /// </summary>
    const int Kinds = 30;
    /// <summary>
    /// Number of shop buttons built, each with a price 3.5 times the one before.
    /// </summary>
    const int ShopItems = 25;

    /// <summary>
    /// Each call builds a complete new scene and returns its root, already active.
    /// </summary>
    public static GameObject Load()
    {
        PlayerLoop.Reset();
        var scene = new GameObject("Scene");
        // The root stays inactive while components are added beneath it, so their Awake and
        // OnEnable hooks wait for the final SetActive(true), after every field and listener below
        // is assigned.
        scene.SetActive(false);
        // Templates live under an inactive holder, so they are never active in the hierarchy while
        // they stay there.
        Transform prefabs = Make("Prefabs", scene.transform, false).transform;
        Transform managers = Make("Managers", scene.transform).transform;
        Transform canvas = Make("Canvas", scene.transform).transform;

        // Shared objects
        Add<GameManager>("GameManager", managers);
        var ui = Add<UIManager>("UIManager", managers);
        var sound = Add<SoundManager>("SoundManager", managers);
        // This AudioSource, on the sound manager's own object, is the one later handed to Settings
        // as its sound source.
        var soundSource = sound.gameObject.AddComponent<AudioSource>();
        // Fills the sound manager's public Sprite and AudioClip fields with blank placeholders
        // named after each field.
        Placeholders(sound);
        var music = Add<AudioSource>("Music", managers);
        var purchaser = Add<Purchaser>("Purchaser", managers);
        var offerTimer = purchaser.gameObject.AddComponent<LimitedOfferTimer>();
        var bundleAnims = purchaser.gameObject.AddComponent<BundlesBuyBtnsAnimations>();
        // The store's product ids are the application's id and a pack name.
        Application.identifier = purchaser.kProductIDPack1.Substring(0, purchaser.kProductIDPack1.LastIndexOf('.'));
        var tutorial = Add<TutorialManager>("TutorialManager", managers);
        var tutorialPanel = tutorial.gameObject.AddComponent<TutorialAnimationPanel>();
        var rateMe = Add<RateMe>("RateMe", managers);
        var rateMeSpawner = rateMe.gameObject.AddComponent<RateMeBoxSpawner>();
        var sharingSpawner = Add<SharingBoxSpawner>("Share", managers);
        sharingSpawner.gameObject.AddComponent<NativeShare>();
        var share = sharingSpawner.gameObject.AddComponent<Share>();
        var shareReward = sharingSpawner.gameObject.AddComponent<ShareReward>();
        Add<Save>("Save", managers);
        var minions = Add<MinionsManager>("MinionsManager", managers);
        var crates = Add<CratesManager>("CratesManager", managers);
        Placeholders(crates);
        var map = Add<Map>("Map", managers);
        var mapSettings = Add<MapSettings>("MapSettings", managers);
        var levels = Add<LevelSystem>("LevelSystem", managers);
        var particles = Add<LevelParticles>("LevelParticles", managers);
        var achievements = Add<Achievements>("Achievements", managers);
        Placeholders(achievements);
        var effects = Add<Effects>("Effects", managers);
        var settings = Add<Settings>("Settings", managers);
        Placeholders(settings);
        var clicker = Add<Clicker>("Clicker", managers);
        var shop = Add<Shop>("Shop", managers);
        var rescins = Add<RescinsManager>("RescinsManager", managers);
        var notifications = Add<NotificationsManager>("NotificationsManager", managers);
        var pushTest = notifications.gameObject.AddComponent<PushTestNotification>();
        Add<AnalyticsManager>("AnalyticsManager", managers);
        var pollfish = Add<PollfishManager>("PollfishManager", managers);
        var feedback = Add<Feedback>("Feedback", managers);
        var stickySpawner = Add<BoxSpawner>("StickyBoxSpawner", managers);
        var backend = Add<Backend>("Backend", managers);
        var doubleCoins = Add<DoubleCoinsProduction>("DoubleCoinsProduction", managers);
        var mysteryBox = Add<MysteryBox>("MysteryBox", managers);
        var gift = Add<GiftBox>("GiftBox", managers);
        var coinsBox = Add<CoinsBox>("CoinsBox", managers);
        var goldenFinger = Add<GoldenFinger>("GoldenFinger", managers);
        var finger = Add<FingerHelper>("FingerHelper", managers);
        var watchShop = Add<WatchToGetMinionFromShop>("WatchToGetMinionFromShop", managers);
        Add<DeactivateGOWithDelay>("DeactivateGOWithDelay", managers);

        rescins.DisplayShadowOnCells = true;
        // This must come after the identifier is set above, or productName would receive the
        // earlier value.
        rescins.productName = Application.identifier;

        // Prefabs
        GameObject minionPrefab = Make("Minion", prefabs);
        minionPrefab.AddComponent<Minion>();
        minionPrefab.AddComponent<Image>();
        minionPrefab.AddComponent<CanvasGroup>();
        minionPrefab.AddComponent<Animator>();
        GameObject cratePrefab = Make("Crate", prefabs);
        cratePrefab.AddComponent<Image>();
        // The Crate component is created inside the call, so the listener is bound to that same
        // instance's OnClick_Unbox.
        cratePrefab.AddComponent<Button>().onClick.AddListener(cratePrefab.AddComponent<Crate>().OnClick_Unbox);
        GameObject fusionPrefab = Make("Fusion", prefabs);
        var fusionClip = new AnimationClip();
        // Half a second into the clip, an animation event calls a method named RemoveEffect on the
        // prefab's components.
        fusionClip.AddEvent(new AnimationEvent { functionName = "RemoveEffect", time = 0.5f });
        fusionPrefab.AddComponent<Fusion>();
        // The clip is only assigned as the Animation's default clip; nothing in this method plays
        // it.
        fusionPrefab.AddComponent<Animation>().clip = fusionClip;
        GameObject shadowPrefab = Make("Shadow", prefabs);
        shadowPrefab.AddComponent<Image>();
        GameObject cellPrefab = Make("Cell", prefabs);
        var cell = cellPrefab.AddComponent<Cell>();
        // The cell's child parts all start inactive; the number label's holder is inactive too, so
        // the label stays hidden until that holder is switched on.
        cell.NumberText = Label("NumberText", Make("Number", cellPrefab.transform, false).transform);
        cell.ShadowGO = Make("Shadow", cellPrefab.transform, false);
        cell.SelectedGO = Make("Selected", cellPrefab.transform, false);
        cell.FusionGO = Make("Fusion", cellPrefab.transform, false);
        cell.FusionGO.AddComponent<Animator>();
        GameObject coinsProducePrefab = Make("CoinsProduce", prefabs);
        var coinsProduce = coinsProducePrefab.AddComponent<CoinsProduce>();
        Set(coinsProduce, "coinImage", Add<Image>("Coin", coinsProducePrefab.transform));
        Set(coinsProduce, "coinsAmountText", Label("Amount", coinsProducePrefab.transform));
        GameObject rateMeBox = Box("RateMeBox", prefabs);
        GameObject sharingBox = Box("SharingBox", prefabs);
        GameObject stickyBox = Box("StickyBox", prefabs);
        stickyBox.GetComponent<Button>().onClick.AddListener(stickyBox.AddComponent<BoxButton>().OnClick_Box);
        GameObject coinsBoxPrefab = Box("CoinsBox", prefabs);
        // Unlike the other boxes, the coins box template calls a method on the single CoinsBox
        // manager rather than on a component of its own.
        coinsBoxPrefab.GetComponent<Button>().onClick.AddListener(coinsBox.OnClick_CoinsBox);
        GameObject mysteryPrefab = Make("MysteryBox", prefabs);
        mysteryPrefab.AddComponent<Image>();
        mysteryPrefab.AddComponent<Button>().onClick.AddListener(mysteryPrefab.AddComponent<MysteryBoxCrate>().OnClick_Open);

        minions.MinionPrefab = minionPrefab;
        minions.coinsProducePrefab = coinsProducePrefab;
        crates.CratePrefab = cratePrefab;
        crates.FusionPrefab = fusionPrefab;
        crates.ShadowPrefab = shadowPrefab;
        map.CellPrefab = cellPrefab;
        Set(rateMeSpawner, "rateMeBoxPrefab", rateMeBox);
        Set(sharingSpawner, "sharingBoxPrefab", sharingBox);
        stickySpawner.BoxPrefab = stickyBox;
        // Each box kind gets its own BoxSpawner: the sticky one above, plus dedicated spawners for
        // coins and mystery boxes, each given its own template.
        coinsBox.Spawner = Add<BoxSpawner>("CoinsBoxSpawner", managers);
        coinsBox.Spawner.BoxPrefab = coinsBoxPrefab;
        mysteryBox.Spawner = Add<BoxSpawner>("MysteryBoxSpawner", managers);
        mysteryBox.Spawner.BoxPrefab = mysteryPrefab;

        // Data: the minion kinds, levels and grid layouts
        minions.Minions = new List<Minion>();
        minions.Sprites = new List<Sprite>();
        minions.Names = new List<string>();
        minions.CoinsProduce = new List<double>();
        levels.LevelsPoints = new List<int>();
        map.Cells = new List<Cell>();
        shop.MinionItemsLst = new List<ShopItem>();
        achievements.AchievementsLst = new List<Achievement>();
        // Builds the three per-kind lists in step, so index i in each list belongs to kind i + 1.
        for (int i = 0; i < Kinds; i++)
        {
            minions.Sprites.Add(Placeholder("Minion_" + (i + 1)));
            minions.Names.Add("Kind " + (i + 1));
            // Income triples per kind: kind 1 gives 2, kind 2 gives 6, kind 3 gives 18, and kind
            // 30 gives 2 × 3^29.
            minions.CoinsProduce.Add(2d * Math.Pow(3d, i));
        }
        // The minion template starts with kind 1's sprite.
        minionPrefab.GetComponent<Image>().sprite = minions.Sprites[0];
        // Phone and tablet layouts differ only in scale: the tablet's cell size, spacing and
        // padding are 1.5 times the phone's.
        mapSettings.Phone = Layout(1f);
        mapSettings.Tablet = Layout(1.5f);
        for (int level = 0; level <= Levels; level++)
        {
            // Thresholds grow with the square of the level: level 0 needs 10, level 1 needs 40,
            // level 9 needs 1000 and level 50 needs 26010.
            levels.LevelsPoints.Add(10 * (level + 1) * (level + 1));
        }
        settings.SoundAudioSource = soundSource;
        settings.MusicAudioSource = music;
        // Sets the music volume through the Settings reference, which points to the same
        // AudioSource as music.
        settings.MusicAudioSource.volume = 0.6f;
        Set(notifications, "pushTestNotification", pushTest);
        // Both notification lists have four entries.
        notifications.messagesLst = new List<string> { "", "Your crates are waiting", "Merge on to find the next kind", "Your minions made coins for you" };
        notifications.hoursLst = new List<int> { 24, 48, 72, 96 };

        // The board
        Transform hud = Make("HUD", canvas).transform;
        ui.TotalCoinsGO = Make("TotalCoins", hud, false);
        ui.TotalCoinsText = Label("TotalCoinsText", ui.TotalCoinsGO.transform, "0");
        ui.CoinsSecGO = Make("CoinsSec", hud, false);
        ui.CoinsSecText = Label("CoinsSecText", ui.CoinsSecGO.transform, "0");
        // Both doubling indicators start inactive under the coins-per-second display.
        ui.DoubledX2GO = Make("DoubledX2", ui.CoinsSecGO.transform, false);
        ui.DoubledX2BoostActiveGO = Make("DoubledX2BoostActive", ui.CoinsSecGO.transform, false);
        ui.DoubledColor = new Color(1f, 0.8f, 0f);
        ui.LevelSystemGO = Make("LevelBar", hud, false);
        levels.SliderImg = Add<Image>("LevelSlider", ui.LevelSystemGO.transform);
        levels.LevelText = Label("LevelText", ui.LevelSystemGO.transform, "1");
        levels.ProgressText = Label("ProgressText", ui.LevelSystemGO.transform);
        levels.StarAnimator = Add<Animator>("LevelStar", ui.LevelSystemGO.transform);
        // The level particle is aimed at the star animator's transform on the level bar.
        particles.TargetTransform = levels.StarAnimator.transform;
        particles.MuhammadParticle = Add<ParticleEff>("LevelParticle", canvas);
        particles.MuhammadParticle.ParticleGO = Make("Particles", particles.MuhammadParticle.transform, false);
        particles.MuhammadParticle.ParticleGO.AddComponent<ParticleSystem>();

        // The starting cells are parented under this GridLayoutGroup, which arranges them.
        map.grid = Add<GridLayoutGroup>("Grid", canvas);
        for (int i = 0; i < StartCells; i++)
        {
            // Each cell is cloned from the template and moved under the grid; CellIndex runs from
            // 0 to 5 while the names run from Cell_1 to Cell_6.
            GameObject cellGO = UnityEngine.Object.Instantiate(cellPrefab);
            cellGO.transform.SetParent(map.grid.transform);
            cellGO.name = "Cell_" + (i + 1);
            cellGO.GetComponent<Cell>().CellIndex = i;
            map.Cells.Add(cellGO.GetComponent<Cell>());
        }

        clicker.ClickerGO = Make("ClickerButton", canvas, false);
        // The clicker listens to click, pointer down and pointer up separately; the EventTrigger
        // entries run OnDown when a press starts and OnUp when it ends.
        clicker.ClickerGO.AddComponent<Button>().onClick.AddListener(clicker.OnClick);
        var pointer = clicker.ClickerGO.AddComponent<EventTrigger>();
        pointer.triggers.Add(Trigger(EventTriggerType.PointerDown, clicker.OnDown));
        pointer.triggers.Add(Trigger(EventTriggerType.PointerUp, clicker.OnUp));
        clicker.SliderImg = Add<Image>("ClickerSlider", clicker.ClickerGO.transform);
        clicker.SecondsGO = Make("Seconds", clicker.ClickerGO.transform, false);
        clicker.SecondsText = Label("SecondsText", clicker.SecondsGO.transform);
        // Label always creates an active object, so the FULL text is switched off right after.
        clicker.FullTextGO = Label("FullText", clicker.ClickerGO.transform, "FULL").gameObject;
        clicker.FullTextGO.SetActive(false);
        finger.FingerGO = Make("HelperFinger", canvas, false);

        // Panels
        var panels = new List<GameObject>();
        GameObject shopHUD = Panel("ShopHUD", canvas, panels);
        shop.ShopHUD = shopHUD;
        // A click on the shop button runs, in order: open the shop panel, play the open sound,
        // send the analytics event, notify the tutorial, then hide the exclamation mark.
        ui.ShopButtonGO = Toggle("ShopButton", canvas, shopHUD, true, false).gameObject;
        ui.ShopButtonGO.GetComponent<Button>().onClick.AddListener(tutorial.OnClick_Shop);
        shop.ExclamationGO = Make("ShopExclamation", ui.ShopButtonGO.transform, false);
        ui.ShopButtonGO.GetComponent<Button>().onClick.AddListener(() => shop.ExclamationGO.SetActive(false));
        tutorial.ShopBackButtonGO = Toggle("ShopBackButton", shopHUD.transform, shopHUD, false).gameObject;
        watchShop.Button = Add<Button>("WatchForMinionButton", shopHUD.transform);
        for (int i = 0; i < ShopItems; i++)
        {
            // Copies the loop counter so each lambda keeps its own index; capturing i directly
            // would make every button pass 25, one past the last item, because a for loop shares
            // one variable.
            int index = i;
            Button buy = Btn("ShopItem_" + (i + 1), shopHUD.transform, () => shop.OnClick_Buy(index));
            shop.MinionItemsLst.Add(new ShopItem
            {
                BasePrice = 100d * Math.Pow(3.5d, i),
                BuyButtonImage = buy.GetComponent<Image>(),
                PriceText = Label("Price", buy.transform),
                LockedGO = Label("Locked", buy.transform, "locked").gameObject,
            });
        }

        // The whole new-minion panel is a button, so a tap anywhere on it runs
        // OnClick_NewMinionDiscovered.
        minions.NewMinionDiscGO = Panel("NewMinionPanel", canvas, panels);
        minions.NewMinionDiscGO.AddComponent<Button>().onClick.AddListener(minions.OnClick_NewMinionDiscovered);
        minions.TitleAnim = Add<Animator>("Title", minions.NewMinionDiscGO.transform);
        minions.RaysAnim = Add<Animator>("Rays", minions.NewMinionDiscGO.transform);
        minions.MinionAnim = Add<Animator>("NewMinion", minions.NewMinionDiscGO.transform);
        minions.MinionAnim.gameObject.AddComponent<Image>();
        minions.NameAnim = Add<Animator>("Name", minions.NewMinionDiscGO.transform);
        Label("NameText", minions.NameAnim.transform);
        minions.TapToContinueAnim = Add<Animator>("TapToContinue", minions.NewMinionDiscGO.transform, false);
        minions.StickyBoxSpawner = stickySpawner;
        // These fields are set through reflection; each name must match a non-public instance
        // field declared on MinionsManager.
        Set(minions, "sharingBoxSpawner", sharingSpawner);
        Set(minions, "backend", backend);
        Set(minions, "rateMeBoxSpawner", rateMeSpawner);

        levels.LevelUpHUD = Panel("LevelUpPanel", canvas, panels);
        // As with the new-minion panel, a tap anywhere on the level-up panel closes it.
        levels.LevelUpHUD.AddComponent<Button>().onClick.AddListener(levels.OnClick_CloseLevelUp);
        levels.TitleAnim = Add<Animator>("Title", levels.LevelUpHUD.transform);
        levels.StarAnim = Add<Animator>("Star", levels.LevelUpHUD.transform);
        levels.MoreSpaceAnim = Add<Animator>("MoreSpace", levels.LevelUpHUD.transform);
        levels.TapToContAnim = Add<Animator>("TapToContinue", levels.LevelUpHUD.transform);
        levels.LevelNumberText = Label("LevelNumber", levels.LevelUpHUD.transform);

        string[] speeches = { "Welcome! Let's open some crates.", "Tap the crate to open it.", "Let's do it again!",
            "Identical minions can be merged: drag one onto the other.", "Tap the button repeatedly to drop a crate.",
            "You have coins now: open the shop.", "Use your coins: buy a crate." };
        // The array is sized from the speech texts, so adding a text adds a step object; every
        // step starts inactive.
        tutorial.stepsGO = new GameObject[speeches.Length];
        for (int i = 0; i < speeches.Length; i++)
        {
            tutorial.stepsGO[i] = Make("Speech_" + (i + 1), canvas, false);
            Label("SpeechText", tutorial.stepsGO[i].transform, speeches[i]);
            tutorial.stepsGO[i].AddComponent<Animator>();
            tutorial.stepsGO[i].AddComponent<PlayAnimationOnEnable>().Delay = 0.2f;
        }
        // Only the first speech gets a Next button.
        Btn("NextButton", tutorial.stepsGO[0].transform, tutorial.OnClick_Next);

        tutorialPanel.AnimationPanel = Panel("AnimationPanel", canvas, panels);
        tutorialPanel.PanelAnimator = tutorialPanel.AnimationPanel.AddComponent<Animator>();
        Transform animation = tutorialPanel.AnimationPanel.transform;
        // The five demo minions start inactive, as do the two fusion objects, the text and the
        // Next button below.
        tutorialPanel.Minion1 = Add<Animator>("Minion1", animation, false).gameObject;
        tutorialPanel.Minion2 = Add<Animator>("Minion2", animation, false).gameObject;
        tutorialPanel.Minion3 = Add<Animator>("Minion3", animation, false).gameObject;
        tutorialPanel.Minion4 = Add<Animator>("Minion4", animation, false).gameObject;
        tutorialPanel.Minion5 = Add<Animator>("Minion5", animation, false).gameObject;
        tutorialPanel.Fusion1 = Make("Fusion1", animation, false);
        tutorialPanel.Fusion2 = Make("Fusion2", animation, false);
        tutorialPanel.TextGO = Label("AnimationText", animation, "Merge identical minions to discover new ones!").gameObject;
        tutorialPanel.TextGO.SetActive(false);
        tutorialPanel.NextButton = Btn("AnimationNextButton", animation, tutorialPanel.OnClick_Next, false).gameObject;

        GameObject achievementsPanel = Panel("AchievementsPanel", canvas, panels);
        achievements.ScrollRect = achievementsPanel.AddComponent<ScrollRect>();
        achievements.AchievementsButton = Toggle("AchievementsButton", canvas, achievementsPanel, true, false).gameObject;
        // The lambda reads ExclamationGO when clicked, so that field can be assigned just below.
        // The click hides the mark, refreshes every achievement, disables the scroll rect and then
        // calls EnableScrollRectExecute.
        achievements.AchievementsButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            achievements.ExclamationGO.SetActive(false);
            achievements.UpdateAllAchievements();
            achievements.DisableScrollRect();
            achievements.EnableScrollRectExecute();
        });
        achievements.ExclamationGO = Make("AchievementsExclamation", achievements.AchievementsButton.transform, false);
        Toggle("AchievementsCloseButton", achievementsPanel.transform, achievementsPanel, false);
        achievements.PopUpAnimator = Add<Animator>("AchievementPopUp", canvas);
        achievements.PopUpText = Label("PopUpText", achievements.PopUpAnimator.transform);
        // Each achievement has three tiers with thresholds taken from points; Merger Explorer's
        // rewards come to 500, 10000 and 200000.
        achievements.AchievementsLst.Add(Achievement(AchievementsEnum.MergerExplorer, "Merger Explorer", "Discover", "kinds", new[] { 5, 10, 20 }, achievementsPanel.transform));
        achievements.AchievementsLst.Add(Achievement(AchievementsEnum.GottaTapFast, "Gotta Tap Fast", "Tap", "times", new[] { 100, 500, 2000 }, achievementsPanel.transform));
        achievements.AchievementsLst.Add(Achievement(AchievementsEnum.Unpacker, "Unpacker", "Open", "crates", new[] { 20, 100, 500 }, achievementsPanel.transform));
        achievements.AchievementsLst.Add(Achievement(AchievementsEnum.NoviceMerger, "Novice Merger", "Reach", "levels", new[] { 5, 10, 20 }, achievementsPanel.transform));
        achievements.AchievementsLst.Add(Achievement(AchievementsEnum.LittleFarmer, "Little Farmer", "Merge", "minions", new[] { 20, 100, 500 }, achievementsPanel.transform));
        effects.CoinsBoostEffect = Make("CoinsBoostEffect", canvas, false);
        effects.CoinsBoostEffect.AddComponent<ParticleSystem>();

        // Unlike the shop and achievements openers, SettingsButton starts active.
        GameObject settingsPanel = Panel("SettingsPanel", canvas, panels);
        Toggle("SettingsButton", canvas, settingsPanel, true);
        Toggle("SettingsCloseButton", settingsPanel.transform, settingsPanel, false);
        // Settings keeps the Image of the music and sound buttons, and the check-mark object under
        // the notifications button.
        settings.MusicImage = Btn("MusicButton", settingsPanel.transform, settings.OnClick_Music).GetComponent<Image>();
        settings.SoundImage = Btn("SoundButton", settingsPanel.transform, settings.OnClick_Sound).GetComponent<Image>();
        settings.NotificationCheckGO = Make("NotificationCheck", Btn("NotificationsButton", settingsPanel.transform, settings.OnClick_Notification).transform);
        Btn("FeedbackButton", settingsPanel.transform, feedback.OpenFeedbackPage);
        Btn("MoreGamesButton", settingsPanel.transform, feedback.OnClick_MoreGames);
        Btn("RestorePurchasesButton", settingsPanel.transform, purchaser.RestorePurchases);

        // The in-app store and the limited offer share one panel of the three bundles.
        GameObject offer = Panel("OfferHUD", canvas, panels);
        purchaser.storeHUD = offer;
        purchaser.limitedOfferHUD = offer;
        purchaser.LimitedOfferHUDAnimator = offer.AddComponent<Animator>();
        // The in-app and limited-offer buttons both start hidden and run the same two listeners in
        // order: OnClick_DisplayOfferWithDelay, then UpdateCoinsBoostText.
        purchaser.inAppButtonGO = Btn("InAppButton", canvas, purchaser.OnClick_DisplayOfferWithDelay, false).gameObject;
        purchaser.inAppButtonGO.GetComponent<Button>().onClick.AddListener(purchaser.UpdateCoinsBoostText);
        offerTimer.LimitedOfferButtonGO = Btn("LimitedOfferButton", canvas, purchaser.OnClick_DisplayOfferWithDelay, false).gameObject;
        offerTimer.LimitedOfferButtonGO.GetComponent<Button>().onClick.AddListener(purchaser.UpdateCoinsBoostText);
        offerTimer.TimerText = Label("TimerText", offerTimer.LimitedOfferButtonGO.transform);
        offerTimer.Timer2Text = Label("OfferTimerText", offer.transform);
        purchaser.CoinsBoostText = Label("CoinsBoostText", offer.transform);
        Toggle("OfferCloseButton", offer.transform, offer, false);
        // Each pack button buys by its pack name, and its Animator goes to the matching bundle
        // field: pack1 to the starter, pack2 to the gamer and pack3 to the master.
        Button pack1 = Btn("Pack1Button", offer.transform, () => purchaser.BuyProductID("pack1"));
        Button pack2 = Btn("Pack2Button", offer.transform, () => purchaser.BuyProductID("pack2"));
        Button pack3 = Btn("Pack3Button", offer.transform, () => purchaser.BuyProductID("pack3"));
        bundleAnims.StarterBundleBuyBtnAnimator = pack1.gameObject.AddComponent<Animator>();
        bundleAnims.GamerBundleBuyBtnAnimator = pack2.gameObject.AddComponent<Animator>();
        bundleAnims.MasterBundleBuyBtnAnimator = pack3.gameObject.AddComponent<Animator>();
        purchaser.pack1Text = Label("Pack1Price", pack1.transform);
        purchaser.pack2Text = Label("Pack2Price", pack2.transform);
        purchaser.pack3Text = Label("Pack3Price", pack3.transform);
        purchaser.StarterBundleCoinsText = Label("StarterBundleCoins", pack1.transform);
        purchaser.GamerBundleCoinsText = Label("GamerBundleCoins", pack2.transform);
        purchaser.MasterBundleCoinsText = Label("MasterBundleCoins", pack3.transform);
        purchaser.successHUD = Panel("SuccessHUD", canvas, panels);
        purchaser.successDescriptionText = Label("SuccessText", purchaser.successHUD.transform);
        Toggle("SuccessCloseButton", purchaser.successHUD.transform, purchaser.successHUD, false);

        rateMe.Panel = Panel("RateMePanel", canvas, panels);
        rateMe.Panel.AddComponent<Animator>();
        rateMe.TitleAnimator = Add<Animator>("RateMeTitle", rateMe.Panel.transform);
        var stars = Make("Stars", rateMe.Panel.transform).AddComponent<RateMeStars>();
        // Five star animators, named Star_1 to Star_5, sit under the Stars object.
        stars.starsAnimators = new Animator[5];
        for (int i = 0; i < stars.starsAnimators.Length; i++)
        {
            stars.starsAnimators[i] = Add<Animator>("Star_" + (i + 1), stars.transform);
        }
        // This button runs the rate handler and then hides the panel itself; because it is not
        // made by Toggle, it plays no panel sound and sends no analytics event.
        Btn("RateButton", rateMe.Panel.transform, () => { rateMe.OnClick_Rate(); rateMe.Panel.SetActive(false); });
        rateMe.CloseButton = Toggle("RateMeCloseButton", rateMe.Panel.transform, rateMe.Panel, false).gameObject;

        GameObject sharePanel = Panel("SharePanel", canvas, panels);
        Set(share, "sharePanel", sharePanel);
        Set(share, "descriptionText", Label("ShareText", sharePanel.transform));
        Set(share, "shareAnimator", sharePanel.AddComponent<Animator>());
        Set(share, "screenshotImg", Add<Image>("Screenshot", sharePanel.transform));
        Btn("ShareButton", sharePanel.transform, share.OnClick_Share);
        // Closing the share panel likewise calls the handler first and hides the panel afterwards,
        // with no sound or analytics event.
        Btn("ShareCloseButton", sharePanel.transform, () => { share.OnClick_Close(); sharePanel.SetActive(false); });
        GameObject rewardPanel = Panel("ShareRewardPanel", canvas, panels);
        Set(shareReward, "rewardPanel", rewardPanel);
        Set(shareReward, "rewardText", Label("RewardText", rewardPanel.transform));
        Set(shareReward, "rewardCoin", Make("RewardCoin", rewardPanel.transform, false));
        // The reward effect lives on the canvas, outside the reward panel, and its particle object
        // starts inactive.
        var rewardEffect = Add<RewardEffect>("RewardEffect", canvas);
        rewardEffect.EffectGO = Make("RewardCoins", rewardEffect.transform, false);
        rewardEffect.EffectGO.AddComponent<ParticleSystem>();
        Set(shareReward, "rewardEffect", rewardEffect);
        Btn("GetRewardButton", rewardPanel.transform, () => { shareReward.OnClick_GetReward(); rewardPanel.SetActive(false); });

        ui.NotEnoughSpaceHUD = Panel("NotEnoughSpaceHUD", canvas, panels);
        ui.NotEnoughPanelAnimator = ui.NotEnoughSpaceHUD.AddComponent<Animator>();
        ui.NotEnoughTitleAnimator = Add<Animator>("NotEnoughTitle", ui.NotEnoughSpaceHUD.transform);
        Label("NotEnoughText", ui.NotEnoughTitleAnimator.transform, "Not enough space: merge or open what is on the board.");
        ui.NotEnoughFullImgAnimator = Add<Animator>("NotEnoughFullImg", ui.NotEnoughSpaceHUD.transform);
        Toggle("NotEnoughCloseButton", ui.NotEnoughSpaceHUD.transform, ui.NotEnoughSpaceHUD, false);

        // The double-coins, gift and survey buttons all start hidden.
        ui.DoubleCoinsProductionButtonGO = Btn("DoubleCoinsButton", canvas, doubleCoins.OnClick_Activate, false).gameObject;
        gift.GiftButtonGO = Btn("GiftButton", canvas, gift.OnClick_OpenGift, false).gameObject;
        gift.GiftPanel = Panel("GiftPanel", canvas, panels);
        gift.AmountText = Label("GiftAmount", gift.GiftPanel.transform);
        Btn("TakeGiftButton", gift.GiftPanel.transform, gift.OnClick_TakeGift);
        pollfish.Button = Btn("SurveyButton", canvas, pollfish.OnClick_ShowPollfish, false).gameObject;
        pollfish.PollfishSuccessPanel = Panel("PollfishSuccessPanel", canvas, panels);
        Label("PollfishSuccessText", pollfish.PollfishSuccessPanel.transform, "Thank you! Enjoy the golden finger for free.");
        Toggle("PollfishSuccessCloseButton", pollfish.PollfishSuccessPanel.transform, pollfish.PollfishSuccessPanel, false);
        // The private allPanels field receives the list object itself, not a copy, so it holds
        // every panel created above.
        Set(ui, "allPanels", panels);

        // Activating the root now starts the components, with all references and listeners already
        // in place.
        scene.SetActive(true);
        return scene;
    }

    /// <summary>
    /// The object is parented before its active state is set, so components added to it afterwards
    /// see its final place in the hierarchy.
    /// </summary>
    static GameObject Make(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Components are added only after parenting, so one added anywhere under the inactive root
    /// does not start until the root is activated.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// The label object is always active; its text defaults to empty.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The given handler is the button's first listener, so any listener added later runs after it.
    /// </summary>
    static Button Btn(string name, Transform parent, UnityAction onClick, bool active = true)
    {
        var button = Add<Button>(name, parent, active);
        button.gameObject.AddComponent<Image>();
        button.onClick.AddListener(onClick);
        return button;
    }

    // Opens or closes a panel, with the panel's sound and the button's own analytics event.
    static Button Toggle(string name, Transform parent, GameObject panel, bool open, bool active = true)
    {
        // The lambdas capture panel, open and name, so each button keeps its own target, direction
        // and event name; the panel change runs before the sound and the analytics event.
        Button button = Btn(name, parent, () => panel.SetActive(open), active);
        // SoundManager.Instance and AnalyticsManager.Instance are read at click time, not while
        // the scene is built.
        button.onClick.AddListener(() => SoundManager.Instance.PlaySound(open ? "OpenPanel" : "ClosePanel"));
        button.onClick.AddListener(() => AnalyticsManager.Instance.OnClick_SendEvent(name));
        return button;
    }

    /// <summary>
    /// Panels always start inactive and are recorded in the caller's list.
    /// </summary>
    static GameObject Panel(string name, Transform parent, List<GameObject> panels)
    {
        GameObject panel = Make(name, parent, false);
        panels.Add(panel);
        return panel;
    }

    // A box that a spawner drops into a cell; a tap frees the cell.
    static GameObject Box(string name, Transform parent)
    {
        // The Button starts with no listener; callers that need one add it to the returned object.
        GameObject box = Make(name, parent);
        box.AddComponent<Image>();
        box.AddComponent<Button>();
        box.AddComponent<Animator>();
        box.AddComponent<RemoveBoxAndMakeCellEmptyOnClick>();
        return box;
    }

    static EventTrigger.Entry Trigger(EventTriggerType type, UnityAction action)
    {
        // The event data passed by the trigger is dropped, so action takes no arguments.
        var entry = new EventTrigger.Entry { eventID = type };
        entry.callback.AddListener(data => action());
        return entry;
    }

    /// <summary>
    /// points must have at least three entries. The rewards multiply them by 100, 1000 and 10000
    /// per tier, so Unpacker's 20, 100 and 500 give 2000, 100000 and 5000000.
    /// </summary>
    static Achievement Achievement(AchievementsEnum kind, string name, string start, string end, int[] points, Transform panel)
    {
        Transform slot = Make(kind.ToString(), panel).transform;
        var achievement = new Achievement
        {
            AchievementsEnum = kind,
            LevelNames = new[] { name + " I", name + " II", name + " III" },
            Points = points,
            Rewards = new[] { points[0] * 100d, points[1] * 1000d, points[2] * 10000d },
            DescriptionStart = start,
            DescriptionEnd = end,
            NameText = Label("Name", slot),
            DescriptionText = Label("Description", slot),
            GoldStars = new[] { Make("Star_1", slot, false), Make("Star_2", slot, false), Make("Star_3", slot, false) },
            CupImage = Add<Image>("Cup", slot),
            RewardText = Label("Reward", slot),
            ProgressText = Label("Progress", slot),
            ProgressSliderImage = Add<Image>("ProgressSlider", slot),
        };
        // The reward button names the achievement by the enum value's name and looks up
        // Achievements.Instance at click time.
        achievement.ButtonImage = Btn("GetRewardButton", slot, () => Achievements.Instance.OnClick_GetReward(kind.ToString())).GetComponent<Image>();
        return achievement;
    }

    // One more cell per level: the columns grow with the cells, and the cells and minions shrink.
    static DeviceSettings Layout(float size)
    {
        var layout = new DeviceSettings
        {
            CellSize = new List<Vector2>(), Spacing = new List<Vector2>(), PaddingLeft = new List<int>(), PaddingTop = new List<int>(),
            ConstraightCount = new List<int>(), CrateScale = new List<float>(), MinionScale = new List<float>()
        };
        for (int level = 0; level <= Levels; level++)
        {
            // The number of columns is the ceiling of the square root of the cell count: level 0
            // has 6 cells and 3 columns, level 3 has 9 cells and still 3, level 4 has 10 cells and
            // 4, and level 50 has 56 cells and 8.
            int columns = (int)Math.Ceiling(Math.Sqrt(StartCells + level));
            // With size 1, 3 columns give cells of 300 and 4 columns give 225; the tablet's 1.5
            // gives 450 and 337.5.
            float cellSize = size * 900f / columns;
            layout.CellSize.Add(new Vector2(cellSize, cellSize));
            layout.Spacing.Add(new Vector2(size * 10f, size * 10f));
            // The cast truncates, giving padding of 20 on phone and 30 on tablet.
            layout.PaddingLeft.Add((int)(size * 20f));
            layout.PaddingTop.Add((int)(size * 20f));
            layout.ConstraightCount.Add(columns);
            // At 3 columns, crates scale to 0.5 and minions to 0.6.
            layout.CrateScale.Add(1.5f / columns);
            layout.MinionScale.Add(1.8f / columns);
        }
        return layout;
    }

    static Sprite Placeholder(string name)
    {
        // A 1x1 texture, with the sprite rect covering all of it and the pivot at its centre.
        Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    // Blank art for every sprite and clip field, named after the field.
    static void Placeholders(Component component)
    {
        // GetFields() with no flags returns only public fields, and only fields typed exactly
        // Sprite or AudioClip are filled, so arrays, lists and private fields keep their values.
        foreach (FieldInfo field in component.GetType().GetFields())
        {
            if (field.FieldType == typeof(Sprite))
                field.SetValue(component, Placeholder(field.Name));
            else if (field.FieldType == typeof(AudioClip))
                field.SetValue(component, AudioClip.Create(field.Name, 1, 1, 44100, false));
        }
    }

    // A private field that the inspector sets.
    static void Set(Component component, string field, object value)
    {
        // Searches only the non-public instance fields of the component's runtime type; if no
        // field has that name, GetField returns null and the SetValue call throws.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }
}
