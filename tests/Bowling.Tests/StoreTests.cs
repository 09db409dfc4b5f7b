using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// The store: the coin store New_Store_Scene_Alrerix, reached from the menu, and the older page
// Store_Scene; and the rules they rest on (product lists, coin purchases, billing answers, offer-wall coins).
public class StoreTests {
    // The store as a player reaches it: the menu (first-run defaults), the player's coins and goods, then Store.
    static void OpenStore(int coins, Action goods = null) {
        Fresh.Start("MainMenu");
        PlayerPrefs.SetInt(PlayerPrefsKeys.CoinsLeft.ToString(), coins);
        goods?.Invoke();
        Play.Run("tap Store");
        Play.Run("wait 1");
    }

    static void Run(params string[] lines) {
        foreach (string line in lines) Assert.Equal("", Play.Run(line));
    }

    static string Text(string name) { return GameObject.Find(name).GetComponent<SpriteText>().Text; }
    static int State(string name) { return GameObject.Find(name).GetComponent<UIStateToggleBtn>().StateNum; }
    static int Int(PlayerPrefsKeys key) { return PlayerPrefs.GetInt(key.ToString(), 0); }
    static int[] List(PlayerPrefsKeys key) { return ProductsManager.Instance.GetGoodsIndexList(key).ToArray(); }
    static void SetList(PlayerPrefsKeys key, string indexes) { PlayerPrefs.SetString(key.ToString(), indexes); }

