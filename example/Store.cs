using System.Collections.Generic;
using UnityEngine;

// The store scenes. New_Store_Scene_Alrerix is the coin store: category buttons, shelves laid out from the product
// data, an info panel with the buy button, the purchase dialog, the coins label and the offer wall. Store_Scene is
// the older store page that StoreSceneManager runs on its own (NewStoreSceneManager replaces its Start and Update),
// with StoreCategories' tabs; it is reached with "load Store_Scene".
// Names a player taps: BallsButton, PinsButton, AlleysButton, MusicButton, CoinsButton, UtilsButton, BackButton,
// CategoriesButton, OffersButton, DoubleCoinsButton, ButtonBuy, Button_Yes, Button_No, Button_Ok; a laid-out item
// by its row name, e.g. GameGoodBG4/BallItem and GameGoodBG4/BallItem/GameGoodToggleButton; Coin0-3, Util0-5,
// Alley0-2 (and Alley1/GameGoodToggleButton, Util3/GameGoodToggleButton).
public static class Store {
    static NewStoreSceneManager manager;
    static PurchaseDialog dialog;
    static Transform info;

    public static void Scene() {
        // One screen pixel is one world unit at z 0, as under the GUI camera (ScrollInput reads the pointer through it).
        Camera main = Build.Camera("Main Camera", null, 0, 0, -693);
        main.tag = "MainCamera";
        foreach (string name in new[] { "CategoryButtonsCamera", "BallCamera", "PinCamera", "StageCamera", "MusicCamera", "CoinCamera", "UtilCamera" })
            Build.Camera(name, null, 0, 0, -10);
        Build.Shape("StoreFloor").AddComponent<MirrorReflection_store>().sourceCamera = main;

        SpriteText coinsLabel = Build.Text("CoinsLabel");
        coinsLabel.gameObject.AddComponent<ItemQtyLabel>();
        dialog = Dialog();

        manager = Build.Add<NewStoreSceneManager>("StoreSceneManager");
        manager.coinsLabel = coinsLabel;
        manager.gameBalls = new List<Transform>();
        manager.gamePins = new List<Transform>();
        manager.gameMusics = new List<Transform>();
        manager.gameStages = new List<Transform>();
        manager.gameCoins = new List<Transform>();
        manager.gameUtils = new List<Transform>();

        info = Build.Obj("Info").transform;
        Build.Text("ProductNameText", info);
        Build.Text("ProductDescriptionText", info);
        Build.Button("ButtonBuy", info, null, "");   // pointed at a purchase manager by the rotator of the tapped item

        // The shelves come before the store's categories: their scripts' Start (product lists, product names) runs
        // first, as NewStoreCategories.Start lays out the ball, pin and music shelves.
        GameBallListCreator balls = ListShelf<GameBallListCreator, BallRotator, PurchaseBallsManager>("Balls", "Ball");
        GamePinListCreator pins = ListShelf<GamePinListCreator, PinRotator, PurchasePinsManager>("Pins", "Pin");
        GameMusicListCreator musics = ListShelf<GameMusicListCreator, MusicRotator, PurchaseMusicsManager>("Musics", "Music");
        manager.purchaseBallsManager = (PurchaseBallsManager)balls.objectRotator.purchaseProductManager;
        manager.purchasePinsManager = (PurchasePinsManager)pins.objectRotator.purchaseProductManager;
        manager.purchaseMusicsManager = (PurchaseMusicsManager)musics.objectRotator.purchaseProductManager;
        StageRotator stages = Stages();
        CoinRotator coins = Coins();
        UtilRotator utils = Utils(coins.purchaseProductManager as PurchaseCoinsManager);

        // The billing plugin answers to this object; the coins manager takes the answers.
        Build.Add<InAppPurchase>("InAppPurchase").IAPListenerObject = manager.purchaseCoinsManager.gameObject;

        NewStoreCategories categories = Build.Add<NewStoreCategories>("StoreCategories");
        categories.storeSceneManager = manager;
        categories.info = info;
        categories.balls = balls.transform; categories.ballRotator = (BallRotator)balls.objectRotator; categories.gameBallListCreator = balls;
        categories.pins = pins.transform; categories.pinRotator = (PinRotator)pins.objectRotator; categories.gamePinListCreator = pins;
        categories.musics = musics.transform; categories.musicRotator = (MusicRotator)musics.objectRotator; categories.gameMusicListCreator = musics;
        categories.stages = stages.transform; categories.stageRotator = stages;
        categories.coins = coins.transform; categories.coinRotator = coins;
        categories.utils = utils.transform; categories.utilRotator = utils;

        categories.storeTitle = Build.Text("StoreTitle", null, "Store").transform;
        categories.ballsTitle = Build.Text("BallsTitle", null, "Balls").transform;
        categories.pinsTitle = Build.Text("PinsTitle", null, "Pins").transform;
        categories.alleysTitle = Build.Text("AlleysTitle", null, "Alleys").transform;
        categories.musicTitle = Build.Text("MusicTitle", null, "Music").transform;
        categories.coinsTitle = Build.Text("CoinsTitle", null, "Coins").transform;
        categories.utilsTitle = Build.Text("UtilsTitle", null, "Utils").transform;

        categories.categories = Build.Obj("Categories").transform;
        Build.Button("BallsButton", categories.categories, categories, "ChangeToBall");
        Build.Button("PinsButton", categories.categories, categories, "ChangeToPin");
        Build.Button("AlleysButton", categories.categories, categories, "ChangeToAlley");
        Build.Button("MusicButton", categories.categories, categories, "ChangeToMusic");
        Build.Button("CoinsButton", categories.categories, categories, "ChangeToCoin");
        Build.Button("UtilsButton", categories.categories, categories, "ChangeToUtil");
        categories.backButton = Build.Button("BackButton", null, categories, "BackToMenu").transform;
        categories.categoriesButton = Build.Button("CategoriesButton", null, categories, "ChangeToCategories").transform;

        ScrollInput scroll = Build.Add<ScrollInput>("ScrollInput");
        scroll.categories = categories.categories;
        scroll.scrollBar = Build.Add<PackedSprite>("ScrollBar").transform;
        scroll.scrollBG = Build.Add<PackedSprite>("ScrollBG").transform;
        categories.scrollInputManager = scroll;

        // The offer wall: TapJoyResponse on Android; on iOS (or the editor) TapjoyCallbackHandler, which the
        // Tapjoy plugin calls back by this object's name. Elsewhere the handler stays disabled (its plugin calls are
        // iOS-only) but still takes the callbacks.
        bool iOS = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor;
        TapJoyResponse tapJoy = Build.Add<TapJoyResponse>("TapJoyResponse");
        tapJoy.userCoins = coinsLabel;
        TapjoyCallbackHandler handler = Build.Add<TapjoyCallbackHandler>("TapjoyCallbackHandler");
        handler.userCoins = coinsLabel;
        handler.enabled = iOS;
        UIButton offers = iOS ? Build.Button("OffersButton", null, handler, "ShowOffers") : Build.Button("OffersButton", null, tapJoy, "ShowOffers");
        Build.Add<OfferRotator>("OffersIcon", offers.transform).gameObject.AddComponent<Rigidbody>();
        categories.tapJoyButton = offers.transform;
        TapjoyRemoteControl remote = Build.Add<TapjoyRemoteControl>("TapjoyRemoteControl");
        remote.tapJoyResponse = tapJoy;
        remote.tapJoyButton = offers.transform;
    }

