using UnityEngine;

// The store scene, New_Store_Scene_Alrerix.
public static class Store {
    public static void Scene() { }
}