    // The store visit's achievement, shelves laid out from the product data, a tapped product turns and
    // shows its name, description and buy button, scrolling goes on after the release, back and Escape.
    [Fact]
    public void BrowseShelves() {
        OpenStore(0);
        Assert.Contains((int)AchievementIDs.StoreView, OpenFeintFacade.Achievements);
        Run("tap BallsButton");
        Assert.Equal(60, GameObject.Find("PurchaseBallsManager").transform.childCount);
        Assert.Same(Materials.Instance.ballMaterials[7], GameObject.Find("GameGoodBG7/BallItem/Ball").renderer.material);
        Assert.Equal(NewStoreCategories.SelectProductText, Text("ProductNameText"));

        Run("tap GameGoodBG7/BallItem");
        Assert.Equal("Ball 8", Text("ProductNameText"));
        Assert.Equal("A bowling ball.", Text("ProductDescriptionText"));
        Assert.Equal(-2f, GameObject.Find("GameGoodBG7/BallItem/Ball").rigidbody.angularVelocity.y);
        Assert.Equal("ChangeToBall7", GameObject.Find("ButtonBuy").GetComponent<UIButton>().methodToInvoke);
        Run("tap GameGoodBG0/BallItem");   // owned: no buy button
        Assert.Null(GameObject.Find("ButtonBuy"));

        Transform camera = GameObject.Find("BallCamera").transform;
        float top = camera.position.y;
        Run("down 240 200", "move 240 500 0.1", "up");
        float released = camera.position.y;
        Run("wait 1");
        Assert.True(released < top && camera.position.y < released);

        Run("escape", "tap MusicButton");
        Assert.Equal(6, GameObject.Find("PurchaseMusicsManager").transform.childCount);
        Run("tap CategoriesButton", "tap UtilsButton", "down 240 200", "move 240 500 0.1", "up", "wait 1");
        Assert.True(GameObject.Find("UtilCamera").transform.position.y < -2);   // six rows to scroll
        Run("tap CategoriesButton", "tap CoinsButton");
        Assert.Equal("US$0.99", Text("Coin0/GameGoodPrice"));
        Run("escape");
        Assert.Equal("Store", Text("StoreTitle"));
        Run("escape", "wait 0.5");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    // Yes unlocks and activates the ball, takes the coins, unlocks the achievement and refreshes the
    // labels; an insta-bumper pack adds its uses.
    [Fact]
    public void BuyWithCoins() {
        OpenStore(3000);
        Run("tap BallsButton", "tap GameGoodBG1/BallItem", "tap ButtonBuy");
        Assert.Equal("Would you like to buy Ball 2 \n for 2500 coins?", Text("Message"));
        Run("tap Button_Yes");
        Assert.Equal(new[] { 0, 1 }, List(PlayerPrefsKeys.BallsUnlocked));
        Assert.Equal(new[] { 0, 1 }, List(PlayerPrefsKeys.BallsActivated));
        Assert.Equal(500, Int(PlayerPrefsKeys.CoinsLeft));
        Assert.Equal("500", Text("CoinsLabel"));
        Assert.Contains((int)AchievementIDs.NewBallAtStore, OpenFeintFacade.Achievements);
        Assert.Equal(0, State("GameGoodBG1/BallItem/GameGoodToggleButton"));
        Assert.Null(GameObject.Find("GameGoodBG1/BallItem/GameGoodPrice"));

        Run("tap CategoriesButton", "tap UtilsButton", "tap Util0", "tap ButtonBuy", "tap Button_Yes");
        Assert.Equal(1, Int(PlayerPrefsKeys.InstaBumperCount));
        Assert.Equal("0", Text("CoinsLabel"));
    }

    // A purchase needs coins covering the price: one coin short only tells so; exactly enough asks, and No
    // changes nothing (no achievement either).
    [Fact]
    public void CoinPurchaseNeedsEnoughCoins() {
        OpenStore(2499);
        Run("tap BallsButton", "tap GameGoodBG2/BallItem", "tap ButtonBuy");
        Assert.Equal("You don't have enough coins.", Text("Message"));
        Assert.Null(GameObject.Find("Button_Yes"));
        Run("tap Button_Ok");
        Assert.Null(GameObject.Find("Message"));

        PlayerPrefs.SetInt(PlayerPrefsKeys.CoinsLeft.ToString(), 2500);
        Run("tap ButtonBuy");
        Assert.Null(GameObject.Find("Button_Ok"));
        Run("tap Button_No");
        Assert.Equal(new[] { 0 }, List(PlayerPrefsKeys.BallsUnlocked));
        Assert.Equal(2500, Int(PlayerPrefsKeys.CoinsLeft));
        Assert.DoesNotContain((int)AchievementIDs.NewBallAtStore, OpenFeintFacade.Achievements);
        Assert.Contains("Store/Cancelled/Ball2/0", GoogleAnalyticsFacade.Events);
    }

    // An owned ball switches off but the last active one stays on; an alley switched on switches the
    // other off; bumper mode switches off and on.
    [Fact]
    public void ActivateOwnedGoods() {
        OpenStore(0, () => {
            SetList(PlayerPrefsKeys.BallsUnlocked, "0 1 ");
            SetList(PlayerPrefsKeys.BallsActivated, "0 1 ");
            SetList(PlayerPrefsKeys.StagesUnlocked, "0 1 ");
            PlayerPrefs.SetInt(PlayerPrefsKeys.HasBumperMode.ToString(), 1);
            PlayerPrefs.SetInt(PlayerPrefsKeys.HasBumperModeActivated.ToString(), 1);
        });
        Run("tap BallsButton", "tap GameGoodBG1/BallItem/GameGoodToggleButton");
        Assert.Equal(new[] { 0 }, List(PlayerPrefsKeys.BallsActivated));
        Assert.Equal(1, State("GameGoodBG1/BallItem/GameGoodToggleButton"));
        Run("tap GameGoodBG0/BallItem/GameGoodToggleButton");
        Assert.Equal(new[] { 0 }, List(PlayerPrefsKeys.BallsActivated));
        Assert.Equal(0, State("GameGoodBG0/BallItem/GameGoodToggleButton"));

        Run("tap CategoriesButton", "tap AlleysButton", "tap Alley1/GameGoodToggleButton");
        Assert.Equal(new[] { 1 }, List(PlayerPrefsKeys.StagesActive));
        Assert.Equal(1, State("Alley0/GameGoodToggleButton"));

        Run("tap CategoriesButton", "tap UtilsButton", "tap Util3/GameGoodToggleButton");
        Assert.Equal(0, Int(PlayerPrefsKeys.HasBumperModeActivated));
        Assert.False(Globals.bumperModeActivated);
        Run("tap Util3/GameGoodToggleButton");
        Assert.Equal(1, Int(PlayerPrefsKeys.HasBumperModeActivated));
        Assert.True(Globals.bumperModeActivated);
        Assert.Equal(0, State("Util3/GameGoodToggleButton"));
    }

    // Alleys are active one at a time: switching one on clears the others (their toggles too), and the only
    // active alley can't be switched off.
    [Fact]
    public void OneAlleyAtATime() {
        OpenStore(0, () => SetList(PlayerPrefsKeys.StagesUnlocked, "0 1 2 "));
        Run("tap AlleysButton", "tap Alley2/GameGoodToggleButton");
        Assert.Equal(new[] { 2 }, List(PlayerPrefsKeys.StagesActive));
        Assert.Equal(1, State("Alley0/GameGoodToggleButton"));
        Run("tap Alley1/GameGoodToggleButton");
        Assert.Equal(new[] { 1 }, List(PlayerPrefsKeys.StagesActive));
        Assert.Equal(1, State("Alley2/GameGoodToggleButton"));
        Run("tap Alley1/GameGoodToggleButton");
        Assert.Equal(new[] { 1 }, List(PlayerPrefsKeys.StagesActive));
        Assert.Equal(0, State("Alley1/GameGoodToggleButton"));
    }

    // With the billing unpaid, every money purchase is asked for and answered "Purchase canceled".
    [Fact]
    public void BuyWithMoneyUnpaid() {
        OpenStore(0);
        Run("tap CoinsButton", "tap Coin2", "tap ButtonBuy");
        Assert.Equal("Purchase canceled", Text("Message"));
        Run("tap Button_Ok", "tap DoubleCoinsButton", "tap Button_Ok", "escape", "tap UtilsButton");
        foreach (string util in new[] { "Util3", "Util4", "Util5" }) Run("tap " + util, "tap ButtonBuy", "tap Button_Ok");
        Assert.Equal(new[] { "coin_pkg_4", "double_coins", "bumper_mode", "golden_pin_10", "deluxe_pack" },
            InAppPurchaseFacade.Instance.Requests.Select(sku => sku.Substring(sku.LastIndexOf('.') + 1)));
        Assert.Equal(0, Int(PlayerPrefsKeys.CoinsLeft));
        Assert.Equal(0, Int(PlayerPrefsKeys.HasBumperMode) + Int(PlayerPrefsKeys.GoldenPinFrequency) + Int(PlayerPrefsKeys.HasDeluxePack));

        // Owned, the one-time extras offer no buy button.
        PlayerPrefs.SetInt(PlayerPrefsKeys.HasBumperMode.ToString(), 1);
        PlayerPrefs.SetInt(PlayerPrefsKeys.HasDeluxePack.ToString(), 1);
        Globals.goldenPinSpawnFrequency = 0.1f;
        try {
            foreach (string util in new[] { "Util3", "Util4", "Util5" }) {
                Run("tap " + util);
                Assert.Null(GameObject.Find("ButtonBuy"));
            }
        } finally {
            Globals.goldenPinSpawnFrequency = 0;
        }
    }

    // A paid answer credits what was bought: coins, double coins, bumper mode (its toggle shows), the golden pin
    // and the deluxe pack (every good unlocked; both shown as "yours").
    [Fact]
    public void BillingPaidCreditsWhatWasBought() {
        Globals.hasDeluxePack = Globals.bumperModeActivated = false;
        Globals.goldenPinSpawnFrequency = 0;
        Globals.HasDoubleCoins = false;
        OpenStore(100);
        InAppPurchaseFacade.AnswerPaid = true;
        try {
            Run("tap CoinsButton", "tap Coin1", "tap ButtonBuy");
            Assert.Equal("Thank you for purchasing 6000 coins!", Text("Message"));
            Assert.Equal(6100, Int(PlayerPrefsKeys.CoinsLeft));
            Assert.Equal("6100", Text("CoinsLabel"));
            Run("tap Button_Ok", "tap DoubleCoinsButton", "tap Button_Ok");
            Assert.True(Globals.HasDoubleCoins && Int(PlayerPrefsKeys.HasDoubleCoinsItem) == 1);

            Run("escape", "tap UtilsButton", "tap Util3", "tap ButtonBuy", "tap Button_Ok");
            Assert.Equal(0, State("Util3/GameGoodToggleButton"));
            Assert.True(Globals.bumperModeActivated);
            Run("tap Util4", "tap ButtonBuy", "tap Button_Ok");
            Assert.Equal(10, Int(PlayerPrefsKeys.GoldenPinFrequency));
            Assert.Equal(0.1f, Globals.goldenPinSpawnFrequency);
            Assert.Equal("yours", Text("Util4/GameGoodPrice"));
            Run("tap Util5", "tap ButtonBuy");
            Assert.Equal("Thank you for buying Deluxe Pack!", Text("Message"));
            Assert.Equal(Enumerable.Range(0, 60), List(PlayerPrefsKeys.BallsActivated));
            Assert.Equal(Enumerable.Range(0, 40), List(PlayerPrefsKeys.PinsUnlocked));
            Assert.Equal(Enumerable.Range(0, 3), List(PlayerPrefsKeys.StagesActive));
            Assert.Equal(Enumerable.Range(0, 6), List(PlayerPrefsKeys.MusicsUnlocked));
            Assert.Equal(1, Int(PlayerPrefsKeys.HasDeluxePack));
            Assert.Equal("yours", Text("Util5/GameGoodPrice"));
        } finally {
            InAppPurchaseFacade.AnswerPaid = false;
            Globals.hasDeluxePack = Globals.HasDoubleCoins = Globals.ShouldHideAds = Globals.bumperModeActivated = false;
            Globals.goldenPinSpawnFrequency = 0;
        }
    }

    // The offers button opens the wall; once it closes, the new offer coins are credited and shown.
    [Fact]
    public void OfferWall() {
        OpenStore(50);
        TapJoy.Balance = 300;
        Run("tap OffersButton");
        Assert.True(TapJoy.WallOpen);
        Run("wait 3");
        Assert.False(TapJoy.WallOpen);
        Assert.Equal(350, Int(PlayerPrefsKeys.CoinsLeft));
        Assert.Equal("350", Text("CoinsLabel"));
    }

    // iOS (the editor, where the plugin answers 0 points): the handler takes the offers button and the plugin's
    // callbacks; a lower total credits nothing but is stored.
    [Fact]
    public void OfferCoinsOnlyGrowthIOS() {
        Application.platform = RuntimePlatform.OSXEditor;
        try {
            OpenStore(50, () => PlayerPrefs.SetInt(PlayerPrefsKeys.TapJoyCoins.ToString(), 100));
            Run("tap OffersButton", "send TapjoyCallbackHandler TapPointsLoaded 0", "wait 3");
            Assert.False(TapJoy.WallOpen);
            Assert.Equal(0, Int(PlayerPrefsKeys.TapJoyCoins));
            Assert.Equal(50, Int(PlayerPrefsKeys.CoinsLeft));
        } finally {
            Application.platform = RuntimePlatform.Android;
        }
    }

    // The remote switch: an answer with no "0" hides the offers button, and it stays hidden on the category list.
    [Fact]
    public void RemoteSwitchHidesOffersButton() {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        new Thread(() => {
            try {
                while (true) {
                    HttpListenerContext c = server.GetContext();
                    c.Response.OutputStream.Write(System.Text.Encoding.UTF8.GetBytes("1"));
                    c.Response.Close();
                }
            } catch (Exception) { }
        }) { IsBackground = true }.Start();
        Environment.SetEnvironmentVariable("WWW_HOSTS", "conf.gamestudio.example=127.0.0.1:" + port);
        try {
            OpenStore(0);
            for (int i = 0; i < 100 && GameObject.Find("OffersButton") != null; i++) { Thread.Sleep(20); Play.Run("wait 0.1"); }
            Assert.Null(GameObject.Find("OffersButton"));
            Run("tap BallsButton", "escape");
            Assert.NotNull(GameObject.Find("StoreTitle"));
            Assert.Null(GameObject.Find("OffersButton"));
        } finally {
            Environment.SetEnvironmentVariable("WWW_HOSTS", null);
            server.Stop();
            typeof(TapjoyRemoteControl).GetProperty("ShouldHideTapjoyButton").SetValue(null, false);
        }
    }

    // The older page fills its slots (names, prices, owned goods without price and buy button), the
    // coins label, its tabs switch panels, and a purchase refreshes the slot and the label.
    [Fact]
    public void OlderStorePage() {
        Fresh.Start("MainMenu");
        PlayerPrefs.SetInt(PlayerPrefsKeys.CoinsLeft.ToString(), 2600);
        Run("load Store_Scene", "wait 0.5");
        Assert.Contains((int)AchievementIDs.StoreView, OpenFeintFacade.Achievements);
        Assert.Equal("2600", Text("CoinsLabel"));
        Assert.Equal("Ball 2", Text("BallSlot1/GameGoodNameText"));
        Assert.Equal("2500", Text("BallSlot1/GameGoodPriceText"));
        Assert.Equal("", Text("BallSlot0/GameGoodPriceText"));
        Assert.Equal(0f, GameObject.Find("BallSlot0/GameGoodBuyButton").GetComponent<UIButton>().width);
        Assert.Equal(0f, GameObject.Find("BallSlot1/GameGoodToggleButton").GetComponent<UIStateToggleBtn>().width);
        Assert.Null(GameObject.Find("CoinSlot0"));

        Run("tap CoinsTab");
        Assert.Equal("US$ 0.99", Text("CoinSlot0/GameGoodPriceText"));
        Assert.Equal(new[] { 1, 0 }, new[] { State("BallsTab"), State("CoinsTab") });
        Assert.Null(GameObject.Find("BallSlot0"));

        Run("tap BallsTab", "tap BallSlot1/GameGoodBuyButton", "tap Button_Yes");
        Assert.Equal("100", Text("CoinsLabel"));
        Assert.Equal("", Text("BallSlot1/GameGoodPriceText"));
        Assert.Equal(0f, GameObject.Find("BallSlot1/GameGoodBuyButton").GetComponent<UIButton>().width);
        Assert.Equal(0, State("BallSlot1/GameGoodToggleButton"));
    }

    // ProductsManager's lists: first-run defaults keep paid goods already owned and seed an empty activated
    // list, once; adding keeps the order; removing and toggling never empty a list.
    [Fact]
    public void ProductsManagerLists() {
        Fresh.Start("MainMenu");
        Assert.Equal(new[] { 0 }, List(PlayerPrefsKeys.BallsUnlocked));
        Assert.Equal(new[] { 0, 6, 7 }, List(PlayerPrefsKeys.MusicsActivated));
        ProductsManager products = ProductsManager.Instance;

        PlayerPrefs.SetInt(PlayerPrefsKeys.FirstTimePlaying1_2.ToString(), 0);
        SetList(PlayerPrefsKeys.BallsUnlocked, "5 ");
        SetList(PlayerPrefsKeys.BallsActivated, "5 ");
        SetList(PlayerPrefsKeys.PinsUnlocked, "3 ");
        SetList(PlayerPrefsKeys.PinsActivated, "");
        products.SetDefaultPlayerPrefsValues();
        Assert.Equal(new[] { 0, 5 }, List(PlayerPrefsKeys.BallsUnlocked));
        Assert.Equal(new[] { 5 }, List(PlayerPrefsKeys.BallsActivated));
        Assert.Equal(new[] { 0, 3 }, List(PlayerPrefsKeys.PinsActivated));
        SetList(PlayerPrefsKeys.BallsUnlocked, "7 ");
        products.SetDefaultPlayerPrefsValues();
        Assert.Equal(new[] { 7 }, List(PlayerPrefsKeys.BallsUnlocked));

        PlayerPrefsKeys key = PlayerPrefsKeys.BallsActivated;
        SetList(key, "1 4 ");
        products.AddIndex(3, key);
        products.AddIndex(9, key);
        Assert.Equal(new[] { 1, 3, 4, 9 }, List(key));
        SetList(key, "");
        products.AddIndex(2, key);
        Assert.Equal(new[] { 2 }, List(key));

        SetList(key, "1 3 ");
        Assert.True(products.RemoveIndex(1, key));
        Assert.False(products.RemoveIndex(3, key));
        Assert.Equal(new[] { 3 }, List(key));

        Product[] balls = ProductJSONReader.Instance().Balls;
        Assert.True(products.ToggleProduct(balls[3], key));
        Assert.True(products.ToggleProduct(balls[5], key));
        Assert.False(products.ToggleProduct(balls[3], key));
        Assert.Equal(new[] { 5 }, List(key));
    }
}