    // The purchase dialog: a message and the Yes, No and Ok buttons (PurchaseDialog shows and hides its children).
    static PurchaseDialog Dialog() {
        PurchaseDialog d = Build.Add<PurchaseDialog>("PurchaseDialog");
        Build.Text("Message", d.transform);
        Build.Button("Button_Yes", d.transform, d, "ButtonYes");
        Build.Button("Button_No", d.transform, d, "ButtonNo");
        Build.Button("Button_Ok", d.transform, d, "ButtonOk");
        return d;
    }

    static T Manager<T>(string name, Transform parent) where T : PurchaseProductManager {
        T m = Build.Add<T>(name, parent);
        m.purchaseDialog = dialog;
        m.storeSceneManager = manager;
        return m;
    }

    // A shelf: its rotator (the products it turns, the info panel) and the purchase manager its items go under.
    static TRotator Shelf<TRotator, TManager>(string name, out TManager purchases)
        where TRotator : ObjectRotator where TManager : PurchaseProductManager {
        TRotator rotator = Build.Add<TRotator>(name);
        rotator.products = new List<Transform>();
        rotator.info = info;
        purchases = Manager<TManager>("Purchase" + name + "Manager", rotator.transform);
        rotator.purchaseProductManager = purchases;
        return rotator;
    }

    static Transform Model(string name, Transform parent) {
        GameObject model = Build.Shape(name, parent);
        model.AddComponent<Rigidbody>();
        return model.transform;
    }

