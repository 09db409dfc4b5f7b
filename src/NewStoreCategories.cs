/*
 * Switches the store screen between the category menu and each product category. Start lays out
 * the ball, pin and music tiles, opens the menu and points the scroll input at the menu camera.
 * Each ChangeTo method first hides everything through TurnEverythingOff, then shows its own items,
 * title and info panel. It then resets the info text and stops that category's rotations,
 * retargets the scroll input to its camera and BG strip, and has storeSceneManager refresh the
 * owned and active states. Escape returns from a category to the menu, or from the menu to the
 * MainMenu scene.
 */
using UnityEngine;

public class NewStoreCategories : MonoBehaviour {
    /// <summary>
    /// Shown in the product name field until a product is touched.
    /// </summary>
    public const string SelectProductText = "Touch a product for more info!";
    
    public NewStoreSceneManager storeSceneManager;
    public Transform balls;
    public Transform coins;
    public Transform pins;
    public Transform stages;
    public Transform musics;
    public Transform utils;
    public Transform categories;
    public Transform info;
    
    /// <summary>
    /// Retargeted on every category switch so that scrolling moves the camera of the visible
    /// category.
    /// </summary>
    public ScrollInput scrollInputManager;
    
    public BallRotator ballRotator;
    public CoinRotator coinRotator;
    public PinRotator pinRotator;
    public StageRotator stageRotator;
    public MusicRotator musicRotator;
    public UtilRotator utilRotator;
    
    public Transform ballsTitle;
    public Transform pinsTitle;
    public Transform alleysTitle;
    public Transform coinsTitle;
    public Transform storeTitle;
    public Transform musicTitle;
    public Transform utilsTitle;
    public Transform tapJoyButton;
    
    public GameBallListCreator gameBallListCreator;
    public GamePinListCreator gamePinListCreator;
    public GameMusicListCreator gameMusicListCreator;
    
    public Transform backButton;
    public Transform categoriesButton;

