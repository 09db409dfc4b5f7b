using UnityEngine;

// The scene loader registered with the engine: builds the named scene's objects and wires them as
// the scene file would. The larger scenes have a file of their own.
public static class Scenes {
    public static void Load(string name) {
        switch (name) {
            case "Splash":
                Build.Add<SplashManager>("SplashManager").splashScene = Build.Add<PackedSprite>("Splash");
                break;
            case "LoadingScene":
                Build.Add<MainLoadingScript>("Loading");
                Build.Text("LoadingText", null, "Loading...");
                break;
            case "Credits_Scene":
                CreditsManager credits = Build.Add<CreditsManager>("CreditsManager");
                Build.Text("CreditsText", null, "Credits");
                Build.Button("BackButton", null, credits, "BackToMainMenu");
                break;
            case "MainMenu":
                Menus.MainMenu();
                break;
            case "New_Game_Options":
                Menus.NewGameOptions();
                break;
            case "New_Bowling_Scene":
                Bowling.Scene();
                break;
            case "New_Store_Scene_Alrerix":
                Store.Scene();
                break;
            case "Store_Scene":   // the older store page (StoreSceneManager on its own)
                Store.OlderPage();
                break;
            default:
                Debug.LogError("No scene named " + name);
                break;
        }
    }
}