    // A shelf its list creator lays out from the product data: the creator and rotator, the background strip
    // (BG, whose first child the creator copies per row), the purchase manager the items go under, and one item
    // template per column: the item button (the creator names its Rotate method), its toggle, price and model.
    static TCreator ListShelf<TCreator, TRotator, TManager>(string name, string product)
        where TCreator : GameGoodListCreator where TRotator : ObjectRotator where TManager : PurchaseProductManager {
        TManager purchases;
        TRotator rotator = Shelf<TRotator, TManager>(name, out purchases);
        TCreator creator = rotator.gameObject.AddComponent<TCreator>();
        creator.objectRotator = rotator;
        creator.storeSceneManager = manager;
        creator.bg = Build.Obj("BG", rotator.transform).transform;
        Build.Add<PackedSprite>("BG0", creator.bg);
        creator.purchaseProductManager = purchases.transform;

        var templates = new GameObject[3];
        for (int column = 0; column < 3; column++) {
            GameObject template = Build.Obj(product + "Template" + column, purchases.transform, -1.5f + 1.5f * column);
            UIButton item = Build.Button(product + "Item", template.transform, rotator, "");
            Build.Control<UIStateToggleBtn>("GameGoodToggleButton", item.transform, purchases, "");
            Build.Text("GameGoodPrice", item.transform);
            Transform model = Model(product, item.transform);
            if (product == "Music") Build.Add<Animation>("Cover", model);   // MusicRotator plays and loops the first child's animation
            templates[column] = template;
        }
        creator.gameGoodBG0 = templates[0];
        creator.gameGoodBG1 = templates[1];
        creator.gameGoodBG2 = templates[2];
        return creator;
    }

    // An item placed in the scene itself (nothing lays it out): a button calling the rotator's Rotate<product><i>.
    static Transform Item(string name, Transform parent, ObjectRotator rotator, string rotate, float y) {
        Transform item = Build.Button(name, parent, rotator, rotate).transform;
        item.position = parent.position + new Vector3(0, y, 0);
        return item;
    }

    // The three alleys, placed in the scene (nothing lays them out): toggles keep one alley active.
    static StageRotator Stages() {
        PurchaseStagesManager purchases;
        StageRotator rotator = Shelf<StageRotator, PurchaseStagesManager>("Stages", out purchases);
        Transform bg = Build.Obj("BG", rotator.transform).transform;
        manager.purchaseStagesManager = purchases;
        for (int i = 0; i < 3; i++) {
            Build.Add<PackedSprite>("BG" + i, bg);
            Transform item = Item("Alley" + i, purchases.transform, rotator, "RotateStage" + i, -2.71f * i);
            Build.Control<UIStateToggleBtn>("GameGoodToggleButton", item, purchases, "ToggleStage" + i);
            Build.Text("GameGoodPrice", item, ProductJSONReader.Instance().Stages[i].Price.ToString());   // as the scene file has it
            rotator.products.Add(Model("Stage", item));
            manager.gameStages.Add(item);
        }
        return rotator;
    }

    // The four coin packs (bought with money) and the double-coins button; a selected pack's picture shows.
    static CoinRotator Coins() {
        PurchaseCoinsManager purchases;
        CoinRotator rotator = Shelf<CoinRotator, PurchaseCoinsManager>("Coins", out purchases);
        Transform bg = Build.Obj("BG", rotator.transform).transform;
        Build.Add<PackedSprite>("BG0", bg);
        Build.Add<PackedSprite>("BG1", bg);
        manager.purchaseCoinsManager = purchases;
        for (int i = 0; i < 4; i++) {
            Transform item = Item("Coin" + i, purchases.transform, rotator, "RotateCoin" + i, -2.01f * i);
            Build.Text("GameGoodPrice", item);
            rotator.products.Add(Build.Add<PackedSprite>("CoinPack", item).transform);
            manager.gameCoins.Add(item);
        }
        Build.Button("DoubleCoinsButton", rotator.transform, purchases, "ChangeToDoubleCoins_5");
        return rotator;
    }

    // The utilities: insta-bumper packs 0-2 (coins), bumper mode 3 (with its on/off toggle), golden pin 4 and the
    // deluxe pack 5 (money).
    static UtilRotator Utils(PurchaseCoinsManager coins) {
        PurchaseUtilsManager purchases;
        UtilRotator rotator = Shelf<UtilRotator, PurchaseUtilsManager>("Utils", out purchases);
        Transform bg = Build.Obj("BG", rotator.transform).transform;
        rotator.purchaseCoinsManager = coins;
        manager.purchaseUtilsManager = purchases;
        for (int i = 0; i < 6; i++) {
            Build.Add<PackedSprite>("BG" + i, bg);
            Transform item = Item("Util" + i, purchases.transform, rotator, "RotateUtil" + i, -2.01f * i);
            if (i == PurchaseUtilsManager.bumperModeIndex) {
                purchases.bumperToggle = Build.Control<UIStateToggleBtn>("GameGoodToggleButton", item, purchases, "ToggleBumperMode");
                manager.bumperMode = item;
            }
            SpriteText price = Build.Text("GameGoodPrice", item);
            if (i == PurchaseUtilsManager.goldenPinFrequencyIndex) manager.goldenPinPrice = price;
            if (i == PurchaseUtilsManager.deluxePackIndex) manager.deluxePackPrice = price;
            rotator.products.Add(Model("Util", item));
            manager.gameUtils.Add(item);
        }
        return rotator;
    }