    void Start () {
        gameBallListCreator.PositionGoods();
        gamePinListCreator.PositionGoods();
        gameMusicListCreator.PositionGoods();
        ChangeToCategories();
        // The menu has no background strip to scroll over, so null is passed in its place;
        // Initialize runs only after the first target is set.
        scrollInputManager.ChangeCategory(GameObject.Find("CategoryButtonsCamera").transform, null);
        scrollInputManager.Initialize();
    }
    
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // An active categories group is taken to mean the menu is on screen.
            if (categories.active) {
                Application.LoadLevel("MainMenu");
            } else {
                ChangeToCategories();
            }
        }
    }
    
    public void BackToMenu() {
        Application.LoadLevel("MainMenu");
    }
    
    /// <summary>
    /// Hiding everything first leaves only this category visible; InitializeVariables runs last so
    /// toggles and prices reflect purchases made since the last visit.
    /// </summary>
    public void ChangeToBall() {
        TurnEverythingOff();
        Globals.Instance().ToggleChildren(true, balls);
        Globals.Instance().ToggleChildren(true, ballsTitle);
        Globals.Instance().ToggleChildren(true, info);
        ResetInfoText(ballRotator);
        scrollInputManager.ResetParameters();
        scrollInputManager.ChangeCategory(GameObject.Find("BallCamera").transform, balls.FindChild("BG").transform);
        storeSceneManager.InitializeVariables();
    }

    public void ChangeToCoin() {
        TurnEverythingOff();
        Globals.Instance().ToggleChildren(true, coins);
        Globals.Instance().ToggleChildren(true, coinsTitle);
        Globals.Instance().ToggleChildren(true, info);
        ResetInfoText(coinRotator);
        scrollInputManager.ResetParameters();
        scrollInputManager.ChangeCategory(GameObject.Find("CoinCamera").transform, coins.FindChild("BG").transform);
        storeSceneManager.InitializeVariables();
    }

    public void ChangeToPin() {
        TurnEverythingOff();
        Globals.Instance().ToggleChildren(true, pins);
        Globals.Instance().ToggleChildren(true, pinsTitle);
        Globals.Instance().ToggleChildren(true, info);
        ResetInfoText(pinRotator);
        scrollInputManager.ResetParameters();
        scrollInputManager.ChangeCategory(GameObject.Find("PinCamera").transform, pins.FindChild("BG").transform);
        storeSceneManager.InitializeVariables();
    }

    public void ChangeToAlley() {
        TurnEverythingOff();
        Globals.Instance().ToggleChildren(true, stages);
        Globals.Instance().ToggleChildren(true, alleysTitle);
        Globals.Instance().ToggleChildren(true, info);
        ResetInfoText(stageRotator);
        scrollInputManager.ResetParameters();
        scrollInputManager.ChangeCategory(GameObject.Find("StageCamera").transform, stages.FindChild("BG").transform);
        storeSceneManager.InitializeVariables();
    }

    public void ChangeToMusic() {
        TurnEverythingOff();
        Globals.Instance().ToggleChildren(true, musics);
        Globals.Instance().ToggleChildren(true, musicTitle);
        Globals.Instance().ToggleChildren(true, info);
        ResetInfoText(musicRotator);
        scrollInputManager.ResetParameters();
        scrollInputManager.ChangeCategory(GameObject.Find("MusicCamera").transform, musics.FindChild("BG").transform);
        storeSceneManager.InitializeVariables();
    }

    /// <summary>
    /// TurnEverythingOff switches the categories button on, and this method switches it off again,
    /// because the menu is already showing and needs the back button instead.
    /// </summary>
    public void ChangeToCategories() {
        TurnEverythingOff();
        Globals.Instance().ToggleChildren(true, backButton);
        Globals.Instance().ToggleChildren(false, categoriesButton);
        Globals.Instance().ToggleChildren(true, categories);
        
        if (ShouldShowTapjoyButton()) {
            Globals.Instance().ToggleChildren(true, tapJoyButton);
        }
        
        Globals.Instance().ToggleChildren(true, storeTitle);
    }
    
    /// <summary>
    /// The button is hidden only when the remote flag asks for it and the build is for Google Play;
    /// with the flag set and ForGooglePlay false, it still shows.
    /// </summary>
    private bool ShouldShowTapjoyButton() {
        return !TapjoyRemoteControl.ShouldHideTapjoyButton || !Globals.ForGooglePlay;
    }
    
    public void ChangeToUtil() {
        TurnEverythingOff();
        Globals.Instance().ToggleChildren(true, utils);
        Globals.Instance().ToggleChildren(true, utilsTitle);
        Globals.Instance().ToggleChildren(true, info);
        ResetInfoText(utilRotator);
        scrollInputManager.ResetParameters();
        scrollInputManager.ChangeCategory(GameObject.Find("UtilCamera").transform, utils.FindChild("BG").transform);
        storeSceneManager.InitializeVariables();
    }

    /// <summary>
    /// Clears the shared info panel: the prompt text goes back in, the description is emptied and
    /// the buy button is hidden. The rotator passed in stops spinning all of its products.
    /// </summary>
    private void ResetInfoText(ObjectRotator pRotator) {
        info.FindChild("ProductNameText").GetComponent<SpriteText>().Text = SelectProductText;
        info.FindChild("ProductDescriptionText").GetComponent<SpriteText>().Text = string.Empty;
        Globals.Instance().ToggleChildren(false, info.FindChild("ButtonBuy").transform);
        pRotator.StopAllProducts();
    }
    
    /// <summary>
    /// Hides every category, title, the menu, the Tapjoy button, the back button and the info
    /// panel, and shows the categories button; each caller then turns back on what it needs.
    /// </summary>
    private void TurnEverythingOff() {
        Globals.Instance().ToggleChildren(false, coins);
        Globals.Instance().ToggleChildren(false, balls);
        Globals.Instance().ToggleChildren(false, pins);
        Globals.Instance().ToggleChildren(false, stages);
        Globals.Instance().ToggleChildren(false, musics);
        Globals.Instance().ToggleChildren(false, utils);
        Globals.Instance().ToggleChildren(false, categories);
        Globals.Instance().ToggleChildren(false, tapJoyButton);
        
        Globals.Instance().ToggleChildren(false, pinsTitle);
        Globals.Instance().ToggleChildren(false, ballsTitle);
        Globals.Instance().ToggleChildren(false, alleysTitle);
        Globals.Instance().ToggleChildren(false, coinsTitle);
        Globals.Instance().ToggleChildren(false, storeTitle);
        Globals.Instance().ToggleChildren(false, utilsTitle);
        Globals.Instance().ToggleChildren(false, musicTitle);
        Globals.Instance().ToggleChildren(false, backButton);
        Globals.Instance().ToggleChildren(true, categoriesButton);
        Globals.Instance().ToggleChildren(false, info);
    }
}
