using UnityEngine;

// The menu scenes: MainMenu and New_Game_Options.
public static class Menus {
    public static void MainMenu() { }
    public static void NewGameOptions() { }
}