    // The older store page: StoreSceneManager fills its slots (name, price, description, buy and toggle buttons)
    // and the coins label; StoreCategories' tabs (toggle buttons) show the panel each holds as its first child.
    public static void OlderPage() {
        SpriteText coinsLabel = Build.Text("CoinsLabel");
        coinsLabel.gameObject.AddComponent<ItemQtyLabel>();
        dialog = Dialog();
        manager = null;   // the older page's purchase managers refresh it through StoreSceneManager.Update

        StoreSceneManager page = Build.Add<StoreSceneManager>("StoreSceneManager");
        page.coinsLabel = coinsLabel;
        page.purchaseBallsManager = Manager<PurchaseBallsManager>("PurchaseBallsManager", null);
        page.purchasePinsManager = Manager<PurchasePinsManager>("PurchasePinsManager", null);
        page.purchaseStagesManager = Manager<PurchaseStagesManager>("PurchaseStagesManager", null);
        page.purchaseCoinsManager = Manager<PurchaseCoinsManager>("PurchaseCoinsManager", null);
        Build.Add<InAppPurchase>("InAppPurchase").IAPListenerObject = page.purchaseCoinsManager.gameObject;
        page.uiSlider = Build.Add<UISlider>("Slider");
        page.loadingPopup = Build.Obj("LoadingPopup").transform;
        Build.Text("LoadingPopupText", page.loadingPopup, "Loading...");
        Build.Button("BackButton", null, page, "ReturnToMainMenu");

        StoreCategories tabs = Build.Add<StoreCategories>("StoreCategories");
        tabs.ballsButton = Tab("BallsTab", tabs, "ChangeToBalls", "Ball", 4, page.purchaseBallsManager, page.gameBalls = new List<Transform>(), true);
        tabs.pinsButton = Tab("PinsTab", tabs, "ChangeToPins", "Pin", 4, page.purchasePinsManager, page.gamePins = new List<Transform>(), true);
        tabs.stagesButton = Tab("AlleysTab", tabs, "ChangeToStages", "Stage", 3, page.purchaseStagesManager, page.gameStages = new List<Transform>(), true);
        tabs.coinsButton = Tab("CoinsTab", tabs, "ChangeToCoins", "Coin", 4, page.purchaseCoinsManager, page.gameCoins = new List<Transform>(), false);
        // As in the scene file: the balls panel is open at the start (StoreCategories.Start sets the tab states only).
        Globals.Instance().ToggleChildren(false, tabs.pinsButton.GetChild(0));
        Globals.Instance().ToggleChildren(false, tabs.stagesButton.GetChild(0));
        Globals.Instance().ToggleChildren(false, tabs.coinsButton.GetChild(0));
    }

    // A tab and its panel of slots <product>Slot<i>: name, price, description, coin icon, buy button
    // (ChangeTo<product><i>) and, for goods that can be switched on, a toggle (Toggle<product><i>).
    static Transform Tab(string name, StoreCategories tabs, string method, string product, int count,
                         PurchaseProductManager purchases, List<Transform> slots, bool toggles) {
        Transform tab = Build.Control<UIStateToggleBtn>(name, null, tabs, method).transform;
        Transform panel = Build.Obj(product + "Panel", tab).transform;
        for (int i = 0; i < count; i++) {
            Transform slot = Build.Obj(product + "Slot" + i, panel, 0, -2f * i).transform;
            Build.Text("GameGoodNameText", slot);
            Build.Text("GameGoodPriceText", slot);
            Build.Text("GameGoodDescriptionText", slot);
            Build.Add<PackedSprite>("GameGoodCoin", slot);
            if (toggles) Build.Control<UIStateToggleBtn>("GameGoodToggleButton", slot, purchases, "Toggle" + product + i);
            Build.Button("GameGoodBuyButton", slot, purchases, "ChangeTo" + product + i);
            slots.Add(slot);
        }
        return tab;
    }
}
