using UnityEngine;

// The bowling scene, New_Bowling_Scene.
public static class Bowling {
    public static void Scene() { }
}
